/*
 * Keeps two sorted ladders of zoom factors and answers step requests against them. slots holds the
 * zoom steps. They are built from a start value by stepping up and down by the current percentage
 * until ViewCore.maxZoom and ViewCore.minZoom, optionally with fit zooms swapped in for nearby
 * steps. fitSlots holds only the fit zooms and 1, and is cycled with wrapping. Lookups only read
 * the ladders, so they reflect the values passed at the last rebuild.
 */
using System;

namespace ModernView
{
    public class ZoomSteps
    {
        /// <summary>
        /// Step ladder read by GetZoom. SlotList lookups need it sorted, so each builder ends with
        /// Sort.
        /// </summary>
        private SlotList<double> slots;
        /// <summary>
        /// Fit ladder cycled by ZoomFitWrapUp and ZoomFitWrapDown.
        /// </summary>
        private SlotList<double> fitSlots;
        private bool invertSign;
        /// <summary>
        /// Step size passed to Misc.PercentValueUp and PercentValueDown when slots are built.
        /// </summary>
        private double percentage = 100;

        /// <summary>
        /// SetFitSlots(1, 1, true) leaves fitSlots holding at most the value 1, because fit-to is
        /// disabled and 1 is too close to fit-in to be added separately.
        /// </summary>
        public ZoomSteps()
        {
            slots = new SlotList<double>();
            fitSlots = new SlotList<double>();
            SetZoomSlots(1);
            SetFitSlots(1, 1, true);
        }

        /// <summary>
        /// Values outside 2 to 2400 are ignored. Either way, slots are rebuilt from a start of 1,
        /// which drops any fit zooms added by the six-argument SetZoomSlots.
        /// </summary>
        public void SetPercentage(int percentage)
        {
            if (percentage >= 2 && percentage <= 2400)
            {
                 this.percentage = percentage;
            }
            SetZoomSlots(1); 
        }

        public bool InvertSign
        {
            get { return invertSign; }
            set { invertSign = value; }
        }

        /// <summary>
        /// A negative sign steps down and zero or a positive sign steps up. InvertSign swaps both,
        /// so sign -1 with InvertSign set steps up.
        /// </summary>
        public double GetZoomSign(double zoom, int sign)
        {
            if (((sign < 0) ^ this.InvertSign))
            {
                return GetZoom(zoom, EnumZoomStepDirection.Down);
            }
            else
            {
                return GetZoom(zoom, EnumZoomStepDirection.Up);
            }
        }

        public double GetZoomUp(double zoom)
        {
            return GetZoom(zoom, EnumZoomStepDirection.Up);
        }

        public double GetZoomDown(double zoom)
        {
            return GetZoom(zoom, EnumZoomStepDirection.Down);
        }

        public double ClampZoom(double zoom)
        {
            return  ViewCore.ClampZoom(zoom);
        }

        /// <summary>
        /// Up and Down already return slot values, so the final Check only changes a None request
        /// that falls outside the ladder's range.
        /// </summary>
        private double GetZoom(double zoom, EnumZoomStepDirection direction)
        {
            if (direction == EnumZoomStepDirection.None)
            {
                // Do Nothing.
            }
            else if (direction == EnumZoomStepDirection.Up)
            {
                zoom = slots.Up(zoom);
            }
            else if (direction == EnumZoomStepDirection.Down)
            {
                zoom = slots.Down(zoom);
            }

            return slots.Check(zoom);
        }

        private double GetBaseUpZoom(double zoom)
        {
            return Misc.PercentValueUp(zoom, percentage);
        }

        private double GetBaseUpZoom(double zoom, double customPercent)
        {
            return Misc.PercentValueUp(zoom, customPercent);
        }

        private double GetDownZoom(double zoom)
        {
            return Misc.PercentValueDown(zoom, percentage);
        }

        private double GetDownZoom(double zoom, double customPercent)
        {
            return Misc.PercentValueDown(zoom, customPercent);
        }

        public double GetZoomSignedSteps(double zoom, double customPercent, int steps)
        {
            return Misc.PercentSignedSteps(zoom, customPercent, steps);
        }

        /// <summary>
        /// Anchors the ladder at zoomStart, so zoomStart is one of the steps when it lies inside
        /// the bounds. Both loops rely on the up step raising zoom and the down step lowering it.
        /// </summary>
        public void SetZoomSlots(double zoomStart)
        {
            if (slots.Count != 0) slots.Clear();

            double zoom = Math.Max(ViewCore.minZoom, zoomStart);

            // Starting exactly at minZoom, the first up step skips it, because minZoom is appended
            // after the down loop.
            if (zoom == ViewCore.minZoom)
            {
                zoom = GetBaseUpZoom(zoom);
            }

            while (zoom < ViewCore.maxZoom)
            {
                slots.Add(zoom);
                zoom = GetBaseUpZoom(zoom);
            }

            slots.Add(ViewCore.maxZoom);

            // The down loop starts one step below the anchor, which the up loop has already added.
            // A start above maxZoom begins below maxZoom instead.
            zoom = Math.Min(ViewCore.maxZoom, zoomStart);
            zoom = GetDownZoom(zoom);

            while (zoom > ViewCore.minZoom)
            {
                slots.Add(zoom);
                zoom = GetDownZoom(zoom);
            }

            slots.Add(ViewCore.minZoom);

            slots.Sort();
        }

     /// <summary>
     /// Builds the same ladder as the one-argument overload, except that steps lying within a small
     /// range of fitInZoom or fitToZoom are dropped. Each such fit zoom is added once in their
     /// place.
     /// </summary>
     public void SetZoomSlots(double zoomStart, double fitToZoom, double fitInZoom, bool fitIn, bool fitTo, bool fitToAlmostEqualFitIn)
        {
             if (slots.Count != 0) slots.Clear();

             // The range width is a hundredth of the step percentage, held between 0.2 and 20. A
             // percentage of 100 gives 1, 2400 gives 20, and 2 gives 0.2.
             double customPercent = this.percentage / 100;
             customPercent = Math.Min(20d, customPercent);
             customPercent = Math.Max(0.2, customPercent);

            // When the two fit zooms almost coincide, a requested fit-to is served by fitInZoom:
            // fitIn is forced on and fitToZoom is never added.
            if (fitToAlmostEqualFitIn)
            {
                if (fitTo) fitIn = true;
            }

            // Fit zooms at or beyond the bounds are not added, since minZoom and maxZoom are
            // always in the ladder.
            bool fitInValid = fitIn && fitInZoom < ViewCore.maxZoom && fitInZoom > ViewCore.minZoom;
            bool fitToValid = fitTo && fitToZoom < ViewCore.maxZoom && fitToZoom > ViewCore.minZoom;
            bool fitInAdded = false;
            bool fitToAdded = false;

            double zoom = Math.Max(ViewCore.minZoom, zoomStart);

            if (zoom == ViewCore.minZoom)
            {
                zoom = GetBaseUpZoom(zoom);
            }


            bool fitInMatched, fitToMatched;

            while (zoom < ViewCore.maxZoom)
            {

                // The range is centred on the fit zoom, so every step near it is skipped, not only
                // the first one that matches.
                fitInMatched = fitInValid && OtherZoomWithinZoomRange(fitInZoom, zoom, customPercent);

                if (fitInMatched && !fitInAdded)
                {
                    fitInAdded = true;
                    slots.Add(fitInZoom);
                }

                // With fitToAlmostEqualFitIn set, a step near fitToZoom is still dropped, although
                // fitToZoom itself is not added.
                fitToMatched = fitToValid && OtherZoomWithinZoomRange(fitToZoom, zoom, customPercent);

                if (fitToMatched && !fitToAdded && !fitToAlmostEqualFitIn)
                {
                    fitToAdded = true;
                    slots.Add(fitToZoom);
                }

                if (!fitInMatched && !fitToMatched)
                {
                    slots.Add(zoom);
                }

                zoom = GetBaseUpZoom(zoom);
            }

            slots.Add(ViewCore.maxZoom);

            zoom = Math.Min(ViewCore.maxZoom, zoomStart);

            zoom = GetDownZoom(zoom);

            while (zoom > ViewCore.minZoom)
            {

                fitInMatched = fitInValid && OtherZoomWithinZoomRange(fitInZoom, zoom, customPercent);

                if (fitInMatched && !fitInAdded)
                {
                    fitInAdded = true;
                    slots.Add(fitInZoom);
                }

                fitToMatched = fitToValid && OtherZoomWithinZoomRange(fitToZoom, zoom, customPercent);

                if (fitToMatched && !fitToAdded && !fitToAlmostEqualFitIn)
                {
                    fitToAdded = true;
                    slots.Add(fitToZoom);
                }

                if (!fitInMatched && !fitToMatched)
                {
                    slots.Add(zoom);
                }

                zoom = GetDownZoom(zoom);
            }

            slots.Add(ViewCore.minZoom);

            // A fit zoom that no step came near is added here. As a result, each valid fit zoom
            // ends up in the ladder, except fit-to when it almost equals fit-in.
            if (!fitInAdded)
            {
                if (fitInValid) slots.Add(fitInZoom);
            }

            if (!fitToAdded && !fitToAlmostEqualFitIn)
            {
                if (fitToValid) slots.Add(fitToZoom);
            }

            slots.Sort();
        }

        private bool ZoomWithinOtherZoomRange(double zoom, double otherZoom, double removeZoomRangePercent)
        {
            double upZoom = GetBaseUpZoom(otherZoom, removeZoomRangePercent);
            double downZoom = GetDownZoom(otherZoom, removeZoomRangePercent);
            return (zoom >= downZoom && zoom <= upZoom);
        }

        /// <summary>
        /// Builds a range around zoom using the given percent and tests whether otherZoom lies
        /// inside it, bounds included.
        /// </summary>
        private bool OtherZoomWithinZoomRange(double zoom, double otherZoom, double removeZoomRangePercent)
        {
            double upZoom = GetBaseUpZoom(zoom, removeZoomRangePercent);
            double downZoom = GetDownZoom(zoom, removeZoomRangePercent);
            return (otherZoom >= downZoom && otherZoom <= upZoom);
        }

     /// <summary>
     /// Rebuilds the fit ladder from fit-in, from fit-to unless it almost equals fit-in, and from 1
     /// unless either fit zoom lies within 0.2% of fitInZoom of 1.
     /// </summary>
     public void SetFitSlots(double fitToZoom, double fitInZoom, bool fitToAlmostEqualFitIn)
        {
              if (fitSlots.Count != 0) fitSlots.Clear();

              bool fitInValid = fitInZoom < ViewCore.maxZoom && fitInZoom > ViewCore.minZoom;
              bool fitToValid = fitToZoom < ViewCore.maxZoom && fitToZoom > ViewCore.minZoom && !fitToAlmostEqualFitIn;

              // Example: fitInZoom 0.5 gives a tolerance of 0.001, so a fit-to of 1.0005 counts as
              // 1 and 1 is not added separately.
              double tolerance = fitInZoom * 0.002;
              bool isTrueZoom = (Math.Abs(fitToZoom - 1) >  tolerance && Math.Abs(fitInZoom - 1) >  tolerance);


              if (fitInValid)
              {
                  fitSlots.Add(fitInZoom);
              }

              if (fitToValid)
              {
                  fitSlots.Add(fitToZoom);
              }

              if (isTrueZoom)
              {
                  // Unlike the fit zooms, 1 is added without the bound test.
                  fitSlots.Add(1);
              }
              fitSlots.Sort();
        
        
        }

        /// <summary>
        /// Cycles forward through the fit zooms, wrapping from the largest to the smallest. On
        /// [0.5, 1, 1.5], a zoom of 1.5 gives 0.5 and a zoom of 0.7 gives 1.
        /// </summary>
        public double ZoomFitWrapUp(double zoom)
        {
            return fitSlots.WrapUp(zoom);
        }

        /// <summary>
        /// Cycles backward, wrapping from the smallest to the largest.
        /// </summary>
        public double ZoomFitWrapDown(double zoom)
        {
            return fitSlots.WrapDown(zoom);
        }

    }
}
