/*
 * Turns an EnumCurveSpeed value into an animation plan: a Bezier easing curve and a frame count.
 * GetFrameCountCurve picks three things for the case: a base duration in milliseconds, a factor
 * that weights the user's AnimationLength setting, and a preset curve. It then stretches the
 * duration by that setting and converts it to frames at the static RefreshRate. Because
 * RefreshRate is shared, changing it affects every later call for every kind of animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;

namespace ModernView
{
    /// <summary>
    /// Computes the number of frames ahead for the animation curve.
    /// </summary>
    public class CurveSpeed
    {
        private static int refreshRate = 60;
        /// <summary>
        /// Frames per second used to turn durations into frame counts. Values below 50 are ignored
        /// and the previous rate is kept; it starts at 60.
        /// </summary>
        public static int RefreshRate
        {
            get { return refreshRate; }
            set {
                if (value >= 50)
                    refreshRate = value;
            }
        }
        /// <summary>
        /// Returns the Bezier animation curve and the number of frames ahead.
        /// </summary>
        public static Bezier GetFrameCountCurve(EnumCurveSpeed curveSpeed,
            out int frameCount)
        {
            Bezier bezier = null;
            int millisecInit = 0;
            // Weight applied to the AnimationLength setting. ZoomOut, ZoomInOut and Rotate keep
            // the default 1.0, the largest weight of any case, so they react most strongly to that
            // setting.
            double curveSpeedTimes = 1.0;
            switch (curveSpeed)
            {
                case EnumCurveSpeed.ScrollBarShowHide:
                    millisecInit = 200;
                    curveSpeedTimes = 0.2;
                    bezier = Bezier.ScrollBarShowHide;
                    break;
                case EnumCurveSpeed.KeyboardScroll:
                    millisecInit = 350;
                    curveSpeedTimes = 0.4;
                    bezier = Bezier.Extreme;
                    break;
                case EnumCurveSpeed.Slider:
                    millisecInit = 160;
                    curveSpeedTimes = 0.1;
                    bezier = Bezier.Moderate;
                    break;
                case EnumCurveSpeed.ColorFade:
                    millisecInit = 160;
                    curveSpeedTimes = 0.4;
                    bezier = Bezier.Linear;
                    break;
                case EnumCurveSpeed.ZoomOut:
                    millisecInit = 300;
                    bezier = Bezier.ZoomOut;
                    break;
                case EnumCurveSpeed.ZoomInOut:
                    millisecInit = 300;
                    bezier = Bezier.Extreme;
                    break;
                case EnumCurveSpeed.InstantZoomThenPanInOut:
                    millisecInit = 300;
                    curveSpeedTimes = 0.8;
                    bezier = Bezier.Extreme;
                    break;
                case EnumCurveSpeed.InstantZoomThenPanOut:
                    millisecInit = 300;
                    curveSpeedTimes = 0.7;
                    bezier = Bezier.ZoomOut;
                    break;
                case EnumCurveSpeed.ZoomStepIn:
                    millisecInit = 300;
                    curveSpeedTimes = 0.7;
                    bezier = Bezier.ZoomStepIn;
                    break;
                case EnumCurveSpeed.ZoomStepOut:
                    millisecInit = 300;
                    curveSpeedTimes = 0.7;
                    bezier = Bezier.ZoomStepOut;
                    break;
                case EnumCurveSpeed.Rotate:
                    millisecInit = 300;
                    bezier = Bezier.ZoomOut;
                    break;
                case EnumCurveSpeed.ScrollbarScrollStart:
                    millisecInit = 250;
                    curveSpeedTimes = 0.2;
                    bezier = Bezier.ScrollStart;
                    break;
                case EnumCurveSpeed.ScrollbarScrollStep:
                    millisecInit = 250;
                    curveSpeedTimes = 0.2;
                    bezier = Bezier.Linear;
                    break;
                case EnumCurveSpeed.ScrollbarScrollEnd:
                    millisecInit = 250;
                    curveSpeedTimes = 0.2;
                    bezier = Bezier.ScrollEnd;
                    break;
                case EnumCurveSpeed.ScrollbarScroll:
                    millisecInit = 250;
                    curveSpeedTimes = 0.2;
                    bezier = Bezier.Linear;
                    break;
                case EnumCurveSpeed.PanoramaSurf:
                    millisecInit = 300;
                    curveSpeedTimes = 0.3;
                    bezier = Bezier.PanoramaSurf;
                    break;
                case EnumCurveSpeed.PanoramaSurfSlideShow:
                    millisecInit = 500;
                    curveSpeedTimes = 0.5;
                    bezier = Bezier.PanoramaSurfSlideShow;
                    break;
                case EnumCurveSpeed.PixelPanning:
                    millisecInit = 170;
                    curveSpeedTimes = 0.4;
                    bezier = Bezier.Extreme;
                    break;
                case EnumCurveSpeed.SmoothZoomIn:
                    millisecInit = 180;
                    curveSpeedTimes = 0.6;
                    bezier = Bezier.SmoothZoomIn;
                    break;
                case EnumCurveSpeed.SmoothZoomOut:
                    millisecInit = 180;
                    curveSpeedTimes = 0.6;
                    bezier = Bezier.SmoothZoomOut;
                    break;
                case EnumCurveSpeed.SelectRect:
                    millisecInit = 250;
                    curveSpeedTimes = 0.3;
                    bezier = Bezier.SelectRect;
                    break;
                // For MinimalFrames and DontFrames, millisecInit holds a frame count, not
                // milliseconds, and is used as-is below.
                case EnumCurveSpeed.MinimalFrames:
                    millisecInit = 2;
                    bezier = Bezier.Linear;
                    break;
                case EnumCurveSpeed.DontFrames:
                    millisecInit = 1;
                    bezier = Bezier.Linear;
                    break;
                // An unlisted value only breaks into the debugger; no duration or curve is chosen
                // for it.
                default:
                    Debugger.Break();
                    break;
            }
            // These two cases bypass the timing formula, giving 2 and 1 frames whatever
            // AnimationLength or RefreshRate is.
            if (curveSpeed == EnumCurveSpeed.MinimalFrames ||
                curveSpeed == EnumCurveSpeed.DontFrames)
                frameCount = millisecInit;
            else
            {
                // Duration multiplier equal to AnimationLength * 0.01 * curveSpeedTimes + 1, so a
                // setting of 0 keeps the base duration. For KeyboardScroll with AnimationLength
                // 100: 100*0.002*5*0.4 + 1 = 1.4.
                double multi = Properties.Settings.Default.AnimationLength * 0.002 * 5.0
                    * curveSpeedTimes + 1.0;
                // Converts milliseconds to frames, rounds to the nearest integer and never returns
                // fewer than one frame. In the KeyboardScroll example at 60 Hz, 350*1.4/1000*60 =
                // 29.4, giving 29. With AnimationLength 0 it is 350/1000*60 = 21.
                frameCount = Math.Max(1, Convert.ToInt32(millisecInit * multi / 1000.0 * refreshRate));
            }

            // Gives the caller a fresh Bezier filled by CopyTo, instead of the object the preset
            // returned.
            Bezier bezier2 = new Bezier();
            bezier.CopyTo(bezier2);
            return bezier2;
        }
    }
}
