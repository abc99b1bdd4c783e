/*
 * Drives an OpenGL image view control by turning keyboard, mouse, wheel, scrollbar and timer input
 * into zoom, pan, rotation, selection-zoom, panorama-surf and slide-show behaviour, and renders
 * the result on each paint. Input handlers peek or resolve an Actions value through keyMouseMap
 * and pass it to the private DoActions dispatcher, which clears mode flags and calls the matching
 * routine. Those routines change the target zoom (MyZoomFit) and the view positions held by xDim
 * and yDim, then start animators; OnPaint interpolates the transform arrays, draws, and
 * invalidates again while any animator runs. Timers feed work back in: the border timer keeps
 * panning or zooming while the cursor rests on an edge, and the slide-show, panorama-load and
 * cursor-hide timers marshal back to the UI thread. Init must run once, after the control sits on
 * its MainForm; until then ready is false and most entry points return early.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ModernView
{
        /// <summary>
        /// Builds on OpenGLDraw, which supplies the transform arrays scaleXY, transX, transY and
        /// rotateZ, the selection render state selectRect and the draw calls used in RenderImage.
        /// xDim and yDim always describe the screen axes, so when the image is displayed at 90 or
        /// 270 degrees the image width and height are swapped between them, and animX and animY are
        /// swapped along with them.
        /// </summary>
        public class OpenGLView : OpenGLDraw
        {
            #region unnamed members
     
            /// <summary>
            /// Mouse offsets of 6 pixels or less from the drag start give zero speed in
            /// PanSurfingPixelSpeed, and PanoramaSurfInit never picks a starting offset below this
            /// value.
            /// </summary>
            const int panSurfingDeadZone = 6;   
            /// <summary>
            /// Exponent of the pan-surf speed curve; being above 1, the speed grows faster than the
            /// mouse distance, so doubling a large offset raises the speed by roughly 2^1.3 ≈ 2.46
            /// times.
            /// </summary>
            const double panSurfingPow = 1.3;

            /// <summary>
            /// Pan direction remembered per axis so a panorama slide show can alternate between
            /// images; reset to Default by NewImageListLoaded and flipped by ToggleDirX and
            /// ToggleDirY.
            /// </summary>
            EnumToogleDir panToggleDirX = EnumToogleDir.Default;
            EnumToogleDir panToggleDirY = EnumToogleDir.Default;

            /// <summary>
            /// True while keyMouseMap holds a panorama-surfing lock; the key, mouse, wheel and
            /// DoActions(actions, mode) handlers branch on it before normal dispatch.
            /// </summary>
            protected Boolean PanoramaSurfingActive
            {
                get
                {
                    return keyMouseMap.IsPanoramaSurfingLocked;
                }
            }

            #region pan surfing
            /// <summary>
            /// Entry point of the PanoramaSurfInit action. Surfing needs an image that overflows
            /// the window: if the fit leaves no scrollbars it just exits, if the zoom is at or
            /// below fit-in it exits and switches to fit-to-window through the FitToWindowClick
            /// action, and otherwise it starts surfing with the auto-pan setting.
            /// </summary>
            protected void PanoramaSurfInitFitToCenter()
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                if (z.IsFitToWindowNoScrollbars)
                {
                    DoActions(Actions.PanoramaSurfExit);
                }
                else if (z.IsFitInWindow || z.IsLessFitInWindow)
                {
                    DoActions(Actions.PanoramaSurfExit);
                    DoActions(Actions.FitToWindowClick);
                }
                else
                {
                    PanoramaSurfInit(Properties.Settings.Default.PanoramaSurfingAutoPan);
                }                    
            }

            /// <summary>
            /// Mirror of the slide-show switch set by SetSlideShow; many handlers use it to tell a
            /// running slide show apart from interactive panorama surfing, which shares the same
            /// timers.
            /// </summary>
            bool runSlideShow = false;

            /// <summary>
            /// Starts panorama surfing from the current mouse position. The mouse anchors are reset
            /// and the panning bases copied from the view, so PanScrollSurfing measures motion from
            /// here. With autoPanning, and the view resting at one end of the overflowing axis, it
            /// searches for a virtual mouse offset whose pan speed reaches the PanoramaSurfingSpeed
            /// setting and stores it in xPanMouseDiff or yPanMouseDiff, so the image drifts by
            /// itself while the mouse stands still.
            /// </summary>
            protected void PanoramaSurfInit(Boolean autoPanning)
            {
                ResetMyMousePos();

                // Int32.MaxValue is the "no virtual offset" marker tested in PanScrollSurfing and
                // PanoramaSlideShow; the moved flags record whether the user has moved the mouse
                // on each axis since this start.
                xPanMouseDiff = Int32.MaxValue;
                yPanMouseDiff = Int32.MaxValue;
                xPanMouseMoved = false;
                yPanMouseMoved = false;
                xViewPosPanning = xDim.ViewPos;
                yViewPosPanning = yDim.ViewPos;

                // dontSetPanMouseDiff is true only during the dispatch of one mouse move in
                // OnMouseMove, so an init reached from real user movement skips the automatic
                // speed.
                if (autoPanning && !dontSetPanMouseDiff)
                {
                    // Direkt locked - sonst keine Row/Column
                    if (keyMouseMap.GetLockedAction == Actions.PanoramaSurfRun)
                    {
                        System.Diagnostics.Debugger.Break();
                    }

                    double x;
                    double y;
                    // A ratio of 1.0 means the edge test runs whenever the scaled image is at
                    // least as large as the window on the overflowing axis; the results are 0 at
                    // the low end, 1 at the high end and 0.5 when not resting at an end.
                    ZoomFitEventArgs z = GetImageAtViewPosEdge(1.0, out x, out y);

                    // The sign is chosen by the end the view rests on: the low end (0) gives −1
                    // and the high end (1) gives +1. PanScrollSurfing negates the stored offset,
                    // so the push points away from that end. A view resting at neither end keeps
                    // sign 0 and gets no automatic pan.
                    int sign = 0;
                    if (x == 0)
                        sign = -1;
                    else if (x == 1)
                        sign = 1;
                    else if (y == 0)
                        sign = -1;
                    else if (y == 1)
                        sign = 1;

                    if (sign != 0)
                    {
                        // Coarse search in steps of 100, then a fine search in steps of 1, for the
                        // smallest offset whose speed in pixels per second (pixels per frame times
                        // RefreshRate) reaches the setting. Example with sensitivity 80, 60 Hz and
                        // a target of 600: the speed needs (d + 4)^1.3 / 80 ≥ 10, so d ≈ 167; 100
                        // fails, 200 passes and steps back to 100, and the fine loop stops near
                        // 167.
                        double speed = 0;
                        int testDiff;
                        for (testDiff = 100; testDiff <= 4000; testDiff += 100)
                        {
                            speed = PanSurfingPixelSpeed(testDiff) * CurveSpeed.RefreshRate;
                            if (speed >= Properties.Settings.Default.PanoramaSurfingSpeed)
                            {
                                // Stepping back one coarse step makes the fine loop start below
                                // the first hit. If the coarse loop never reaches the target,
                                // testDiff leaves it as 4100, the fine loop does not run, and no
                                // offset is stored.
                                testDiff -= 100;
                                break;
                            }
                        }
                        // A hit at the first coarse step leaves 0 here; raising it to the dead
                        // zone skips offsets that always give zero speed.
                        testDiff = Math.Max(testDiff, panSurfingDeadZone);

                        for (; testDiff <= 4000; testDiff++)
                        {
                            speed = PanSurfingPixelSpeed(testDiff) * CurveSpeed.RefreshRate;
                            if (speed >= Properties.Settings.Default.PanoramaSurfingSpeed)
                            {
                                // Outside a slide show the offset is capped at 90% of the x
                                // viewport, e.g. 720 for an 800-pixel viewport, whichever axis it
                                // is stored on.
                                if (!runSlideShow)
                                    testDiff = Math.Min(testDiff, (int)(xDim.ViewPort * 0.9));

                                // Only the overflowing axis gets the offset: a y-selected fit pans
                                // along x, an x-selected fit along y; when neither axis is
                                // selected the search ends without storing anything.
                                if (z.IsYimageSelected )
                                {
                                    xPanMouseDiff = testDiff * sign;
                                    break;
                                }
                                else if (z.IsXimageSelected)
                                {
                                    yPanMouseDiff = testDiff * sign;
                                    break;
                                }
                                else
                                    break;
                            }
                        }
                    }
                }

                // In a slide show the lock becomes SlideShowPanorama and one step runs at once,
                // after which ScrollZoomBorderDispatch repeats PanoramaSlideShow on every paint;
                // otherwise the panorama lock is set to PanoramaSurfRun, which
                // SetPanoramaSurfingAction also dispatches immediately.
                if (runSlideShow)
                {
                    SetSlideShowAction(Actions.SlideShowPanorama);
                    DoActions(Actions.SlideShowPanorama);
                }
                else
                    SetPanoramaSurfingAction(Actions.PanoramaSurfRun);
            }

            /// <summary>
            /// Leaves panorama surfing: clears the key-repeat guard, stops both panorama timers,
            /// resets keyMouseMap with false (ToggleFullScreen passes true) and restores the
            /// default cursor. Returns at once before Init.
            /// </summary>
            protected void PanoramaSurfExit()
            {
                if (!ready) return;

                isPanoramaSurfKeyDown = false;

                StopPanoramaSlideShowTimer();
                keyMouseMap.Reset(false);
                SetCursor(Cursors.Default);
            }

            /// <summary>
            /// Stores the given panorama action as the keyMouseMap lock. PanoramaSurfRun is
            /// dispatched straight away; PanoramaSurfInit only shows the surf cursor while the load
            /// timer waits; any other value, such as PanoramaSurfLoad, just holds the lock.
            /// </summary>
            private void SetPanoramaSurfingAction(Actions actions)
            {
                keyMouseMap.SetPanoramaSurfing(actions);

                if (actions == Actions.PanoramaSurfRun)
                    DoActions(actions);
                else if (actions == Actions.PanoramaSurfInit)
                    SetCursor(Cursors.NoMove2D);
            }

            /// <summary>
            /// Stops the slide-show and panorama-load timers. If either was enabled, the mouse
            /// anchors and panning bases are re-synced first, so the next surf step does not count
            /// the cursor travel made during the wait as a mouse offset.
            /// </summary>
            public void StopPanoramaSlideShowTimer()
            {
                if (slideShowPanoramaTimer.Enabled || panoramaLoadTimer.Enabled)
                {
                    ResetMyMousePos();
                    xViewPosPanning = xDim.ViewPos;
                    yViewPosPanning = yDim.ViewPos;
                }

                slideShowPanoramaTimer.Stop();
                panoramaLoadTimer.Stop();
                // Cleared here as well as in the timer callbacks, so the flag does not outlive a
                // stopped load timer.
                panoramaLoadTimerRunning = false;
            }
        
            #endregion

            #region pan surf
            /// <summary>
            /// One panorama-surf step, run from ScrollZoomBorderDispatch on each paint while the
            /// lock is held. The speed comes from the mouse distance to the drag start plus the
            /// negated virtual offset from PanoramaSurfInit, so the view keeps moving while the
            /// mouse rests. Animators are started only for axes where ViewPosOffset returns a
            /// non-zero offset.
            /// </summary>
            private void PanScrollSurfing()
            {
                int xMouseDiff = mouseCurrent.X - mouseStart.X;
                int yMouseDiff = mouseCurrent.Y - mouseStart.Y;

                // Inversion flips only the real mouse contribution; the virtual offset keeps its
                // sign.
                if (Properties.Settings.Default.PanSurfingInvertDirection)
                {
                    xMouseDiff *= -1;
                    yMouseDiff *= -1;
                }

                // Sticky per axis: once the mouse has left the start on an axis, the virtual
                // offset on that axis is no longer cleared below.
                xPanMouseMoved = xPanMouseMoved || (xMouseDiff != 0);
                yPanMouseMoved = yPanMouseMoved || (yMouseDiff != 0);

                // The marker value turns into a zero contribution, so without a virtual offset
                // only the real mouse distance counts.
                Boolean isPanX = xPanMouseDiff != Int32.MaxValue;
                Boolean isPanY = yPanMouseDiff != Int32.MaxValue;
                int xMousePanDiff = isPanX ? -xPanMouseDiff : 0;
                int yMousePanDiff = isPanY ? -yPanMouseDiff : 0;

                // The real and virtual offsets are added before the curve, so a mouse move against
                // the auto pan first slows it and then reverses it; e.g. a virtual push of +167
                // and the mouse 167 pixels the other way give zero.
                double xRenderDiff = PanSurfingPixelSpeed(xMouseDiff + xMousePanDiff);
                double yRenderDiff = PanSurfingPixelSpeed(yMouseDiff + yMousePanDiff);

                // On an axis where the image lies inside the window the render direction is
                // reversed.
                if (xDim.ImageInWindow)
                    xRenderDiff *= -1;
                if (yDim.ImageInWindow)
                    yRenderDiff *= -1;

                // ViewPosOffset receives the speed as a position change and returns the offset
                // used below to decide whether to animate.
                double xOffset = xDim.ViewPosOffset(xRenderDiff);
                double yOffset = yDim.ViewPosOffset(yRenderDiff);

                SetCursor(Cursors.NoMove2D);

                Boolean callPanSurfDoitX = xOffset != 0;
                Boolean callPanSurfDoitY = yOffset != 0;

                // While a zoom animation runs, pan animators are restarted at the zoom's speed
                // through AnimXYKeepZoom instead of their own curve.
                if (animZoom.IsRunning())
                {
                    AnimXYKeepZoom(EnumCurveSpeed.ZoomInOut);
                }
                else
                {
                    if (callPanSurfDoitX)
                        animX.Doit(EnumCurveSpeed.PanoramaSurf);
                    if (callPanSurfDoitY)
                        animY.Doit(EnumCurveSpeed.PanoramaSurf);

                    if (callPanSurfDoitX || callPanSurfDoitY)
                        Invalidate();
                }

                // When the auto pan on an axis produces no offset, the mouse has not moved on that
                // axis and its animator has stopped, the virtual offset is dropped and the panning
                // base re-synced, which ends automatic movement on that axis. Skipped while the
                // load timer is pending and when the lock is not PanoramaSurfRun.
                if (!panoramaLoadTimerRunning && keyMouseMap.GetLockedAction == Actions.PanoramaSurfRun)
                {
                    if (!callPanSurfDoitX && !xPanMouseMoved)
                    {
                        if (isPanX && !animX.IsRunning())
                        {
                            xPanMouseDiff = Int32.MaxValue;
                            xViewPosPanning = xDim.ViewPos;
                        }
                    }

                    if (!callPanSurfDoitY && !yPanMouseMoved)
                    {
                        if (isPanY && !animY.IsRunning())
                        {
                            yPanMouseDiff = Int32.MaxValue;
                            yViewPosPanning = yDim.ViewPos;
                        }
                    }
                }
            }
        
            #endregion

            #region slide show
            /// <summary>
            /// Called when a new image list is loaded; the pan direction restarts from the
            /// open-position setting, and IsInteractivePanoramaSlideShow stays false until
            /// ResetLoadImage clears the flag.
            /// </summary>
            public void NewImageListLoaded()
            {
                panToggleDirX = EnumToogleDir.Default;
                panToggleDirY = EnumToogleDir.Default;
                newImageListLoaded = true;
            }
            /// <summary>
            /// True from construction or NewImageListLoaded until the end of the next
            /// ResetLoadImage.
            /// </summary>
            bool newImageListLoaded = true;

            /// <summary>
            /// True while keyMouseMap holds a slide-show lock, as set through SetSlideShowAction.
            /// </summary>
            public Boolean SlideShowActive
            {
                get
                {
                    return keyMouseMap.IsSlideShowLocked;
                }
            }

            private void SetSlideShowAction(Actions actions)
            {
                keyMouseMap.SetSlideShow(actions);
            }

            /// <summary>
            /// Switches the slide show. Only a change from off to on starts it: optionally enter
            /// full screen (clearing a held slide-show lock first so the toggle is not treated as
            /// leaving it), schedule the cursor to hide after a long delay, and run the post-load
            /// logic that starts either the panorama pan or the display timer. Any other call shows
            /// the cursor again; a disabling call also releases a locked action.
            /// </summary>
            public void SetSlideShow(Boolean enable)
            {
                bool changeSlideShow = !runSlideShow && enable;
                runSlideShow = enable;

                if (changeSlideShow)
                {
                    Actions act = keyMouseMap.GetLockedAction;
                    if (act != Actions.None && !SlideShowActive)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                    if (Properties.Settings.Default.SlideShowStartEntersFullscreen
                        && !FullScreenMode)
                    {
                        if (SlideShowActive)
                            keyMouseMap.Reset(false);
                        ToggleFullScreen();
                    }
                    HideCursor(EnumHideCursorDelay.Long);

                    LoadImagePanoramaSurfingSlideShow();
                }
                else
                {
                    if (keyMouseMap.ActionIsLocked && !enable)
                        DoActions(keyMouseMap.ReleaseLockedAction());
                    ShowCursor();
                    CursorAction();
                }
            }

            /// <summary>
            /// Turns the slide show off through the SlideShowToggle action, which calls
            /// mf.ToggleSlideShow; does nothing when runSlideShow is already false.
            /// </summary>
            private void StopSlideShow()
            {
                if (runSlideShow)
                    DoActions(Actions.SlideShowToggle);
            }

            /// <summary>
            /// Leaves a slide show from any state: restores the cursor, clears the key-repeat
            /// guard, stops both timers, clears the keyMouseMap lock and finally toggles the slide
            /// show off if it is still running. Returns at once before Init.
            /// </summary>
            protected void SlideShowExit()
            {
                if (!ready) return;

                SetCursor(Cursors.Default);
                ShowCursor();

                isPanoramaSurfKeyDown = false;

                StopPanoramaSlideShowTimer();
                keyMouseMap.Reset(false);
                StopSlideShow();                
            }

            /// <summary>
            /// True while the display or panorama-pause timer of a slide show is counting down.
            /// </summary>
            public Boolean SlideShowTimerRunning()
            {
                return slideShowPanoramaTimer.Enabled;
            }

            /// <summary>
            /// Runs on a System.Timers pool thread, so the advance is marshalled to the UI thread
            /// with Invoke. The load timer is stopped first so a pending panorama start cannot
            /// follow. The next file is loaded only when mf.IsPlayingAndNotRewinded() is false.
            /// </summary>
            private void slideShowTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                panoramaLoadTimer.Stop();
                panoramaLoadTimerRunning = false;

                if (!mf.IsPlayingAndNotRewinded())
                {
                    if (InvokeRequired)
                    {
                        MethodInvoker invokeMethod = delegate
                        {
                            DoActions(Actions.NextFileSlideShow);
                        };
                        this.Invoke(invokeMethod);
                    }
                    else
                    {
                        DoActions(Actions.NextFileSlideShow);
                    }
                }
            }

            #endregion

            #region full screen timer
            /// <summary>
            /// Timer callback; HideCursorTimerElapsed changes the cursor and the timer, so it is
            /// run on the UI thread through Invoke when the call arrives from the timer thread.
            /// </summary>
            private void cursorHideTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                if (InvokeRequired)
                {
                    MethodInvoker invokeMethod = delegate
                    {
                        HideCursorTimerElapsed();
                    };
                    this.Invoke(invokeMethod);
                }
                else
                {
                    HideCursorTimerElapsed();
                }
            }
            #endregion

            #region pan slide show
            /// <summary>
            /// One automatic pan step of a panorama slide show, run from ScrollZoomBorderDispatch
            /// while the lock is SlideShowPanorama. It moves only by the virtual offsets set in
            /// PanoramaSurfInit, never by the mouse. Once no axis yields an offset and every
            /// animation has ended, it clears the offsets, switches the lock to SlideShowNormal and
            /// starts the display timer, whose callback loads the next file.
            /// </summary>
            private void PanoramaSlideShow()
            {
                double xRenderDiff = 0;
                double yRenderDiff = 0;
                if (xPanMouseDiff != Int32.MaxValue)
                {
                    xRenderDiff = PanSurfingPixelSpeed(-xPanMouseDiff);
                    if (xDim.ImageInWindow)
                        xRenderDiff *= -1;
                }
                if (yPanMouseDiff != Int32.MaxValue)
                {
                    yRenderDiff = PanSurfingPixelSpeed(-yPanMouseDiff);
                    if (yDim.ImageInWindow)
                        yRenderDiff *= -1;
                }

                double xOffset = xDim.ViewPosOffset(xRenderDiff);
                double yOffset = yDim.ViewPosOffset(yRenderDiff);

                Boolean callPanSurfDoitX = xOffset != 0;
                Boolean callPanSurfDoitY = yOffset != 0;

                if ((callPanSurfDoitX) || (callPanSurfDoitY))
                {
                    // Saving on every step keeps lastRenderImageProperty current, so a resize or
                    // full-screen change in the middle of the pan reapplies the latest position.
                    SaveRenderImageProperty(lastRenderImageProperty);

                    if (callPanSurfDoitX)
                        animX.Doit(EnumCurveSpeed.PanoramaSurfSlideShow);
                    if (callPanSurfDoitY)
                        animY.Doit(EnumCurveSpeed.PanoramaSurfSlideShow);

                    if (callPanSurfDoitX || callPanSurfDoitY)
                        Invalidate();
                    
                }
                else if (!AnimIsRunning())
                {
                    xPanMouseDiff = Int32.MaxValue;
                    yPanMouseDiff = Int32.MaxValue; 
                    SetSlideShowAction(Actions.SlideShowNormal);
                    if (slideShowPanoramaTimer.Enabled)
                        slideShowPanoramaTimer.Stop();
                    // The delay setting is in seconds; e.g. 2.5 gives an interval of 2500 ms.
                    slideShowPanoramaTimer.Interval = (int)((new decimal(1000)) * Properties.Settings.Default.SlideShowPanoramaDelay);
                    slideShowPanoramaTimer.Start();
                }
            }
            #endregion

            #region rotate size

            /// <summary>
            /// Raised by SizeRotateChange after every rotation or reapplied render state, carrying
            /// the angle modulo 360 and the displayed image size.
            /// </summary>
            public event RotateSizeChangedHandler RotateSizeChanged;
            public delegate void RotateSizeChangedHandler(object sender, RotateSizeEventArgs e);

            /// <summary>
            /// Event data for RotateSizeChanged; the angle is reduced modulo 360, so 3600090
            /// arrives as 90.
            /// </summary>
            public class RotateSizeEventArgs : EventArgs
            {
                private readonly int rotateAngle;
                private readonly Size displaySize;

                public RotateSizeEventArgs(int rotateAngle, Size displaySize)
                {
                    this.rotateAngle = rotateAngle % 360;
                    this.displaySize = displaySize;
                }

                public int RotateAngle
                {
                    get { return rotateAngle; }
                }

                public Size DisplaySize
                {
                    get { return displaySize; }
                }
            }

            /// <summary>
            /// Recomputes the open-image zoom mode, which depends on the displayed width and height
            /// through PanoramaModePossible, then notifies listeners with the rotated size taken
            /// from xDim and yDim.
            /// </summary>
            private void SizeRotateChange()
            {
                SetSelectedOpenImageIndex();

                if (RotateSizeChanged != null)
                {
                    RotateSizeEventArgs z = new RotateSizeEventArgs(rotateAngle, new Size(xDim.ImageSize, yDim.ImageSize));
                    RotateSizeChanged(this, z);
                }
            }

            /// <summary>
            /// Sets rotateAngle to a large positive base plus offset and returns it. 3600000 is
            /// 10000 × 360, so rotateAngle % 360 equals the offset modulo 360, and the value stays
            /// positive through many −90 steps from Rotate; e.g. offset 90 gives 3600090, read
            /// everywhere as 90.
            /// </summary>
            private int ResetRotateAngle(int offset)
            {
                // Sicherheitsmassnahme falls ein bug ihn auf - wird dann auf 0 korrigiert. 
                // Somit bedeutet vielfach ein Bug den Fehler und nicht mehrere...
                rotateAngle = 3600000 + offset;
                return rotateAngle;
            }

            /// <summary>
            /// Sets up sizes and animators for a freshly loaded image: the angle becomes the EXIF
            /// rotation or 0, and for EXIF angles of 90 or 270 the width goes to yDim and the
            /// height to xDim, with animX and animY swapped to match, so xDim describes the
            /// horizontal screen axis.
            /// </summary>
            protected void SimpleSwapRotateInit()
            {
                Boolean invertExif = false;

                ResetRotateAngle(0);
                if (currentTexImg.exifInfo != null)
                {
                    ResetRotateAngle(currentTexImg.exifInfo.RotationAngle);
                    invertExif = ((currentTexImg.exifInfo.RotationAngle % 180) != 0);
                }

                if (invertExif)
                {
                    yDim.ImageSize = currentTexImg.CurrentSize.Width;
                    xDim.ImageSize = currentTexImg.CurrentSize.Height;
                    animY = animTransX;
                    animX = animTransY;
                }
                else
                {
                    xDim.ImageSize = currentTexImg.CurrentSize.Width;
                    yDim.ImageSize = currentTexImg.CurrentSize.Height;
                    animX = animTransX;
                    animY = animTransY;
                }
            }

            /// <summary>
            /// Rotates by a relative angle, e.g. 3600000 + 90 = 3600090. A 180 offset keeps width
            /// and height on their axes; any other non-zero offset swaps them. The overload does
            /// the work, given the old angle to undo and the new one to apply; an offset of 0
            /// returns without touching anything.
            /// </summary>
            protected void Rotate(int angleOffset)
            {
                if (angleOffset == 0)
                    return;

                int angle = rotateAngle + angleOffset;
                Boolean swapXY = (angleOffset != 180);

                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                Rotate(angle, swapXY, rotateAngle, angle, z);
            }

            /// <summary>
            /// Rotates while keeping the same image point in the middle of the window. The centre
            /// is taken in normalized image coordinates under the old angle, mapped back to the
            /// unrotated image and forward under the new angle; after sizes and zoom are updated,
            /// the view is placed so that point lands at the centre again. Fit states are re-fitted
            /// to the new orientation; any other zoom is kept and clamped.
            /// </summary>
            protected void Rotate(int angle, Boolean swapXY, int reverseAngle, int forwardAngle, ZoomFitEventArgs z)
            {
                double imgCenterX = xDim.GetImagePosAtMouse(xDim.GetCenter()) / xDim.ImageSize;
                double imgCenterY = yDim.GetImagePosAtMouse(yDim.GetCenter()) / yDim.ImageSize;

                // Example for a step from 0 to 90: centre (0.2, 0.7) is unchanged by reversing 0,
                // then the forward 90 gives (1 − 0.7, 0.2) = (0.3, 0.2).
                ReverseRotateNormPos(reverseAngle, ref imgCenterX, ref imgCenterY);
                ForwardRotateNormPos(forwardAngle, ref imgCenterX, ref imgCenterY);

                // Rounding to 10 places trims floating-point residue left by the 1 − x terms.
                imgCenterX = Math.Round(imgCenterX, 10);
                imgCenterY = Math.Round(imgCenterY, 10);

                int tempImageSizeX = xDim.ImageSize;
                int tempImageSizeY = yDim.ImageSize;
                Animate tempAnimX = animX;
                Animate tempAnimY = animY;
                // Animators are swapped together with the sizes, the same pairing used by
                // SimpleSwapRotateInit and ApplyRenderImageProperty.
                if (swapXY)
                {
                    xDim.ImageSize = tempImageSizeY;
                    yDim.ImageSize = tempImageSizeX;
                    animX = tempAnimY;
                    animY = tempAnimX;
                }

                // Fit states are recomputed for the new size without starting an animation
                // (fitNoAnim true); the RotateCW and RotateCCW cases in DoActions animate
                // afterwards.
                if (z.IsFitInWindow || z.IsFitToWindow)
                {
                    if (z.IsFitInWindow)
                        FitInWindow(true);
                    else if (z.IsFitToWindow)
                        FitToWindow(EnumZoomMode.Stay, true);
                }
                else
                {
                    MyZoomFit = ViewCore.ClampZoom(z.Zoom);
                }

                // rotateZ[ROTATE] feeds the rotation animator. It must be updated before
                // SizeRotateChange so that listeners see the new angle.
                rotateZ[ROTATE] = rotateAngle = angle;
                // SizeRotateChange runs after the sizes are swapped, so listeners and
                // SetSelectedOpenImageIndex see the new orientation.
                SizeRotateChange();
                // Multiplying the normalized centre by the new image size gives the image position
                // to place at the window centre, e.g. 0.3 × 3000 = 900.
                xDim.SetViewPosImageAtMouse(imgCenterX * xDim.ImageSize, xDim.GetCenter());
                yDim.SetViewPosImageAtMouse(imgCenterY * yDim.ImageSize, yDim.GetCenter());
            }

            #endregion

            #region ZoomModes 

            /// <summary>
            /// zoom100FitToMode may hold LikeInstantZoom, which the property resolves to the
            /// instant-zoom mode on read; zoomStepZoomMode is used by the zoom-slot actions.
            /// </summary>
            EnumZoomMode zoom100FitToMode;
            EnumZoomMode instantZoomMode;
            EnumZoomMode zoomStepZoomMode = EnumZoomMode.KeepCurrent;

            /// <summary>
            /// Mode for the 100% and fit-to toggles; LikeInstantZoom defers to InstantZoomMode, so
            /// a later change of the instant mode is picked up without reassigning this one.
            /// </summary>
            protected EnumZoomMode Zoom100FitToMode
            {
                get
                {
                    if (zoom100FitToMode == EnumZoomMode.LikeInstantZoom)
                        return instantZoomMode;
                    else
                        return zoom100FitToMode;
                }
                set
                {
                    zoom100FitToMode = value;
                }
            }

            protected EnumZoomMode InstantZoomMode
            {
                get
                {
                    return instantZoomMode;
                }
                set
                {
                    instantZoomMode = value;
                }
            }

            /// <summary>
            /// Handles the instant-zoom click and the AtInstantZoom open mode. With loadMode a
            /// newly loaded image first gets a base zoom: fit-in when the percentage is 0, and for
            /// relative instant zoom either 100% (when the left click is set to toggle load zoom
            /// and 100%) or fit-in, because the relative percentage is applied to the zoom present
            /// at that moment. The zoom itself is done by InstantZoomPanInit.
            /// </summary>
            protected void InstantZoomClick(bool loadMode, bool useDefault)
            {
                if (loadMode)
                {
                    if (Properties.Settings.Default.InstantZoomPercentage == 0)
                    {
                        FitInWindow(true);
                    }
                    else if (!Properties.Settings.Default.AbsoluteInstantZoom)
                    {
                        if ((EnumLeftClickIndex)Properties.Settings.Default.LeftClickIndex == EnumLeftClickIndex.ToggleLoadZoom100Percent)
                        {
                            ZoomOrigSize(Zoom100FitToMode);
                        }
                        else
                        {
                            FitInWindow(true);
                        }
                    }
                }
                InstantZoomPanInit(useDefault);
            }

            /// <summary>
            /// Remembers the displayed zoom and position as the return point for
            /// InstantZoomPanExit, read back from the transform arrays so the current frame of a
            /// running animation is captured. The values are replaced only when the stored ones
            /// differ from the current targets. The flag is set so an exit without mouse movement
            /// returns to exactly this point.
            /// </summary>
            protected void SetInstantZoomExitValues()
            {
                if (oldInstantViewPosX != xDim.ViewPos
                    || oldInstantViewPosY != yDim.ViewPos
                    || oldInstantZoom != MyZoomFit)
                {
                    double xPos, yPos, z;
                    RotateScaleTrans2DInverse(out xPos, out yPos, out z);
                    oldInstantViewPosX = xPos;
                    oldInstantViewPosY = yPos;
                    oldInstantZoom = z;
                }
                instantZoomReturnOriginNotMoved = true;
            }

            /// <summary>
            /// Return point for instant zoom; instantZoomReturnOriginNotMoved is cleared by
            /// OnMouseMove once the mouse moves more than 2 pixels from its start.
            /// </summary>
            double oldInstantZoom = 1d;
            double oldInstantViewPosX = 0;
            double oldInstantViewPosY = 0;
            bool instantZoomReturnOriginNotMoved = false;

            /// <summary>
            /// Zooms to the instant-zoom level. Example: relative mode with current zoom 0.5 and
            /// percentage 300 gives 0.5 × 300 / 100 = 1.5, then clamped; absolute mode uses 1 as
            /// base, so 300 gives 3. A percentage of 0 means fit-in without animation. The mode
            /// comes from the settings when useDefault is true, else ToCenter.
            /// </summary>
            protected void InstantZoomPanInit(bool useDefault)
            {
                SetInstantZoomExitValues();

                // do nothing
                if (Properties.Settings.Default.InstantZoomPercentage == 0)
                {
                    lastActions = Actions.None;
                    FitInWindow(false);
                    return;
                }

                double newZoom;
                double instantDefaultZoom = Properties.Settings.Default.AbsoluteInstantZoom ? 1 : MyZoomFit;
                newZoom = instantDefaultZoom * (int)Properties.Settings.Default.InstantZoomPercentage / 100d;
                newZoom = ViewCore.ClampZoom(newZoom);

                EnumZoomMode mode = useDefault ? InstantZoomMode: EnumZoomMode.ToCenter;

                // Comparing as float ignores tiny differences; already being at the target returns
                // early unless the mode re-centres.
                if (((float)MyZoomFit == (float)newZoom) && (mode != EnumZoomMode.ToCenter))
                {
                    lastActions = Actions.None;
                    return;
                }

                double currZoom;
                // Repeated instant-zoom clicks keep the running animation; the first click, and
                // every other action, resets the animators when the target changes. The value
                // returned is the zoom currently on screen.
                if (actions == Actions.InstantZoomClick)
                {
                    if (lastActions != Actions.InstantZoomClick)
                        currZoom = ResetRunningAnimation(newZoom);
                    else
                        currZoom = ResetRunningAnimation();
                }
                else
                {
                    lastActions = Actions.None;
                    currZoom = ResetRunningAnimation(newZoom);
                }

                // Zoom modes start from the current mouse position; for ToCenter modes a zoom-out
                // is downgraded to KeepCurrent first.
                Boolean isZoomOut = ZoomInToCenterOnlyMode(newZoom, currZoom, ref mode);
                InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                ApplyZoomMode(newZoom);
                // Panning after the instant zoom accumulates from the new target position.
                xViewPosPanning = xDim.ViewPos;
                yViewPosPanning = yDim.ViewPos;

                // Animation starts only when the target differs from the stored return point,
                // compared in single precision.
                if (((float)oldInstantZoom != (float)newZoom)
                    || ((float)oldInstantViewPosX != (float)xDim.ViewPos)
                    || ((float)oldInstantViewPosY != (float)yDim.ViewPos))
                {
                    if ((actions == Actions.InstantZoomThenPanKeyboard) ||
                        (actions == Actions.InstantZoomThenPanInit))
                        AnimXYZoom(EnumCurveSpeed.InstantZoomThenPanInOut, isZoomOut);
                    else
                        AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
                }
            }

            /// <summary>
            /// Each drag step of instant zoom-then-pan pans with scrollbar-style scaling, so the
            /// whole image can be reached within the window.
            /// </summary>
            protected void InstantZoomPanRun()
            {
                PanScrollbarsAtCursor();
            }

            /// <summary>
            /// Leaves instant zoom. If the mouse moved while panning (flag cleared), the view zooms
            /// back to the stored zoom around the current position, using the instant mode but
            /// never ToCenter, and that result becomes the new return point. Without movement, or
            /// for any other action, the exact stored zoom and position are restored.
            /// </summary>
            protected void InstantZoomPanExit(Actions action)
            {
                SetCursor(Cursors.Default);

                if (action == Actions.InstantZoomThenPanExit && !instantZoomReturnOriginNotMoved)
                {
                    EnumZoomMode mode = InstantZoomMode;

                    // On this path ToCenter is replaced by KeepCurrent, so the early return below
                    // applies whenever the zoom already matches.
                    if (mode == EnumZoomMode.ToCenter)
                        mode = EnumZoomMode.KeepCurrent;

                    if (((float)MyZoomFit == (float)oldInstantZoom)
                        && (mode != EnumZoomMode.ToCenter))
                        return;

                    double currZoom = ResetRunningAnimation(oldInstantZoom);

                    Boolean isZoomOut = ZoomInToCenterOnlyMode(oldInstantZoom, currZoom, ref mode);
                    InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                    ApplyZoomMode(oldInstantZoom);
                    // actions is the action being dispatched now, not the parameter; only the
                    // InstantZoomThenPanExit action uses the instant-pan curves.
                    if (actions == Actions.InstantZoomThenPanExit)
                        AnimXYZoom(EnumCurveSpeed.InstantZoomThenPanInOut, isZoomOut);
                    else
                        AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
                    // The zoomed-back state becomes the return point for the next exit.
                    oldInstantViewPosX = xDim.ViewPos;
                    oldInstantViewPosY = yDim.ViewPos;
                    oldInstantZoom = MyZoomFit;
                }
                else
                {
                    EnumZoomMode mode = InstantZoomMode;

                    if (((float)MyZoomFit == (float)oldInstantZoom)
                        && (mode != EnumZoomMode.ToCenter))
                        return;

                    double currZoom = ResetRunningAnimation(oldInstantZoom);

                    Boolean isZoomOut = ZoomInToCenterOnlyMode(oldInstantZoom, currZoom, ref mode);
                    // The stored targets are set directly; the animators then run from the
                    // on-screen state captured by ResetRunningAnimation to the stored point.
                    MyZoomFit = oldInstantZoom;
                    xDim.ViewPos = oldInstantViewPosX;
                    yDim.ViewPos = oldInstantViewPosY;
                    if (actions == Actions.InstantZoomThenPanExit)
                        AnimXYZoom(EnumCurveSpeed.InstantZoomThenPanInOut, isZoomOut);
                    else
                        AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
                }
            }

            /// <summary>
            /// Scrollbar-style pan for one mouse step; skipped when the cursor is on a screen edge
            /// on both axes at once, where the border timer drives the pan through
            /// ScrollZoomBorderDispatch instead.
            /// </summary>
            protected void PanScrollbarsAtCursor()
            {
                HitBorder hitBorder = HitScreenBorder();
                if (!hitBorder.xAtBorder || !hitBorder.yAtBorder)
                {
                    PanScrollbarsAtCursor(hitBorder);
                }
            }

            /// <summary>
            /// Converts a mouse step into a view step so that dragging across the free length of
            /// the scrollbar track would cover the whole scrollable range, like dragging the
            /// scrollbar thumb. A hidden scrollbar or a zero step keeps the plain negated mouse
            /// step.
            /// </summary>
            protected void PanScrollbarsAtCursor(HitBorder hitBorder)
            {
                int xMouseDiff = hitBorder.xDiff;
                int yMouseDiff = hitBorder.yDiff;

                double xNewDiff = -xMouseDiff;
                double yNewDiff = -yMouseDiff;

                Boolean xVisible;
                Boolean yVisible;
                viewCore.Visibility(false, out xVisible, out yVisible);

                #region calculate new diff
                // Example: client width 1000, other scrollbar 20 and arrows of 17 give a view of
                // 980 and a track of 946. A scaled image of 3920 gives a range of 2940, a visible
                // ratio of 0.25, a thumb of 236.5 and a free track of 709.5, so one mouse pixel is
                // 2940 / 709.5 ≈ 4.14 view pixels, capped by ScrollbarPanClampFactor; a 10-pixel
                // move then gives 41.4.
                if (xVisible && (xMouseDiff != 0))
                {
                    // Diff to Scrollbar Diff
                    int xOtherScrollbarSize = xDim.OtherScrollbarSize();
                    int xViewArea = this.ClientSize.Width - xOtherScrollbarSize;
                    int availablePixels = xViewArea - scrollbarArrowSize * 2;

                    // Ranges
                    double xImageArea = xDim.ScaledImage;
                    double xRange = (xImageArea - (xViewArea));

                    // this is important to scroll to the end of image => keep aspect of drag step 
                    double xClientToEntireRatio = xViewArea / xImageArea;
                    double xRequiredPixels = availablePixels * xClientToEntireRatio;
                    double xBarPixels = availablePixels - xRequiredPixels;

                    // At least one pixel of free track avoids dividing by zero or by a negative
                    // length when the thumb fills the track.
                    xBarPixels = Math.Max(1, xBarPixels);

                    double xPixelToImagePixelRatio = xRange / xBarPixels;
                    // The cap limits how far one mouse pixel moves a very large image; the setting
                    // is truncated to an integer first.
                    xPixelToImagePixelRatio = Math.Min(xPixelToImagePixelRatio,
                                                       (int)Properties.Settings.Default.ScrollbarPanClampFactor);

                    // modify diff
                    xNewDiff = xPixelToImagePixelRatio * xMouseDiff;
                }
                // Same conversion for the vertical axis, using the height and the horizontal
                // scrollbar's size.
                if (yVisible && (yMouseDiff != 0))
                {
                    // Diff to Scrollbar Diff
                    int yOtherScrollbarSize = yDim.OtherScrollbarSize();
                    int yViewArea = this.ClientSize.Height - yOtherScrollbarSize;
                    int availablePixels = yViewArea - scrollbarArrowSize * 2;

                    // Ranges
                    double yImageArea = yDim.ScaledImage;
                    double yRange = (yImageArea - (yViewArea));

                    // this is important to scroll to the end of image => keep aspect of drag step 
                    double yClientToEntireRatio = yViewArea / yImageArea;
                    double yRequiredPixels = availablePixels * yClientToEntireRatio;
                    double yBarPixels = availablePixels - yRequiredPixels;

                    yBarPixels = Math.Max(1, yBarPixels);

                    double yPixelToImagePixelRatio = yRange / yBarPixels;
                    yPixelToImagePixelRatio = Math.Min(yPixelToImagePixelRatio,
                                                       (int)Properties.Settings.Default.ScrollbarPanClampFactor);

                    // modify diff
                    yNewDiff = yPixelToImagePixelRatio * yMouseDiff;
                }
                #endregion

                // Inversion applies to both axes at once, after scaling.
                double invert = (Properties.Settings.Default.ScrollbarPanInvertDirection) ? -1 : 1;
                double xDiff = xNewDiff * invert;
                double yDiff = yNewDiff * invert;

                // Off the screen edge the view follows the accumulated panning base, which keeps
                // any overshoot past the image end, so the mouse must travel back the same
                // distance before the view moves again. On the edge the step is applied to the
                // current position and only the amount actually moved is added to the base.
                if (!hitBorder.xAtBorder)
                {
                    xViewPosPanning += xDiff;
                    xDim.ViewPos = xViewPosPanning;
                }
                else
                {
                    double xViewPos = xDim.ViewPos;
                    xDim.ViewPos += xDiff;
                    xViewPosPanning += (xDim.ViewPos - xViewPos);
                }
                if (!hitBorder.yAtBorder)
                {
                    yViewPosPanning += yDiff;
                    yDim.ViewPos = yViewPosPanning;
                }
                else
                {
                    double yViewPos = yDim.ViewPos;
                    yDim.ViewPos += yDiff;
                    yViewPosPanning += (yDim.ViewPos - yViewPos);
                }

                // During a running zoom, and throughout instant zoom-then-pan, pan animators take
                // the zoom's speed; otherwise only axes with a non-zero step animate.
                if ((animZoom.IsRunning())
                    || (keyMouseMap.GetLockedAction == Actions.InstantZoomThenPanRun)
                    || (keyMouseMap.GetLockedAction == Actions.InstantZoomThenPanKeyboard))
                {
                    AnimXYKeepZoom(EnumCurveSpeed.ZoomInOut);
                }
                else
                {
                    if (xMouseDiff != 0)
                        animX.Doit(EnumCurveSpeed.ZoomInOut);
                    if (yMouseDiff != 0)
                        animY.Doit(EnumCurveSpeed.ZoomInOut);
                }
                Invalidate();
            }

            /// <summary>
            /// Hand-style pan for one mouse step, with the same corner rule as
            /// PanScrollbarsAtCursor.
            /// </summary>
            protected void PanFreehandPixel()
            {
                HitBorder hitBorder = HitScreenBorder();
                if (!hitBorder.xAtBorder || !hitBorder.yAtBorder)
                {
                    PanFreehandPixel(hitBorder);
                }
            }

            /// <summary>
            /// Moves the view by the raw mouse step, one screen pixel per pixel. The step is
            /// negated on axes where the image does not lie inside the window.
            /// </summary>
            protected void PanFreehandPixel(HitBorder hitBorder)
            {
                int xMouseDiff = hitBorder.xDiff;
                int yMouseDiff = hitBorder.yDiff;

                if (!xDim.ImageInWindow)
                    xMouseDiff *= -1;
                if (!yDim.ImageInWindow)
                    yMouseDiff *= -1;

                // Same base and overshoot handling as in PanScrollbarsAtCursor.
                if (!hitBorder.xAtBorder)
                {
                    xViewPosPanning += xMouseDiff;
                    xDim.ViewPos = xViewPosPanning;
                }
                else
                {
                    double xViewPos = xDim.ViewPos;
                    xDim.ViewPos += xMouseDiff;
                    xViewPosPanning += (xDim.ViewPos - xViewPos);
                }
                if (!hitBorder.yAtBorder)
                {
                    yViewPosPanning += yMouseDiff;
                    yDim.ViewPos = yViewPosPanning;
                }
                else
                {
                    double yViewPos = yDim.ViewPos;
                    yDim.ViewPos += yMouseDiff;
                    yViewPosPanning += (yDim.ViewPos - yViewPos);
                }

                // The PixelPanning curve is used for both the zoom-synchronized and the plain
                // case.
                if (animZoom.IsRunning())
                {
                    AnimXYKeepZoom(EnumCurveSpeed.PixelPanning);
                }
                else
                {
                    if (xMouseDiff != 0)
                        animX.Doit(EnumCurveSpeed.PixelPanning);
                    if (yMouseDiff != 0)
                        animY.Doit(EnumCurveSpeed.PixelPanning);
                }
                Invalidate();
            }

            #endregion

            #region mouse wheel scroll

            /// <summary>
            /// Counts wheel steps in a row that hit the end of the scroll range; reaching
            /// WheelScrollAttempts advances the file. Reset by every other action in DoActions and
            /// by a scroll that moves.
            /// </summary>
            int mouseWheelScrollAttempts = 0;

            /// <summary>
            /// Scrolls with the wheel or the wheel-like keys. The key actions fix the axis and a
            /// delta of ±1; the wheel uses the mouse delta. When the image fits, the wheel browses
            /// files unless the scroll mode setting is 0. Otherwise an axis is chosen, the view
            /// moves by a percentage of LargeChange, and repeated attempts at the end can advance
            /// the file.
            /// </summary>
            protected void MouseWheelScrolling(Actions act)
            {
                int delta = 0;
                bool scrollX = false;
                bool scrollY = false;

                if (act == Actions.ScrollWheel)
                {
                    delta = mouseCurrent.Delta;
                }
                else if (act == Actions.KeyWheelScrollIncX)
                {
                    scrollX = true;
                    // Inc gives a negative delta, which the offset formula turns into a positive
                    // scroll, the same as a wheel delta below zero.
                    delta = -1;
                }
                else if (act == Actions.KeyWheelScrollDecX)
                {
                    scrollX = true;
                    delta = 1;
                }
                else if (act == Actions.KeyWheelScrollIncY)
                {
                    scrollY = true;
                    delta = -1;
                }
                else if (act == Actions.KeyWheelScrollDecY)
                {
                    scrollY = true;
                    delta = 1;
                }
                else
                {
                    return;
                }

                EnumWheelScrollMode WheelScrollMode = (EnumWheelScrollMode)Properties.Settings.Default.WheelScrollModeIndex;
                EnumWheelScrollDirection WheelScrollDirection = (EnumWheelScrollDirection)Properties.Settings.Default.WheelScrollDirectionIndex;
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                // Fit states have nothing to scroll, so the wheel selects files and the attempt
                // count restarts.
                if (z.IsFitInWindow || z.IsLessFitInWindow || z.IsFitToWindowNoScrollbars)
                {
                    mouseWheelScrollAttempts = 0;
                    if ((int)WheelScrollMode != 0)
                        DoActions(MouseWheelDeltaAction(delta, Actions.FileSelectWheel));
                }
                else
                {
                    Animate animate = null;
                    Animate animateOther = null;
                    ViewCore1D viewCore1D = null;
                    // Y scrolls when no x key is used and the overflow is x-selected only, neither
                    // axis is selected, a y key is used or the vertical direction is set; x
                    // scrolls for x keys or y-selected-only overflow. Any other case scrolls
                    // nothing. Advancing at the end is allowed for y in both advance modes, for x
                    // only in AdvanceEdge.
                    bool notComputableX = !z.IsXimageSelected && !z.IsYimageSelected;
                    bool isVertical = WheelScrollDirection == EnumWheelScrollDirection.VerticalAxis;
                    bool isAdvanceVertical = WheelScrollMode == EnumWheelScrollMode.AdvanceVerticalScroll;
                    bool isAdvanceEdge = WheelScrollMode == EnumWheelScrollMode.AdvanceEdge;
                    bool valid = false;
                    if (!scrollX && ((z.IsXimageSelected && !z.IsYimageSelected) || notComputableX || scrollY || isVertical))
                    {
                        viewCore1D = yDim;
                        animate = animY;
                        animateOther = animX;
                        valid = isAdvanceVertical || isAdvanceEdge;
                    }
                    else if ((z.IsYimageSelected && !z.IsXimageSelected) || scrollX)
                    {
                        viewCore1D = xDim;
                        animate = animX;
                        animateOther = animY;
                        valid =  isAdvanceEdge;
                    }

                    if (viewCore1D == null)
                    {
                        mouseWheelScrollAttempts = 0;
                        return;
                    }

                    int sign = Math.Sign(delta);
                    // Example: LargeChange 800 and WheelScrollPercentage 25 give 800 × 0.01 × 25 =
                    // 200; a positive delta scrolls by −200 and a negative one by +200, while a
                    // zero delta gives no offset.
                    double offset = sign * -1 * viewCore1D.LargeChange * 0.01 
                        * Properties.Settings.Default.WheelScrollPercentage ;
                    double oldViewPos = viewCore1D.ViewPos;
                    viewCore1D.ViewPos += offset;

                    // Float comparison treats sub-precision changes as no movement, meaning the
                    // view is at its end.
                    if ((float)oldViewPos != (float)viewCore1D.ViewPos)
                    {
                        mouseWheelScrollAttempts = 0;
                        if (animZoom.IsRunning())
                        {
                            AnimXYKeepZoom(EnumCurveSpeed.ZoomInOut);
                        }
                        else
                        {
                            // If the other axis is still animating, its speed is reused for this
                            // axis.
                            if (!animateOther.IsRunning())
                                animate.Doit(EnumCurveSpeed.KeyboardScroll);
                            else
                                animate.Doit(animateOther.DoitKeepSpeed(EnumCurveSpeed.KeyboardScroll));
                        }
                        Invalidate();
                    }
                    else if (valid)
                    {
                       // Attempts count only when the scroll animation on this axis has finished,
                       // so wheel steps arriving while it still runs are not counted; once the
                       // count reaches the setting the next or previous file is loaded and
                       // counting restarts.
                       if (!animate.IsRunning())
                        {
                            if (mouseWheelScrollAttempts >= Properties.Settings.Default.WheelScrollAttempts)
                            {
                                mouseWheelScrollAttempts = 0;
                                DoActions(MouseWheelDeltaAction(delta, Actions.FileSelectWheel));
                            }
                            else
                                mouseWheelScrollAttempts++;
                        }
                    }
                }
            }

            /// <summary>
            /// Keyboard scroll by a distance derived from the system key-repeat setting. Inc moves
            /// positive and Dec negative; any action other than the three named ones is treated as
            /// KeyScrollDecY.
            /// </summary>
            private void ScrollKeyboard(Actions act)
            {
                double offset = GetKeyboardScrollSpeed();

                Animate animate;
                Animate animateOther;
                ViewCore1D viewCore1D;

                if (act == Actions.KeyScrollIncX)
                {
                    viewCore1D = xDim;
                    animate = animX;
                    animateOther = animY;
                }
                else if (act == Actions.KeyScrollDecX)
                {
                    viewCore1D = xDim;
                    animate = animX;
                    animateOther = animY;
                    offset *= -1;
                }
                else if (act == Actions.KeyScrollIncY)
                {
                    viewCore1D = yDim;
                    animate = animY;
                    animateOther = animX;
                }
                else
                {
                    viewCore1D = yDim;
                    animate = animY;
                    animateOther = animX;
                    offset *= -1;
                }

                double oldViewPos = viewCore1D.ViewPos;
                viewCore1D.ViewPos += offset;
                if ((float)oldViewPos != (float)viewCore1D.ViewPos)
                {
                    if (animZoom.IsRunning())
                    {
                        AnimXYKeepZoom(EnumCurveSpeed.ZoomInOut);
                    }
                    else
                    {
                        if (!animateOther.IsRunning())
                            animate.Doit(EnumCurveSpeed.KeyboardScroll);
                        else
                            animate.Doit(animateOther.DoitKeepSpeed(EnumCurveSpeed.KeyboardScroll));
                    }
                    Invalidate();
                }
            }
            #endregion

            #region zoom stuff
            /// <summary>
            /// Rebuilds the zoom step table around the current zoom (relative mode) or around 1.0
            /// (fixed scale), optionally adding stops at the fit-to and fit-in zooms. Returns at
            /// once before Init.
            /// </summary>
            private void RecomputeZoomSteps(double zoom)
            {
                if (!ready)
                    return;

                if (Properties.Settings.Default.ZoomStepsFitInStop
                    || Properties.Settings.Default.ZoomStepsFitToStop)
                {
                    ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                    double rel = ZoomStepMode == EnumZoomStepMode.FixedScale ? 1.0f : zoom;

                    zoomSteps.SetZoomSlots(rel, z.ZoomFitTo, z.ZoomFitIn,
                        Properties.Settings.Default.ZoomStepsFitInStop,
                        Properties.Settings.Default.ZoomStepsFitToStop,
                        z.DoesFitToAlmostEqualFitIn);
                }
                else
                {
                    double rel = ZoomStepMode == EnumZoomStepMode.FixedScale ? 1.0f : zoom;
                    zoomSteps.SetZoomSlots(rel);
                }
            }

            /// <summary>
            /// Rebuilds only the fit stops that ZoomWrapFit cycles through.
            /// </summary>
            private void RecomputeZoomStepsFit(double zoom)
            {
                if (!ready)
                    return;

                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                zoomSteps.SetFitSlots(z.ZoomFitTo, z.ZoomFitIn, z.DoesFitToAlmostEqualFitIn);
            }

            protected EnumZoomStepMode ZoomStepMode
            {
                get
                {
                    return zoomStepMode;
                }
                set
                {
                    zoomStepMode = value;
                }
            }
            private EnumZoomStepMode zoomStepMode = EnumZoomStepMode.FixedScale;

            protected EnumZoomMode ZoomStepZoomMode
            {
                get
                {
                    return zoomStepZoomMode;
                }
                set
                {
                    zoomStepZoomMode = value;
                }
            }

            /// <summary>
            /// Zooms to a step value. If both the current and the new zoom are at a zoom limit
            /// there is nothing to do unless ToCenter re-centres. For a repeated slot action the
            /// running animation is kept while it continues in the same direction and reset when it
            /// reverses; other callers reset it when the target changes.
            /// </summary>
            protected void ZoomStep(double zoom, EnumZoomMode mode)
            {
                if (ViewCore.IsMinMaxZoom(MyZoomFit) && ViewCore.IsMinMaxZoom(zoom) && mode != EnumZoomMode.ToCenter)
                {
                    lastActions = Actions.None;
                    return;
                }

                double currZoom;
                if ((lastActions == Actions.ZoomSlotWheel)
                    || (lastActions == Actions.ZoomInSlotKeyboard)
                    || (lastActions == Actions.ZoomInSlotClick)
                    || (lastActions == Actions.ZoomOutSlotKeyboard)
                    || (lastActions == Actions.ZoomOutSlotClick))
                {
                    currZoom = ResetRunningAnimation();
                    float currZoomF = (float)currZoom;
                    float imgZoomF = (float)MyZoomFit;
                    // Example: 0.8 on screen with a target of 1.0 means zooming in; a new step to
                    // 0.7 reverses and resets the animators, while a step to 1.25 keeps them
                    // running.
                    if (currZoomF < imgZoomF)
                    {
                        if (zoom < imgZoomF)
                            ResetAnimXYZ();
                    }
                    else if (currZoomF > imgZoomF)
                    {
                        if (zoom > imgZoomF)
                            ResetAnimXYZ();
                    }
                    // else nothing thats okay (no animation between in/out and out/in)
                }
                else
                    currZoom = ResetRunningAnimation(zoom);

                Boolean isZoomOut = ZoomInToCenterOnlyMode(zoom, currZoom, ref mode);
                InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                ApplyZoomMode(zoom);
                AnimXYZoom(EnumCurveSpeed.ZoomStepIn, isZoomOut);
            }

            protected void ZoomSlotWheel(EnumZoomMode mode)
            {
                RecomputeZoomSteps(MyZoomFit);
                // zoomSteps picks the next step from the wheel delta.
                double zoom = zoomSteps.GetZoomSign(MyZoomFit, mouseCurrent.Delta);
                ZoomStep(zoom, mode);
            }

            protected void ZoomInSlot(EnumZoomMode mode)
            {
                RecomputeZoomSteps(MyZoomFit);
                double zoom = zoomSteps.GetZoomUp(MyZoomFit);
                ZoomStep(zoom, mode);
            }

            protected void ZoomOutSlot(EnumZoomMode mode)
            {
                RecomputeZoomSteps(MyZoomFit);
                double zoom = zoomSteps.GetZoomDown(MyZoomFit);
                ZoomStep(zoom, mode);
            }

            /// <summary>
            /// Like the overload below, and also resets the animators with the current transform
            /// arrays when the new target differs from the previous one or lies at a zoom limit.
            /// </summary>
            protected double ResetRunningAnimation(double newZoom)
            {
                double currZoom = ResetRunningAnimation();
                if (((float)targetZoom != (float)newZoom) ||
                    ViewCore.IsMinMaxZoom(newZoom))
                {
                    ResetAnimXYZ();
                }
                return currZoom;
            }

            /**
             * Returns Curr animated Zoom
             */ 
            protected double ResetRunningAnimation()
            {
                // Saves the current targets for RestoreRunningAnimation, then reads the zoom and
                // position actually displayed from the transform arrays and writes them into the
                // dims without clamping. Zoom modes initialized afterwards therefore start from
                // the on-screen state. Returns the displayed zoom; the caller must set a new
                // target or call RestoreRunningAnimation afterwards.
                targetZoom = MyZoomFit;
                targetViewX = xDim.ViewPos;
                targetViewY = yDim.ViewPos;

			    double viewX, viewY, zoom;
                RotateScaleTrans2DInverse(out viewX, out viewY, out zoom);
                // curr Scaling = Target Scaling
                xDim.ImageScale = yDim.ImageScale = zoom;
                // curr Translate = Target Translate
                xDim.ViewPosNoClamp = viewX;
                yDim.ViewPosNoClamp = viewY;

			    return zoom;
            }

            /// <summary>
            /// Reinstates the targets saved by ResetRunningAnimation; ViewPos here goes through the
            /// normal setter.
            /// </summary>
            protected void RestoreRunningAnimation()
            {
                xDim.ImageScale = yDim.ImageScale = targetZoom;
                xDim.ViewPos = targetViewX;
                yDim.ViewPos = targetViewY;
            }

            /// <summary>
            /// Resets the two translation animators and the zoom animator with the current
            /// transform arrays.
            /// </summary>
            protected void ResetAnimXYZ()
            {
                animTransX.Reset(transX);
                animTransY.Reset(transY);
                animZoom.Reset(scaleXY);
            }

            /// <summary>
            /// Zoom currently on screen, read back from the transform arrays rather than the
            /// target.
            /// </summary>
            protected double RunningAnimationZoom
            {
                get
                {
                    double xPos, yPos, zoom;
                    RotateScaleTrans2DInverse(out xPos, out yPos, out zoom);
                    return zoom;
                }
            }

            /// <summary>
            /// Decides at drag start whether the drag zooms (zoom at or below fit-in, or a fit with
            /// no scrollbars) or pans.
            /// </summary>
            protected void IsZoomSmoothOrFitInInit()
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                isZoomSmooth = (((float)z.ZoomFitIn >= (float)MyZoomFit)
                    || z.IsFitInWindow || z.IsFitToWindowNoScrollbars);
            }

            /// <summary>
            /// Smooth zoom for one mouse step; skipped while the cursor is on the top or bottom
            /// screen edge, where ScrollZoomBorderDispatch replays the last step instead.
            /// </summary>
            protected void ZoomSmooth()
            {
                HitBorder hitBorder = HitScreenBorder();
                if (!hitBorder.yAtBorder)
                {
                    ZoomSmooth(hitBorder);
                }
            }

            /// <summary>
            /// Vertical mouse movement changes the zoom by steps from zoomSteps; the shift modes
            /// use a tenth of the per-pixel amount. The first step that changes the zoom resets the
            /// animators and fixes the zoom anchor at the mouse; later steps keep that anchor until
            /// ZoomSmoothExit clears zoomSmoothIsRunning.
            /// </summary>
            protected void ZoomSmooth(HitBorder hitBorder)
            {
                int yMouseDiff = hitBorder.yDiff;

                EnumZoomMode mode = keyMouseMap.GetLockedActionMode;
                double pixelToZoom = (double)Properties.Settings.Default.SmoothZoomPerPixel;
                if ((mode == EnumZoomMode.AtCursorShift) || (mode == EnumZoomMode.ToCenterShift))
                {
                    pixelToZoom *= 0.1;
                }
                if (!Properties.Settings.Default.InvertZoomSmooth)
                    yMouseDiff *= -1;
                
                double newZoom = zoomSteps.GetZoomSignedSteps(MyZoomFit, pixelToZoom, yMouseDiff);
                newZoom = zoomSteps.ClampZoom(newZoom);
                // A step that rounds to the same zoom does nothing, so zoom limits do not restart
                // animations.
                bool zoomModifed = (float)MyZoomFit != (float)newZoom;

                if (!zoomModifed)
                    return;

                if (zoomModifed && !zoomSmoothIsRunning)
                {
                    ResetRunningAnimation(newZoom);
                    InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                    zoomSmoothIsRunning = true;
                }

                if (zoomSmoothIsRunning)
                {
                    Boolean isZoomOut = (float)newZoom < (float)MyZoomFit;
                    ApplyZoomMode(newZoom);
                    AnimXYZoom(EnumCurveSpeed.SmoothZoomIn, isZoomOut);
                }
            }

            /// <summary>
            /// Toggles between 100% and instant zoom. With the AtInstantZoom open mode and absolute
            /// instant zoom, the test is whether the instant level is shown; otherwise whether 100%
            /// is shown. Going to instant zoom in ToCenter mode remembers that the next toggle
            /// returns through InstantZoomPanExit instead of zooming to 100% directly.
            /// </summary>
            protected void Toggle100PercentInstantZoom()
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                Boolean zoomIn;

                if ((SelectedOpenImageIndex == EnumOpenImageZoomIndex.AtInstantZoom) &&
                    (ModernView.Properties.Settings.Default.AbsoluteInstantZoom))
                    zoomIn = !z.IsInstantZoom;
                else
                    zoomIn = z.IsFit100;

                if (zoomIn)
                {
                    InstantZoomClick(false, true);
                    InstantZoomClickActive = (InstantZoomMode == EnumZoomMode.ToCenter);
                }
                else
                {
                    bool lastStateInstantClick = (InstantZoomClickActive && InstantZoomMode == EnumZoomMode.ToCenter);
                    if (lastStateInstantClick)
                        InstantZoomPanExit(Actions.InstantZoomClick);
                    else
                    {
                        ZoomOrigSize(InstantZoomMode);
                    }
                    InstantZoomClickActive = false;
                }
            }

            /// <summary>
            /// Toggles between fit-to-window and 100%. In panorama and fit-to open modes the test
            /// is whether fit-to is shown; otherwise whether 100% is shown.
            /// </summary>
            protected void ToggleFitTo100Percent()
            {
                InstantZoomClickActive = false;
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);

                Boolean zoomIn;
                if (IsPanoramaOpenImageIndex || (SelectedOpenImageIndex == EnumOpenImageZoomIndex.FitToWindowDefault))
                    zoomIn = !z.IsFitToWindow;
                else
                    zoomIn = z.IsFit100;

                if (zoomIn)
                {
                    FitToWindow(Zoom100FitToMode, false);
                }
                else
                    ZoomOrigSize(Zoom100FitToMode);
            }

            /// <summary>
            /// Toggles between fit-to-window and instant zoom; a return after a ToCenter instant
            /// click goes back to the stored return point instead of re-fitting.
            /// </summary>
            protected void ToggleFitToInstantZoom()
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);

                Boolean zoomIn;
                if (IsPanoramaOpenImageIndex || (SelectedOpenImageIndex == EnumOpenImageZoomIndex.FitToWindowDefault))
                    zoomIn = !z.IsFitToWindow;
                else
                    zoomIn = z.IsInstantZoom;

                if (zoomIn)
                {
                    bool lastStateInstantClick = (InstantZoomClickActive && InstantZoomMode == EnumZoomMode.ToCenter);
                    if (lastStateInstantClick)
                        InstantZoomPanExit(Actions.InstantZoomClick);
                    else
                        FitToWindow(InstantZoomMode, false);
                    InstantZoomClickActive = false;
                }
                else
                {
                    InstantZoomClick(false, true);
                    InstantZoomClickActive = (InstantZoomMode == EnumZoomMode.ToCenter);
                }
            }

            /// <summary>
            /// Toggles between fit-in-window and instant zoom, with the same instant-level test as
            /// Toggle100PercentInstantZoom.
            /// </summary>
            protected void ToggleFitInInstantZoom()
            {
                InstantZoomClickActive = false;
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                Boolean zoomIn;

                if ((SelectedOpenImageIndex == EnumOpenImageZoomIndex.AtInstantZoom)
                    && (Properties.Settings.Default.AbsoluteInstantZoom))
                    zoomIn = !z.IsInstantZoom;
                else
                    zoomIn = z.IsFitInWindow;

                if (zoomIn)
                {
                    InstantZoomClick(false, true);
                }
                else
                    FitInWindow(false);
            }

            /// <summary>
            /// Toggles between fit-in-window and 100%.
            /// </summary>
            protected void ToggleFitIn100Percent()
            {
                InstantZoomClickActive = false;
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                Boolean zoomIn;

                if (SelectedOpenImageIndex == EnumOpenImageZoomIndex.At100Percent)
                    zoomIn = !z.IsFit100;
                else
                    zoomIn = z.IsFitInWindow;

                if (zoomIn)
                {
                    ZoomOrigSize(Zoom100FitToMode);
                }
                else
                    FitInWindow(false);
            }

            /// <summary>
            /// Toggles between fit-in and fit-to window.
            /// </summary>
            protected void ToggleFitInFitToWindow()
            {
                InstantZoomClickActive = false;
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                Boolean zoomIn;

                // Sichert das ViewPos im Panormamamodus beim Öffnen von FitIn eine sinnvolle Position erhält
                if (IsPanoramaOpenImageIndex || (SelectedOpenImageIndex == EnumOpenImageZoomIndex.FitToWindowDefault))
                    zoomIn = !z.IsFitToWindow;
                else
                    zoomIn = z.IsFitInWindow;

                if (zoomIn)
                    FitToWindow(Zoom100FitToMode, false);
                else
                    FitInWindow(false);
            }

            /// <summary>
            /// Set after an instant-zoom toggle in ToCenter mode; cleared by most other actions in
            /// DoActions and by mouse movement beyond 2 pixels.
            /// </summary>
            protected bool InstantZoomClickActive
            {
                get
                {
                    return instantZoomClickActive;
                }
                set
                {
                    instantZoomClickActive = value;
                }
            }

            /// <summary>
            /// The four ToggleLoadZoom methods pick the toggle partner from the open-image zoom
            /// mode. FitInWindowLargeOnly does nothing here because SetSelectedOpenImageIndex
            /// replaces it with At100Percent or FitInWindow.
            /// </summary>
            protected void ToggleLoadZoom100Percent()
            {
                switch (SelectedOpenImageIndex)
                {
                    case EnumOpenImageZoomIndex.FitInWindow:                                // "FitInWindow", "FitToWindow"
                        ToggleFitIn100Percent();
                        break;

                    case EnumOpenImageZoomIndex.FitToWindowDefault:                         // "FitInWindow", "FitToWindow"
                    case EnumOpenImageZoomIndex.FitToWindowPanorama:                        // "FitInWindow", "FitToWindow"
                        ToggleFitTo100Percent();
                        break;

                    case EnumOpenImageZoomIndex.At100Percent:                               // "FitInWindow", "100Percent"
                        ToggleFitIn100Percent();
                        break;

                    case EnumOpenImageZoomIndex.AtInstantZoom:                              // "FitInWindow", "CustomZoom"
                        Toggle100PercentInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.FitInWindowLargeOnly:
                        break;
                }  // switch
            }

            protected void ToggleLoadZoomInstantZoom()
            {
                switch (SelectedOpenImageIndex)
                {
                    case EnumOpenImageZoomIndex.FitInWindow:                                // "FitInWindow", "FitToWindow"
                        ToggleFitInInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.FitToWindowDefault:                         // "FitInWindow", "FitToWindow"
                    case EnumOpenImageZoomIndex.FitToWindowPanorama:                        // "FitInWindow", "FitToWindow"
                        ToggleFitToInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.At100Percent:                               // "FitInWindow", "100Percent"
                        Toggle100PercentInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.AtInstantZoom:                              // "FitInWindow", "CustomZoom"
                        ToggleFitInInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.FitInWindowLargeOnly:
                        break;

                }  // switch
            }

            protected void ToggleLoadZoomFitIn()
            {
                switch (SelectedOpenImageIndex)
                {
                    case EnumOpenImageZoomIndex.FitInWindow:                                // "FitInWindow", "FitToWindow"
                        FitInWindow(false);
                        break;

                    case EnumOpenImageZoomIndex.FitToWindowDefault:                         // "FitInWindow", "FitToWindow"
                    case EnumOpenImageZoomIndex.FitToWindowPanorama:                        // "FitInWindow", "FitToWindow"
                        ToggleFitInFitToWindow();
                        break;

                    case EnumOpenImageZoomIndex.At100Percent:                               // "FitInWindow", "100Percent"
                        ToggleFitIn100Percent();
                        break;

                    case EnumOpenImageZoomIndex.AtInstantZoom:                              // "FitInWindow", "CustomZoom"
                        ToggleFitInInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.FitInWindowLargeOnly:
                        break;
                }  // switch
            }

            protected void ToggleLoadZoomFitTo()
            {
                switch (SelectedOpenImageIndex)
                {
                    case EnumOpenImageZoomIndex.FitInWindow:                                // "FitInWindow", "FitToWindow"
                        ToggleFitInFitToWindow();
                        break;

                    case EnumOpenImageZoomIndex.FitToWindowDefault:                         // "FitInWindow", "FitToWindow"
                    case EnumOpenImageZoomIndex.FitToWindowPanorama:                        // "FitInWindow", "FitToWindow"
                        FitToWindow(Zoom100FitToMode, false);
                        break;

                    case EnumOpenImageZoomIndex.At100Percent:                               // "FitInWindow", "100Percent"
                        ToggleFitTo100Percent();
                        break;

                    case EnumOpenImageZoomIndex.AtInstantZoom:                              // "FitInWindow", "CustomZoom"
                        ToggleFitToInstantZoom();
                        break;

                    case EnumOpenImageZoomIndex.FitInWindowLargeOnly:
                        break;
                }  // switch
            }

            // macht sich nicht gut im core wegen der Animationen
            protected void FitInWindow(Boolean fitNoAnim)
            {
                // With fitNoAnim the fit is applied even when already fitted, which re-centres;
                // without it an already fitted view is left alone.
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                if (fitNoAnim)
                {
                    FitInWindow(z, fitNoAnim);
                }
                else
                {
                    if (!z.IsFitInWindow)
                        FitInWindow(z, fitNoAnim);
                }
            }

            /// <summary>
            /// Zooms to fit-in and centres the view; with fitNoAnim no animation is started.
            /// </summary>
            protected void FitInWindow(ZoomFitEventArgs z, Boolean fitNoAnim)
            {
                double currZoom = ResetRunningAnimation(z.ZoomFitIn);
                EnumZoomMode mode = EnumZoomMode.KeepCurrent;
                Boolean isZoomOut = ZoomInToCenterOnlyMode(z.ZoomFitIn, currZoom, ref mode);
                MyZoomFit = z.ZoomFitIn;
                viewCore.CenterView();
                if (!fitNoAnim)
                    AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
            }

            /// <summary>
            /// Zooms to fit-to-window. When fit-to and fit-in are almost equal it falls back to
            /// fit-in. Otherwise the zoom mode is applied on the overflowing axis and the other
            /// axis is centred; an already fitted view is changed only for ToCenter.
            /// </summary>
            protected void FitToWindow(EnumZoomMode mode, Boolean fitNoAnim)
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                if (z.DoesFitToAlmostEqualFitIn) // x-Is - Selected + YisSelected
                {
                    FitInWindow(z, fitNoAnim);
                    return;
                }
                if (!z.IsFitToWindow || mode == EnumZoomMode.ToCenter)
                {
                    double currZoom = ResetRunningAnimation(z.ZoomFitTo);
                    Boolean isZoomOut = ZoomInToCenterOnlyMode(z.ZoomFitTo, currZoom, ref mode);
                    InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                    MyZoomFit = z.ZoomFitTo;
                    if (z.IsYimageSelected)
                    {
                        xDim.ApplyZoomMode();
                        yDim.CenterView();
                    }
                    else
                    {
                        yDim.ApplyZoomMode();
                        xDim.CenterView();
                    }
                    if (!fitNoAnim)
                        AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
                }
            }

            /// <summary>
            /// Zooms to 100%. Being at 100% already returns early unless the mode is ToCenter; then
            /// a 100% view reported as fitting in or below the window is also left unchanged.
            /// </summary>
            protected void ZoomOrigSize(EnumZoomMode mode)
            {
                if (((float)MyZoomFit != (float)1.0) ||
                    (mode == EnumZoomMode.ToCenter))
                {
                    ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                    if (z.IsFit100)
                    {
                        if (z.IsLessFitInWindow || z.IsFitInWindow)
                            return;
                    }
                    double newZoom = 1.0;
                    double currZoom = ResetRunningAnimation(newZoom);
                    Boolean isZoomOut = ZoomInToCenterOnlyMode(newZoom, currZoom, ref mode);
                    InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                    ApplyZoomMode(newZoom);
                    AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
                }
            }

            /// <summary>
            /// Cycles up or down through the fit stops, wrapping at the ends.
            /// </summary>
            protected void ZoomWrapFit(Boolean cycleUp, EnumZoomMode mode)
            {
                RecomputeZoomStepsFit(MyZoomFit);
                double newZoom = cycleUp ?
                    zoomSteps.ZoomFitWrapUp(MyZoomFit) :
                    zoomSteps.ZoomFitWrapDown(MyZoomFit);
                double currZoom = ResetRunningAnimation(newZoom);
                Boolean isZoomOut = ZoomInToCenterOnlyMode(newZoom, currZoom, ref mode);
                InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                ApplyZoomMode(newZoom);
                AnimXYZoom(EnumCurveSpeed.ZoomInOut, isZoomOut);
            }

            /// <summary>
            /// Records the zoom anchor and mode on both axes; must come before ApplyZoomMode, which
            /// uses them.
            /// </summary>
            private void InitZoomMode(Double xMousePos, Double yMousePos, EnumZoomMode mode)
            {
                xDim.InitZoomMode(xMousePos, mode);
                yDim.InitZoomMode(yMousePos, mode);
            }

            /// <summary>
            /// Sets the target zoom, then lets each dim reposition by the mode recorded in
            /// InitZoomMode.
            /// </summary>
            private void ApplyZoomMode(double zoom)
            {
                MyZoomFit = zoom;
                xDim.ApplyZoomMode();
                yDim.ApplyZoomMode();
            }

            /// <summary>
            /// Returns whether zoom is below the current target, compared in float. ToCenter modes
            /// apply only when zooming in; a zoom-out switches mode to KeepCurrent. Must be called
            /// before MyZoomFit changes.
            /// </summary>
            protected Boolean ZoomInToCenterOnlyMode(double zoom, double currZoom, ref EnumZoomMode mode)
            {
                Boolean isZoomOut = (float)zoom < (float)MyZoomFit;
                if ((mode == EnumZoomMode.ToCenter) 
                    || (mode == EnumZoomMode.ToCenterShift))
                {
                    if (isZoomOut)
                    {
                        mode = EnumZoomMode.KeepCurrent;
                    }
                }
                return isZoomOut;
            }
            #endregion

            #region select rect 

            /// <summary>
            /// At drag start chooses between selection-zoom and pan surf: always selection when the
            /// toggle setting is off, otherwise selection when the image fits (at or below fit-in,
            /// or a fit with no scrollbars) and pan surf when it overflows.
            /// </summary>
            protected void IsSelectRectOrPanSurfInit()
            {
                if (!Properties.Settings.Default.ToogleSelectRectPanSurf)
                {
                    isSelectRectNotPanSurf = true;
                    return;
                }

                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                isSelectRectNotPanSurf = (((float)z.ZoomFitIn >= (float)MyZoomFit)
                        || z.IsFitInWindow || z.IsFitToWindowNoScrollbars);
                if (!isSelectRectNotPanSurf) // intern ist PanSurfingMode gesetzt
                {
                    PanSurfInit();
                }
            }

            /// <summary>
            /// Pan surf driven only by the mouse: no virtual offset, and the moved flags already
            /// set.
            /// </summary>
            protected void PanSurfInit()
            {
                xPanMouseDiff = Int32.MaxValue;
                yPanMouseDiff = Int32.MaxValue;
                xPanMouseMoved = true;
                yPanMouseMoved = true;
            }

            /// <summary>
            /// Keyboard-started pan surf: same as PanSurfInit, plus resetting the mouse anchors and
            /// panning bases to the current state, since no mouse press set them.
            /// </summary>
            protected void PanSurfKeyboardInit()
            {
                ResetMyMousePos();

                xPanMouseDiff = Int32.MaxValue;
                yPanMouseDiff = Int32.MaxValue;
                xPanMouseMoved = true;
                yPanMouseMoved = true;

                xViewPosPanning = xDim.ViewPos;
                yViewPosPanning = yDim.ViewPos;
            }

            /// <summary>
            /// selectRectXYZoomRunning tracks whether an animation is still running from before the
            /// selection; selectZoom is the zoom reported while no image area is selected;
            /// isSelectRectRun marks that ZoomSelectRectInit has run for the current
            /// SelectRectOrPanSurf drag.
            /// </summary>
            private Boolean selectRectXYZoomRunning = false;
            private double selectZoom;
            private Boolean isSelectRectRun = false;

            /// <summary>
            /// Begins a selection drag: remembers whether an animation is running and the zoom on
            /// screen.
            /// </summary>
            protected void ZoomSelectRectInit()
            {
                yDim.scaleTransGL_test = true;
                selectRectXYZoomRunning = AnimXYZoomIsRunning();
                double xPos, yPos, zoom;
                RotateScaleTrans2DInverse(out xPos, out yPos, out zoom);
                selectZoom = zoom;
            }

            /// <summary>
            /// Selection step from mouse movement; skipped when the cursor touches the window
            /// border, where the border timer scrolls and updates the rectangle.
            /// </summary>
            protected void ZoomSelectRectRun()
            {
                HitBorder hitBorder = HitWindowBorder();
                if (!hitBorder.atBorder)
                {
                    ZoomSelectRectRun(hitBorder);
                }
            }

            /// <summary>
            /// Updates the selection rectangle for rendering and scrolls the view when the cursor
            /// is at the window border. While an animation from before the selection runs, the
            /// on-screen state is used temporarily so the rectangle matches what is displayed, and
            /// no border scroll happens.
            /// </summary>
            protected void ZoomSelectRectRun(HitBorder hitBorder)
            {
                if (selectRectXYZoomRunning)
                {
                    // Das laesst die imgRatio weg aber true zoom bleibt immer true - SelectZoomFactorPercent
                    selectZoom = ResetRunningAnimation();
                }
                ZoomRectangle();
                if (!animFrameSelection.IsRunning("FadeIn"))
                {
                    AnimFrameSelectColorFadeIn();
                }

                // Positions become normalized coordinates of the unrotated image: with u and v the
                // positions divided by the xDim and yDim sizes, 90° gives (v, 1 − u), 180° gives
                // (1 − u, 1 − v) and 270° gives (1 − v, u).
                RotateSelectPos(ref selectScale.x1, ref selectScale.y1);
                RotateSelectPos(ref selectScale.x2, ref selectScale.y2);
                double xRenderMultiply = 1.0 / xDim.ImageSize;
                double yRenderMultiply = 1.0 / yDim.ImageSize;
                selectRect.tRect.x1 = selectScale.x1 * xRenderMultiply;
                selectRect.tRect.x2 = selectScale.x2 * xRenderMultiply;
                selectRect.tRect.y1 = selectScale.y1 * yRenderMultiply;
                selectRect.tRect.y2 = selectScale.y2 * yRenderMultiply;

                double xViewPortDim = xDim.ViewPort;
                double yViewPortDim = yDim.ViewPort;
                double xViewPortCenter = xViewPortDim / 2.0;
                double yViewPortCenter = yViewPortDim / 2.0;
                // Normalized 0..1 is mapped to viewport coordinates centred at 0, e.g. 0.25 of an
                // 800-pixel viewport gives 0.25 × 800 − 400 = −200.
                selectRect.vRect.x1 = selectRect.tRect.x1 * xViewPortDim - xViewPortCenter;
                selectRect.vRect.x2 = selectRect.tRect.x2 * xViewPortDim - xViewPortCenter;
                selectRect.vRect.y1 = selectRect.tRect.y1 * yViewPortDim - yViewPortCenter;
                selectRect.vRect.y2 = selectRect.tRect.y2 * yViewPortDim - yViewPortCenter;

                // The targets are restored and the method returns, so the rectangle follows the
                // animation without adding a border scroll; the flag turns false once all
                // animators have stopped.
                if (selectRectXYZoomRunning)
                {
                    RestoreRunningAnimation();
                    // Stoppt animation falls beendet
                    selectRectXYZoomRunning = AnimXYZoomIsRunning();
                    return;
                }
                
                // At the border the view scrolls by the last mouse step, and mouseStart moves by
                // the rounded amount actually scrolled, so the start corner stays on the same
                // image point; e.g. a scroll of 12 moves mouseStart.X by −12.
                if (hitBorder.xAtBorder)
                {
                    double oldViewPos = xDim.ViewPos;
                    xDim.ViewPos += hitBorder.xDiff;
                    int rawDiff = Convert.ToInt32(Math.Round(xDim.ViewPos - oldViewPos));
                    if (rawDiff != 0)
                    {
                        mouseStart.X -= rawDiff;
                        animX.Doit(EnumCurveSpeed.SelectRect);
                    }
                }
                if (hitBorder.yAtBorder)
                {
                    double oldViewPos = yDim.ViewPos;
                    yDim.ViewPos += hitBorder.yDiff;
                    int rawDiff = Convert.ToInt32(Math.Round(yDim.ViewPos - oldViewPos));
                    if (rawDiff != 0)
                    {
                        mouseStart.Y -= rawDiff;
                        animY.Doit(EnumCurveSpeed.SelectRect);
                    }
                }
            }

            /// <summary>
            /// Ends a selection: recompute the rectangle against the on-screen state, then, if it
            /// covers the image, zoom to its scale centred on the rectangle's middle. Running
            /// animations, apart from pans at the window border, are reset to the new target;
            /// otherwise the animators are reset with the current arrays. The selection overlays
            /// then fade out.
            /// </summary>
            protected void ZoomSelectRectExit()
            {
                ResetRunningAnimation();
                ZoomRectangle();
                RestoreRunningAnimation();
                if (selectScale.isImageSelected)
                {
                    double targetScale = selectScale.scale;
                    HitBorder hitBorder = HitWindowBorder();
                    Boolean zoomRunning = animZoom.IsRunning();
                    Boolean moveXRunning = animX.IsRunning() && !hitBorder.xAtBorder;
                    Boolean moveYRunning = animY.IsRunning() && !hitBorder.yAtBorder;
                    if (zoomRunning || moveXRunning || moveYRunning)
                    {
                        ResetRunningAnimation(targetScale);
                    }
                    else
                    {
                        animTransX.Reset(transX);
                        animTransY.Reset(transY);
                        animZoom.Reset(scaleXY);
                    }
                    // The middle of the drag in window coordinates is the zoom anchor, e.g. a
                    // start at 100 and an end at 300 give 200.
                    double xMiddle = (mouseStart.X + mouseCurrent.X) / 2.0;
                    double yMiddle = (mouseStart.Y + mouseCurrent.Y) / 2.0;
                    InitZoomMode(xMiddle, yMiddle, EnumZoomMode.ToCenter);
                    ApplyZoomMode(targetScale);
                    AnimXYKeepZoom(EnumCurveSpeed.ZoomInOut);
                }
                selectRectXYZoomRunning = false;

                selectScale.isImageSelected = false;

                if (selectRect.animRender)
                {
                    if (!animSelection.IsRunning("FadeOut"))
                        AnimSelectColorFadeOut();
                }
                if (selectRect.animFrameRender)
                {
                    if (!animFrameSelection.IsRunning("FadeOut"))
                        AnimFrameSelectColorFadeOut();
                }

                Invalidate();
            }

            /// <summary>
            /// Converts the drag corners to image coordinates and, when the rectangle overlaps the
            /// image, computes the zoom that fits the rounded and clamped selection into the
            /// window; a zero-width side is counted as 1, and a single point keeps selectZoom. The
            /// chosen scale is reported through ZoomChanged without changing MyZoomFit, and the
            /// selection shading fades in or out.
            /// </summary>
            private void ZoomRectangle()
            {
                selectScale.xMouse1 = mouseStart.X;
                selectScale.xMouse2 = mouseCurrent.X;
                selectScale.yMouse1 = mouseStart.Y;
                selectScale.yMouse2 = mouseCurrent.Y;

                selectScale.x1 = xDim.GetImagePosAtMouse(selectScale.xMouse1);
                selectScale.x2 = xDim.GetImagePosAtMouse(selectScale.xMouse2);
                selectScale.y1 = yDim.GetImagePosAtMouse(selectScale.yMouse1);
                selectScale.y2 = yDim.GetImagePosAtMouse(selectScale.yMouse2);

                selectScale.isImageSelected = false;

                if (xDim.OverlapsImage(selectScale.x1, selectScale.x2) && yDim.OverlapsImage(selectScale.y1, selectScale.y2))
                {
                    selectScale.isImageSelected = true;

                    double x1 = selectScale.x1;
                    double x2 = selectScale.x2;
                    double y1 = selectScale.y1;
                    double y2 = selectScale.y2;

                    xDim.RoundToImagePixel(ref x1, ref x2);
                    yDim.RoundToImagePixel(ref y1, ref y2);
                    xDim.ClampImagePos(ref x1);
                    xDim.ClampImagePos(ref x2);
                    yDim.ClampImagePos(ref y1);
                    yDim.ClampImagePos(ref y2);

                    double xDiff = Math.Abs(x1 - x2);
                    double yDiff = Math.Abs(y1 - y2);

                    Boolean xDiffNull = xDiff <= 0;
                    Boolean yDiffNull = yDiff <= 0;
                    if (xDiffNull)
                        xDiff = 1.0;
                    if (yDiffNull)
                        yDiff = 1.0;

                    if (xDiffNull && yDiffNull)
                    {
                        selectScale.scale = selectZoom;
                    }
                    else
                    {
                        selectScale.scale = viewCore.ScaleImageFitWindow(xDiff, yDiff);
                        selectScale.scale = ViewCore.ClampZoom(selectScale.scale);
                    }

                    if (!animSelection.IsRunning("FadeIn"))
                    {
                        AnimSelectColorFadeIn();
                    }
                }
                else
                {
                    selectScale.scale = selectZoom;
                    if (selectRect.animRender)
                    {
                        if (!animSelection.IsRunning("FadeOut"))
                            AnimSelectColorFadeOut();
                    }
                }

                UpdateZoom(selectScale.scale);
            }

            /// <summary>
            /// Counts Finished handlers attached by AnimSelectColorFadeOut that have not been
            /// removed again.
            /// </summary>
            int animRenderEventCount = 0;

            /// <summary>
            /// When a fade-out of the selection shading finishes, detaches itself and stops
            /// rendering the shading; finishes of other operations are ignored.
            /// </summary>
            void SelectAnimFinished(object sender, AnimateEventArgs e)
            {
                if (e.Operation == "FadeOut" && selectRect.animRender)
                {
                    animSelection.Finished -= new AnimateEventHandler(SelectAnimFinished);
                    if (animRenderEventCount > 0)
                        animRenderEventCount--;
                    selectRect.animRender = false;
                }
            }

            /// <summary>
            /// Fades the image shading towards the selection values; the animation starts only when
            /// the current values differ. A handler still attached from an earlier fade-out is
            /// detached first.
            /// </summary>
            protected void AnimSelectColorFadeIn()
            {
                selectRect.animChange[IMAGE_MOD] = 0.85;
                selectRect.animChange[IMAGE_ADD] = 0.21;
                selectRect.animChange[SELECT_MOD] = 0.87;
                double[] dest = animSelection.GetCurrent();
                if (dest[IMAGE_MOD] != 0.85 || dest[IMAGE_ADD] != 0.21 || dest[SELECT_MOD] != 0.87)
                    animSelection.Doit(EnumCurveSpeed.ColorFade, "FadeIn");
                if (selectRect.animRender)
                {
                    animSelection.Finished -= new AnimateEventHandler(SelectAnimFinished);
                    if (animRenderEventCount > 0)
                        animRenderEventCount--;
                }
                selectRect.animRender = true;
            }

            /// <summary>
            /// Fades the shading back to neutral (1, 0, 1) and attaches SelectAnimFinished, which
            /// stops rendering the shading once the fade completes.
            /// </summary>
            protected void AnimSelectColorFadeOut()
            {
                selectRect.animChange[IMAGE_MOD] = 1.0;
                selectRect.animChange[IMAGE_ADD] = 0.0;
                selectRect.animChange[SELECT_MOD] = 1.0;
                double[] dest = animSelection.GetCurrent();
                if (dest[IMAGE_MOD] != 1.0 || dest[IMAGE_ADD] != 0.0 || dest[SELECT_MOD] != 1.0)
                    animSelection.Doit(EnumCurveSpeed.ColorFade, "FadeOut");
                animSelection.Finished += new AnimateEventHandler(SelectAnimFinished);
                animRenderEventCount++;
            }

            int animFrameRenderEventCount = 0;

            void SelectAnimFrameFinished(object sender, AnimateEventArgs e)
            {
                if (e.Operation == "FadeOut" && selectRect.animFrameRender)
                {
                    animFrameSelection.Finished -= new AnimateEventHandler(SelectAnimFrameFinished);
                    if (animFrameRenderEventCount > 0)
                        animFrameRenderEventCount--;
                    selectRect.animFrameRender = false;
                }
            }

            /// <summary>
            /// Fades the frame colour from the clear colour to the selection background colour and
            /// turns the frame line on, detaching a pending fade-out handler.
            /// </summary>
            protected void AnimFrameSelectColorFadeIn()
            {
                selectRect.animFrameChange[FRAME_RED] = selectBackR;
                selectRect.animFrameChange[FRAME_GREEN] = selectBackG;
                selectRect.animFrameChange[FRAME_BLUE] = selectBackB;
                double[] dest = animFrameSelection.GetCurrent();
                if (dest[FRAME_RED] != selectBackR || dest[FRAME_GREEN] != selectBackG || dest[FRAME_BLUE] != selectBackB)
                    animFrameSelection.Doit(EnumCurveSpeed.MinimalFrames, "FadeIn");
                if (selectRect.animFrameRender)
                {
                    animFrameSelection.Finished -= new AnimateEventHandler(SelectAnimFrameFinished);
                    if (animFrameRenderEventCount > 0)
                        animFrameRenderEventCount--;
                }
                selectRect.lineFrameRender = true;
                selectRect.animFrameRender = true;
            }

            /// <summary>
            /// Fades the frame back to the clear colour and turns the frame line off;
            /// SelectAnimFrameFinished stops frame rendering when done.
            /// </summary>
            protected void AnimFrameSelectColorFadeOut()
            {
                selectRect.animFrameChange[FRAME_RED] = clearR;
                selectRect.animFrameChange[FRAME_GREEN] = clearG;
                selectRect.animFrameChange[FRAME_BLUE] = clearB;
                double[] dest = animFrameSelection.GetCurrent();
                if (dest[FRAME_RED] != clearR || dest[FRAME_GREEN] != clearG || dest[FRAME_BLUE] != clearB)
                    animFrameSelection.Doit(EnumCurveSpeed.MinimalFrames, "FadeOut");
                animFrameSelection.Finished += new AnimateEventHandler(SelectAnimFrameFinished);
                animFrameRenderEventCount++;
                selectRect.lineFrameRender = false;
            }
            #endregion
            #endregion unnamed members

            #region constructor / destructor
            /// <summary>
            /// Only builds the child controls; nothing else works until Init is called.
            /// </summary>
            public OpenGLView()
                : base()
            {
                InitializeComponent();
            }

            System.ComponentModel.IContainer components = null;

            /// <summary>
            /// Disposes designer components when disposing, then the base control.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null) components.Dispose();
                }
                base.Dispose(disposing);
            }

            private void InitializeComponent()
            {
                this.hScrollBar1 = new MyHScrollBar();
                this.vScrollBar1 = new MyVScrollBar();
                this.SuspendLayout();
                // 
                // hScrollBar1
                // 
                this.hScrollBar1.Dock = DockStyle.Bottom;
                this.hScrollBar1.Location = new Point(0, 258);
                this.hScrollBar1.Name = "hScrollBar1";
                this.hScrollBar1.Size = new Size(405, 21);
                this.hScrollBar1.TabIndex = 0;
                // 
                // vScrollBar1
                // 
                this.vScrollBar1.Dock = DockStyle.Right;
                this.vScrollBar1.Location = new Point(384, 0);
                this.vScrollBar1.Name = "vScrollBar1";
                this.vScrollBar1.Size = new Size(21, 258);
                this.vScrollBar1.TabIndex = 1;
                // 
                // OpenGLView
                // 
                this.AutoScaleDimensions = new SizeF(8F, 16F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.Controls.Add(this.vScrollBar1);
                this.Controls.Add(this.hScrollBar1);
                this.Name = "OpenGLView";
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Handed to ViewCore in Init; also read by RestartHideCursor and BorderPopupDispatch.
            /// </summary>
            public MyHScrollBar hScrollBar1;
            public MyVScrollBar vScrollBar1;
            #endregion

            #region own code

            /// <summary>
            /// Key-repeat guard: set when a next or previous key starts a load during a slide show
            /// or panorama surf, cleared on any key up, so holding the key loads one file.
            /// </summary>
            private bool isPanoramaSurfKeyDown;

            /// <summary>
            /// Mouse positions: current, previous event and drag start; PanScrollSurfing measures
            /// from mouseStart, the hit-border steps from mouseLast.
            /// </summary>
            private MyMousePos mouseCurrent;
            private MyMousePos mouseStart;
            private MyMousePos mouseLast;

            /// <summary>
            /// Accumulated panning targets that may run past the clamped view position; see
            /// PanScrollbarsAtCursor.
            /// </summary>
            private double xViewPosPanning;
            private double yViewPosPanning;
            private bool dontSetPanMouseDiff;
            /// <summary>
            /// Virtual mouse offsets for automatic panorama panning; Int32.MaxValue means none.
            /// </summary>
            private int xPanMouseDiff;
            private int yPanMouseDiff;
            private bool xPanMouseMoved;
            private bool yPanMouseMoved;

            /// <summary>
            /// The action currently being dispatched by DoActions; the previous non-None one moves
            /// to lastActions.
            /// </summary>
            private Actions actions;

            /// <summary>
            /// Targets saved by ResetRunningAnimation for RestoreRunningAnimation and for comparing
            /// new zoom targets.
            /// </summary>
            private double targetZoom;
            private double targetViewX;
            private double targetViewY;
            private bool isZoomSmooth;
            private bool zoomSmoothIsRunning;
            private bool instantZoomClickActive;
            private bool isSelectRectNotPanSurf;

            private Animate animZoom;
            private Animate animTransX;
            private Animate animTransY;
            private Animate animRotateZ;
            private Animate animSelection;
            private Animate animFrameSelection;
            /// <summary>
            /// animX and animY alias animTransX and animTransY, swapped when the image is shown at
            /// 90 or 270 degrees.
            /// </summary>
            private Animate animX;
            private Animate animY;

            private SelectScale selectScale;

            /// <summary>
            /// Open position resolved by SetSelectedOpenImageIndex and used by ResetLoadImage.
            /// </summary>
            private EnumOpenImagePosIndex selectedOpenImagePosIndex;
            private TexImg currentTexImg;

            /// <summary>
            /// Shows the cursor and releases held actions, except while a slide show runs.
            /// </summary>
            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                ShowCursor();
                if (!runSlideShow)
                    ResetByEvent();
            }

            /// <summary>
            /// Releases the held action and clears the per-drag flags and counters; returns at once
            /// before Init.
            /// </summary>
            public void ResetByEvent()
            {
                if (keyMouseMap == null)
                    return;

                // selectrect
                DoActions(keyMouseMap.ReleaseLockedAction());
                actions = Actions.None;
                SetCursor(Cursors.Default);
                ShowCursor();
                if (borderTimer.Enabled)
                    borderTimer.Stop();
                InstantZoomClickActive = false;
                isZoomSmooth = false;
                isSelectRectNotPanSurf = false;
                zoomSmoothIsRunning = false;
                lastActions = Actions.None;
                mouseWheelScrollAttempts = 0;
            }

            /// <summary>
            /// Re-anchors the mouse at the cursor, so the next movement is measured from here.
            /// </summary>
            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                SetCursor(Cursors.Default);
                CursorAction();
                ResetMyMousePos();
            }

            /// <summary>
            /// Leaving the control ends panorama surfing.
            /// </summary>
            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                if (PanoramaSurfingActive)
                {
                    ResetByEvent();
                }
            }

            /// <summary>
            /// Takes keyboard focus on hover. For keyboard-held zoom and pan locks the anchors are
            /// reset, since the cursor may enter at any point.
            /// </summary>
            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);

                this.Select();

                if (keyMouseMap.GetLockedAction == Actions.ZoomSmoothKeyboard
                    || keyMouseMap.GetLockedAction == Actions.InstantZoomThenPanKeyboard
                    || keyMouseMap.GetLockedAction == Actions.PanSurfRun)
                    ResetMyMousePos();
            }

            /// <summary>
            /// True when the keyboard holds one of the listed mouse-driven actions; CursorAction
            /// keeps the cursor visible for these.
            /// </summary>
            public Boolean IsKeyboardMouseAction
            {
                get
                {
                    Actions act = keyMouseMap.GetLockedAction;
                    EnumLocked who = keyMouseMap.WhoLocked;
                    if (act != Actions.None
                        && who == EnumLocked.KeyHasLocked)
                    {
                        if (act == Actions.InstantZoomThenPanKeyboard
                            || act == Actions.ZoomSmoothKeyboard
                            || act == Actions.PanoramaSurfInit
                            || act == Actions.PanoramaSurfRun
                            || act == Actions.PanSurfKeyboardInit
                            || act == Actions.PanSurfRun
                            || act == Actions.ZoomSmoothRun
                            || act == Actions.InstantZoomThenPanRun
                            )
                            return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Actions allowed through while a slide show or panorama surf holds the lock, and from
            /// the thumbnail panel; every other action only ends the locked mode.
            /// </summary>
            private Boolean IsActionGood(Actions action)
            {
                return ((action == Actions.Escape)
                || (action == Actions.NextFile)                     // ExitSlideShow 
                || (action == Actions.PreviousFile)                 // ExitSlideShow 
                || (action == Actions.NextImage)                    // ExitSlideShow
                || (action == Actions.PreviousImage)                // ExitSlideShow
                || (action == Actions.DeleteCurrentFile)            // ExitSlideShow
                || (action == Actions.SelectFirstFile)              // ExitSlideShow
                || (action == Actions.SelectLastFile)               // ExitSlideShow
                || (action == Actions.FolderSelectWheel)            // ExitSlideShow
                || (action == Actions.SelectFilePrevFolder)
                || (action == Actions.SelectFileNextFolder)
                || (action == Actions.ToggleFullScreen)
                || (action == Actions.SlideShowToggle)              // ExitSlideShow
                || (action == Actions.ToggleThumbPanel)
                || (action == Actions.ToggleLockZoom)               // renderImageProp
                || (action == Actions.TogglePlayImages)             // renderImageProp
                || (action == Actions.TogglePlaySpeed)              // renderImageProp
                || (action == Actions.ShowConfig)                   // ExitSlideShow
                || (action == Actions.ShowFileDialog)               // ExitSlideShow
                || (action == Actions.ShowFileProperties)           // ExitSlideShow
                || (action == Actions.ShowHelp)                     // ExitSlideShow
                );
            }

            /// <summary>
            /// Key press from the thumbnail panel: handled here only when it maps to an allowed
            /// action.
            /// </summary>
            public void ThumbKeyDown(PreviewKeyDownEventArgs e)
            {
                if (!ready) return;
                Actions act = keyMouseMap.KeyDownPeek(new KeyEventArgs(e.KeyData));
                if (IsActionGood(act))
                {
                    MyOnKeyDown(new KeyEventArgs(e.KeyData));
                }
            }

            public void ThumbKeyUp(KeyEventArgs e)
            {
                if (!ready)
                    return;
                MyOnKeyUp(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                
                // F10 frisst
                if ((e.Modifiers == Keys.None) && (e.KeyCode == Keys.F10))
                    e.Handled = true;
            }

            /// <summary>
            /// Every key press is routed from the preview stage; OnKeyDown only marks F10.
            /// </summary>
            protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
            {
                base.OnPreviewKeyDown(e);
                MyOnKeyDown(new KeyEventArgs(e.KeyData));
            }

            /// <summary>
            /// Routes a key press by mode. Escape goes to DoEscape. In panorama surf, next and
            /// previous load a file keeping surf mode, and anything else exits surf, then runs if
            /// allowed. In a slide show, next advances; full screen exits, toggles and restarts the
            /// slide show when entering full screen; delete only exits; anything else exits, then
            /// runs if allowed. Otherwise the key goes through keyMouseMap.
            /// </summary>
            private void MyOnKeyDown(KeyEventArgs e)
            {
                if (!ready) return;

                if (e.KeyCode == Keys.Delete && Properties.Settings.Default.IgnoreDeleteKey)
                    return;

                Actions act = keyMouseMap.KeyDownPeek(e);

                if (act == Actions.Escape)
                {
                    DoEscape();
                    return;
                }

                if (PanoramaSurfingActive)
                {
                    // Keys are ignored while a panorama file load is pending.
                    if (keyMouseMap.GetLockedAction == Actions.PanoramaSurfLoad)
                        return;
                    if (act == Actions.NextFile || act == Actions.PreviousFile)
                    {
                        if (!isPanoramaSurfKeyDown)
                        {
                            StopPanoramaSlideShowTimer();
                            isPanoramaSurfKeyDown = true;

                            SetPanoramaSurfingAction(Actions.PanoramaSurfLoad);
                            DoActions(act);
                        }
                    }
                    else
                    {
                        // es ist eine closed loop wir können nicht nur auf bestimmte Keys resetten
                        if (keyMouseMap.WhoLocked == EnumLocked.KeyHasLocked && act == Actions.PanoramaSurfRun)
                            return;

                        DoActions(Actions.PanoramaSurfExit);

                        if (IsActionGood(act))
                            DoActions(keyMouseMap.KeyDown(e));    // eventuell wird tastenaction ausgeführt              
                    }
                }
                else if (SlideShowActive && act != Actions.SlideShowToggle)
                {
                    if (act == Actions.NextFile)
                    {
                        if (!isPanoramaSurfKeyDown)
                        {
                            StopPanoramaSlideShowTimer();
                            isPanoramaSurfKeyDown = true;
                            SetSlideShowAction(Actions.SlideShowNormal);
                            DoActions(act);
                        }
                    }
                    else if (act == Actions.ToggleFullScreen)
                    {
                        DoActions(Actions.SlideShowExit);
                        bool wasFullScreen = FullScreenMode;
                        DoActions(act);
                        if (!wasFullScreen)
                            DoActions(Actions.SlideShowToggle);
                    }
                    else if (act == Actions.DeleteCurrentFile)
                    {
                        DoActions(Actions.SlideShowExit);
                    }
                    else
                    {
                        DoActions(Actions.SlideShowExit);

                        if (IsActionGood(act))
                            DoActions(keyMouseMap.KeyDown(e));    // eventuell wird tastenaction ausgeführt              
                    }
                }
                else
                {
                    DoActions(keyMouseMap.KeyDown(e));
                }
            }

            protected override void OnKeyUp(KeyEventArgs e)
            {
                base.OnKeyUp(e);
                MyOnKeyUp(e);
            }

            /// <summary>
            /// Any key up clears the key-repeat guard, then is mapped and dispatched.
            /// </summary>
            private void MyOnKeyUp(KeyEventArgs e)
            {
                if (!ready) return;
                isPanoramaSurfKeyDown = false;
                DoActions(keyMouseMap.KeyUp(e));
            }

            /// <summary>
            /// Re-anchors only the x coordinate of all three positions at the cursor.
            /// </summary>
            private void ResetMyMousePosX()
            {
                Point curPos = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                MouseEventArgs eArgs = new MouseEventArgs(MouseButtons.None, 0, curPos.X, curPos.Y, 0);
                mouseCurrent.X = eArgs.X;
                mouseLast.X = eArgs.X;
                mouseStart.X = eArgs.X;
            }

            /// <summary>
            /// Re-anchors only the y coordinate of all three positions at the cursor.
            /// </summary>
            private void ResetMyMousePosY()
            {
                Point curPos = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                MouseEventArgs eArgs = new MouseEventArgs(MouseButtons.None, 0, curPos.X, curPos.Y, 0);
                mouseCurrent.Y = eArgs.Y;
                mouseLast.Y = eArgs.Y;
                mouseStart.Y = eArgs.Y;
            }

            /// <summary>
            /// Sets current, last and start positions to the cursor's client position and clears
            /// the replayed border steps, so the next movement is measured from here.
            /// </summary>
            private void ResetMyMousePos()
            {
                Point curPos = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                MouseEventArgs eArgs = new MouseEventArgs(MouseButtons.None, 0, curPos.X, curPos.Y, 0);
                mouseCurrent.Init(eArgs, xDim, yDim);
                mouseLast.Set(mouseCurrent);
                mouseStart.Set(mouseCurrent);
                ResetMouseLastDiff();                            // falsches click action re-action vermeiden
            }

            /// <summary>
            /// Double-click toggles full screen: the zoom and view saved at the last left mouse-up
            /// are restored first, and a slide show that was active then is restarted after
            /// entering full screen. The following mouse-up is skipped through doubleClickRunning.
            /// </summary>
            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                if (!ready)
                    return;

                if (Properties.Settings.Default.DoubleClickEnabled
                    && (e.Button == MouseButtons.Left)
                    && keyMouseMap.NoKeyPressed())
                {
                    if (keyMouseMap.ActionIsLocked)
                    {
                        DoActions(keyMouseMap.ReleaseLockedAction());
                    }

                    MyZoomFit = doubleClickZoom;
                    xDim.ViewPos = doubleClickViewPosX;
                    yDim.ViewPos = doubleClickViewPosY;

                    // Position von prev halten
                    SaveRenderImageProperty(lastRenderImageProperty);
                    doubleClickRunning = true;
                    Boolean wasInFullscreen = fullScreenMode;
                    DoActions(Actions.ToggleFullScreen);
                    if (doubleClickSlideShow && !wasInFullscreen)
                        DoActions(Actions.SlideShowToggle);
                    doubleClickSlideShow = false;
                }
            }

            /// <summary>
            /// State saved by MyOnMouseUp for the double-click.
            /// </summary>
            double doubleClickViewPosX = 0;
            double doubleClickViewPosY = 0;
            double doubleClickZoom = 1.0;
            bool doubleClickSlideShow = false;
            bool doubleClickRunning = false;

            /// <summary>
            /// Mouse press from the thumbnail panel: left presses are ignored, others pass when the
            /// down or up mapping is an allowed action.
            /// </summary>
            public void ThumbMouseDown(MouseEventArgs e)
            {
                if (!ready) return;
                if (e.Button != MouseButtons.Left)
                {
                    Actions downAction = keyMouseMap.MouseDownPeek(e);
                    Actions upAction = keyMouseMap.MouseUpPeek(e);
                    if ((IsActionGood(downAction)) ||
                        (IsActionGood(upAction)))
                    {
                        MyOnMouseDown(e);
                    }

                }
            }

            /// <summary>
            /// Mouse release from the thumbnail panel; left releases are ignored.
            /// </summary>
            public void ThumbMouseUp(MouseEventArgs e)
            {
                if (!ready)
                    return;
                if (e.Button != MouseButtons.Left)
                    MyOnMouseUp(e);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                if (!ready)
                    return;
                MyOnMouseDown(e);
            }

            /// <summary>
            /// Routes a mouse press like MyOnKeyDown does for keys. The drag anchors are reset only
            /// when no action is locked, so a held action keeps its start point. For non-left
            /// buttons the up mapping is also peeked and treated as the click action.
            /// </summary>
            private void MyOnMouseDown(MouseEventArgs e)
            {
                mouseCurrent.Init(e, xDim, yDim);
                if (!keyMouseMap.ActionIsLocked)
                {
                    mouseLast.Set(mouseCurrent);
                    mouseStart.Set(mouseCurrent);
                }

                HitBorder hitBorder = MouseHitScreenBorder(0);
                xViewPosPanning = xDim.ViewPos;
                yViewPosPanning = yDim.ViewPos;
                Actions mouseDownAction = keyMouseMap.MouseDownPeek(e);
                Actions mouseClickAction = Actions.None;
                if (e.Button != MouseButtons.Left)
                {
                    mouseClickAction = keyMouseMap.MouseUpPeek(e);
                }


                if (PanoramaSurfingActive)
                {
                    if (keyMouseMap.GetLockedAction == Actions.PanoramaSurfLoad)
                        return;
                    else if (mouseClickAction == Actions.NextFile || mouseClickAction == Actions.PreviousFile)
                    {
                        StopPanoramaSlideShowTimer();
                        SetPanoramaSurfingAction(Actions.PanoramaSurfLoad);
                        DoActions(mouseClickAction);
                    }
                    else if (mouseDownAction == Actions.NextFile || mouseDownAction == Actions.PreviousFile)
                    {
                        StopPanoramaSlideShowTimer();
                        SetPanoramaSurfingAction(Actions.PanoramaSurfLoad);
                        DoActions(mouseDownAction);
                    }
                    else if (mouseClickAction == Actions.ToggleFullScreen)
                    {
                        DoActions(Actions.PanoramaSurfExit);
                        DoActions(mouseClickAction);
                    }
                    else
                    {
                        DoActions(Actions.PanoramaSurfExit);
                        if (IsActionGood(mouseDownAction))
                            DoActions(keyMouseMap.MouseDown(e));
                    }
                }
                else if (SlideShowActive)
                {
                    if ((mouseDownAction == Actions.NextFile)
                        || (mouseClickAction == Actions.NextFile))
                    {
                        StopPanoramaSlideShowTimer();
                        SetSlideShowAction(Actions.SlideShowNormal);
                        DoActions(Actions.NextFileSlideShow);
                    }
                    else if (mouseClickAction == Actions.ToggleFullScreen)
                    {
                        DoActions(Actions.SlideShowExit);
                        bool wasFullScreen = FullScreenMode;
                        DoActions(mouseClickAction);
                        if (!wasFullScreen)
                            DoActions(Actions.SlideShowToggle);
                    }
                    else if (mouseDownAction == Actions.ZoomSmoothOrPanInit)
                    {
                        // Das Reaktivieren der Slideshow ist zu bremsend
                        // Es darf empty zoomSlideShow nicht aufgerufen werden
                    }
                    else
                    {
                        DoActions(Actions.SlideShowExit);
                        if (IsActionGood(mouseDownAction))
                            DoActions(keyMouseMap.MouseDown(e));
                    }
                }
                else
                {
                    DoActions(keyMouseMap.MouseDown(e));
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (!ready)
                    return;
                MyOnMouseUp(e);
            }

            /// <summary>
            /// On mouse up in a slide show: if the window state is unchanged, non-left clicks
            /// mapped to next file or full screen were already handled on press and are ignored;
            /// anything else exits the slide show. If the window state changed, the slide show is
            /// exited and restarted.
            /// </summary>
            private void MyOnMouseUp(MouseEventArgs e)
            {
                mouseLast.Set(mouseCurrent);
                mouseCurrent.Init(e, xDim, yDim);

                if (doubleClickRunning)
                {
                    doubleClickRunning = false;
                    return;
                }

                // store last pos
                if (e.Button == MouseButtons.Left)
                {
                    // Stored before the up action runs; a following double-click restores it.
                    doubleClickViewPosX = xDim.ViewPos;
                    doubleClickViewPosY = yDim.ViewPos;
                    doubleClickZoom = MyZoomFit;
                    doubleClickSlideShow = SlideShowActive;
                }

                if (SlideShowActive)
                {
                    RenderImageProperty prop = lastRenderImageProperty;
                    if (prop.currWindowState == prop.lastWindowState)
                    {
                        if (e.Button != MouseButtons.Left)
                        {
                            Actions downAction = keyMouseMap.MouseDownPeek(e);
                            Actions upAction = keyMouseMap.MouseUpPeek(e);
                            if ((downAction == Actions.NextFile) || (upAction == Actions.NextFile))
                            {
                                return;
                            }
                            else if ((downAction == Actions.ToggleFullScreen) || (upAction == Actions.ToggleFullScreen))
                            {
                                return;
                            }
                        }
                        DoActions(Actions.SlideShowExit);
                    }
                    else
                    {
                        DoActions(Actions.SlideShowExit);
                        DoActions(Actions.SlideShowToggle);
                    }
                }
                else
                {
                    DoActions(keyMouseMap.MouseUp(e));
                }
            }

            /// <summary>
            /// Tracks movement. Any movement refreshes cursor hiding; movement from the drag start
            /// stops pending panorama timers outside slide shows and is passed to keyMouseMap with
            /// its distance. Beyond 2 pixels it cancels the double-click and instant-zoom return
            /// states.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (!ready)
                    return;
                mouseLast.Set(mouseCurrent);
                mouseCurrent.Init(e, xDim, yDim);
                // Chebyshev distance, the larger of |dx| and |dy|; e.g. a move of (3, −5) gives 5.
                int deltaMouseLast = Math.Max(Math.Abs(mouseLast.X - mouseCurrent.X), Math.Abs(mouseLast.Y - mouseCurrent.Y));

                if (deltaMouseLast > 0)
                {
                    MoveCursorShowHide();
                }

                int deltaMouseStart = Math.Max(Math.Abs(mouseStart.X - mouseCurrent.X), Math.Abs(mouseStart.Y - mouseCurrent.Y));

                if (deltaMouseStart > 0)
                {
                    // cancel pan timer if the slideshow isn't running
                    if (!runSlideShow)
                    {
                        // prevents the panning after loading from starting
                        if (panoramaLoadTimerRunning)
                            dontSetPanMouseDiff = true;
                        // we don't reset the timer or the true slideshow would be also reseted!
                        StopPanoramaSlideShowTimer();
                    }

                    if (deltaMouseStart > 2)
                    {
                        doubleClickRunning = false;
                        InstantZoomClickActive = false;
                        instantZoomReturnOriginNotMoved = false;
                    }

                    DoActions(keyMouseMap.MouseMove(e, deltaMouseStart));

                    // Cleared again, so only inits reached during this dispatch skip the automatic
                    // offset.
                    dontSetPanMouseDiff = false;
                }
            }

            /// <summary>
            /// Wheel routing: in panorama surf the file-select wheel loads the next or previous
            /// file, in a slide show it advances or exits to the previous file, and other wheel
            /// actions exit the mode and run if allowed.
            /// </summary>
            protected override void OnMouseWheel(MouseEventArgs e)
            {
                base.OnMouseWheel(e);
                if (!ready)
                    return;
                mouseLast.Set(mouseCurrent);
                mouseCurrent.Init(e, xDim, yDim);
                Actions wheelAction = keyMouseMap.MouseWheelPeek(e);
                if (PanoramaSurfingActive)
                {
                    if (keyMouseMap.GetLockedAction == Actions.PanoramaSurfLoad)
                        return;
                    if (wheelAction == Actions.FileSelectWheel)
                    {
                        int delta = mouseCurrent.Delta;
                        StopPanoramaSlideShowTimer();
                        SetPanoramaSurfingAction(Actions.PanoramaSurfLoad);

                        DoActions(MouseWheelDeltaAction(delta, wheelAction));
                    }
                    else
                    {
                        DoActions(Actions.PanoramaSurfExit);
                        if (IsActionGood(wheelAction))
                            DoActions(keyMouseMap.MouseWheel(e));
                    }
                }
                else if (SlideShowActive)
                {
                    if (wheelAction == Actions.FileSelectWheel)
                    {
                        int delta = mouseCurrent.Delta;
                        StopPanoramaSlideShowTimer();
                        SetSlideShowAction(Actions.SlideShowNormal);

                        wheelAction = MouseWheelDeltaAction(delta, wheelAction);
                        if (wheelAction == Actions.PreviousFile)
                        {
                            DoActions(Actions.SlideShowExit);
                            DoActions(Actions.PreviousFile);
                        }
                        else
                        {
                            DoActions(Actions.NextFileSlideShow);
                        }
                    }
                    else
                    {
                        DoActions(Actions.SlideShowExit);
                        if (IsActionGood(wheelAction))
                            DoActions(keyMouseMap.MouseWheel(e));
                    }
                }
                else
                {
                    DoActions(keyMouseMap.MouseWheel(e));
                }
            }

            /// <summary>
            /// Maps a wheel action and delta to a load direction: delta ≤ 0 means next, positive
            /// means previous.
            /// </summary>
            private EnumImageLoad MouseWheelDeltaLoad(int delta, Actions action)
            {

                if (action == Actions.ImageSelectWheel)
                {
                    if (delta <= 0)
                        return EnumImageLoad.NextImage;
                    else
                        return EnumImageLoad.PreviousImage;
                }
                else if (action == Actions.FileSelectWheel)
                {
                    if (delta <= 0)
                        return EnumImageLoad.NextFile;
                    else
                        return EnumImageLoad.PreviousFile;
                }
                else
                    System.Diagnostics.Debugger.Break();
                return EnumImageLoad.Undefined;
            }

            /// <summary>
            /// Same mapping as MouseWheelDeltaLoad, producing Actions instead of load kinds.
            /// </summary>
            private Actions MouseWheelDeltaAction(int delta, Actions action)
            {

                if (action == Actions.ImageSelectWheel)
                {
                    if (delta <= 0)
                        return Actions.NextImage;
                    else
                        return Actions.PreviousImage;
                }
                else if (action == Actions.FileSelectWheel)
                {
                    if (delta <= 0)
                        return Actions.NextFile;
                    else
                        return Actions.PreviousFile;
                }
                else
                    System.Diagnostics.Debugger.Break();
                return Actions.None;
            }

            /// <summary>
            /// Tracks Cursor.Show and Cursor.Hide, which keep a display counter, so each is called
            /// only on a change.
            /// </summary>
            private Boolean cursorVisible = true;
            /// <summary>
            /// True while hiding should wait: the control is unfocused, the thumbnail or strip
            /// panels are shown, or a scrollbar is visible.
            /// </summary>
            private Boolean RestartHideCursor()
            {
                return ((!this.Focused)
                    || (mf.IconStatusStripThumbViewVisible())
                    || hScrollBar1.Visible || vScrollBar1.Visible);
            }

            /// <summary>
            /// Hides the cursor in full screen when nothing requires it; otherwise restarts the
            /// timer, lengthening a Short delay to Medium.
            /// </summary>
            private void HideCursorTimerElapsed()
            {
                if (cursorHideTimer.Enabled)
                    cursorHideTimer.Stop();

                // if windowed and is consequently in fullscreen again than repair
                if (cursorVisible && FullScreenMode)
                {
                    if (RestartHideCursor())
                    {
                        if (cursorHideTimer.Interval == (int)EnumHideCursorDelay.Short)
                            cursorHideTimer.Interval = (int)EnumHideCursorDelay.Medium;
                        cursorHideTimer.Start();
                    }
                    else
                    {
                        Cursor.Hide();
                        cursorVisible = false;
                    }
                }
            }

            /// <summary>
            /// Called on mouse movement: in full screen, unless the setting is AllTheTime, the
            /// cursor is shown and rescheduled to hide. A slide show uses a long delay;
            /// NoMouseAction restarts a medium delay unless a held action's timer is already
            /// pending; AlmostAlways hides quickly during a held action and after a medium delay
            /// otherwise.
            /// </summary>
            private void MoveCursorShowHide()
            {
                EnumHideCursor hide = (EnumHideCursor)Properties.Settings.Default.HideCursorInFullscreenIndex;

                if ((hide != EnumHideCursor.AllTheTime) && (FullScreenMode))
                {
                    if (runSlideShow)
                    {
                        ShowCursor();
                        HideCursor(EnumHideCursorDelay.Long);
                        return;
                    }

                    if (hide == EnumHideCursor.NoMouseAction)
                    {
                        ShowCursor();

                        if ((!keyMouseMap.ActionIsLocked) || (!cursorHideTimer.Enabled))
                            HideCursor(EnumHideCursorDelay.Medium);
                    }

                    else if (hide == EnumHideCursor.AlmostAlways)
                    {
                        if (keyMouseMap.ActionIsLocked)
                        {
                            if ((cursorVisible) && (!cursorHideTimer.Enabled || (cursorHideTimer.Interval != (int)EnumHideCursorDelay.Short)))
                                HideCursor(EnumHideCursorDelay.Short);
                        }
                        else
                        {
                            ShowCursor();
                            HideCursor(EnumHideCursorDelay.Medium);
                        }
                    }
                }
            }

            /// <summary>
            /// Adjusts the cursor after an action in full screen. Outside slide shows,
            /// NoMouseAction shows it for a mouse-held action that is not allowed or a
            /// keyboard-held mouse action, else hides after a medium delay; other settings hide it
            /// quickly, or at once, during a held action, else after a medium delay. AllTheTime,
            /// and SlideShowOnly outside a slide show, show the cursor.
            /// </summary>
            private void CursorAction()
            {
                EnumHideCursor hide = (EnumHideCursor)Properties.Settings.Default.HideCursorInFullscreenIndex;

                if ((hide != EnumHideCursor.AllTheTime) && (FullScreenMode)
                    && (hide != EnumHideCursor.SlideShowOnly) && !runSlideShow)
                {
                    if (hide == EnumHideCursor.NoMouseAction)
                    {
                        if (keyMouseMap.ActionIsLocked
                            && keyMouseMap.WhoLocked != EnumLocked.KeyHasLocked)
                        {
                            if (!IsActionGood(keyMouseMap.GetLockedAction))
                            {
                                ShowCursor();
                                return;
                            }
                        }
                        else
                        {
                            if (IsKeyboardMouseAction)
                            {
                                ShowCursor();
                                return;
                            }
                            else
                            {
                                if (cursorVisible)
                                {
                                    if (!cursorHideTimer.Enabled)
                                        HideCursor(EnumHideCursorDelay.Medium);
                                }
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (keyMouseMap.ActionIsLocked)
                        {
                            if (cursorVisible)
                            {
                                if (RestartHideCursor())
                                {
                                    if (!cursorHideTimer.Enabled || (cursorHideTimer.Interval != (int)EnumHideCursorDelay.Short))
                                        HideCursor(EnumHideCursorDelay.Short);
                                }
                                else
                                {
                                    if (cursorHideTimer.Enabled)
                                        cursorHideTimer.Stop();
                                    Cursor.Hide();
                                    cursorVisible = false;
                                }
                            }
                        }
                        else if (cursorVisible)
                        {
                            if (!cursorHideTimer.Enabled)
                                HideCursor(EnumHideCursorDelay.Medium);
                        }
                    }
                }
                else if (FullScreenMode)
                {
                    if ((hide == EnumHideCursor.AllTheTime) ||
                        (hide == EnumHideCursor.SlideShowOnly && runSlideShow == false))
                    {
                        ShowCursor();
                    }
                }
            }

            /// <summary>
            /// Schedules hiding after the given delay, used as milliseconds; only in full screen,
            /// while visible and focused, and never for AllTheTime.
            /// </summary>
            private void HideCursor(EnumHideCursorDelay delay)
            {
                EnumHideCursor hide = (EnumHideCursor)Properties.Settings.Default.HideCursorInFullscreenIndex;

                if ((hide != EnumHideCursor.AllTheTime) && (FullScreenMode))
                {
                    if (cursorHideTimer.Enabled)
                        cursorHideTimer.Stop();

                    if (cursorVisible)
                    {
                        cursorHideTimer.Interval = (int)delay;
                        if (this.Focused)
                            cursorHideTimer.Start();
                    }
                }
            }

            /// <summary>
            /// Stops a pending hide and shows the cursor if it is hidden.
            /// </summary>
            private void ShowCursor()
            {
                if (cursorHideTimer.Enabled)
                    cursorHideTimer.Stop();

                if (!cursorVisible)
                {
                    Cursor.Show();
                    cursorVisible = true;
                }
            }   
        
            #region actions

            /// <summary>
            /// Assigns only on change, so repeated calls on every mouse move leave the cursor
            /// untouched.
            /// </summary>
            public void SetCursor(Cursor cursor)
            {
                if (cursor != this.Cursor)
                    this.Cursor = cursor;
            }

            /// <summary>
            /// Entry for actions from outside the input handlers, with a zoom mode. With no lock
            /// the mode is recorded at the mouse and the action runs; in a slide show or panorama
            /// surf the same routing as for keys applies; with any other lock the lock is released
            /// and the action is dropped.
            /// </summary>
            public void DoActions(Actions actions, EnumZoomMode mode)
            {

                if (keyMouseMap == null)
                    return;

                if (keyMouseMap.GetLockedAction == Actions.None)
                {
                    InitZoomMode(mouseCurrent.X, mouseCurrent.Y, mode);
                    DoActions(actions);
                }
                else if (SlideShowActive)
                {
                    if (actions == Actions.NextFile)
                    {
                        StopPanoramaSlideShowTimer();
                        SetSlideShowAction(Actions.SlideShowNormal);
                        DoActions(Actions.NextFileSlideShow);
                    }
                    else if (actions == Actions.PreviousFile)
                    {
                        DoActions(Actions.SlideShowExit);
                        DoActions(actions);
                    }
                    else if (actions == Actions.ToggleFullScreen)
                    {
                        DoActions(Actions.SlideShowExit);
                        bool wasFullScreen = FullScreenMode;
                        DoActions(actions);
                        if (!wasFullScreen)
                            DoActions(Actions.SlideShowToggle);
                    }
                    else
                    {
                        DoActions(Actions.SlideShowExit);

                        if (IsActionGood(actions))
                            DoActions(actions);    // eventuell wird tastenaction ausgeführt              
                    }
                }
                else if (PanoramaSurfingActive)
                {
                    if (actions == Actions.NextFile || actions == Actions.PreviousFile)
                    {
                        StopPanoramaSlideShowTimer();
                        SetPanoramaSurfingAction(Actions.PanoramaSurfLoad);
                        DoActions(actions);
                    }
                    else
                    {
                        DoActions(Actions.PanoramaSurfExit);

                        if (IsActionGood(actions))
                            DoActions(actions);    // eventuell wird tastenaction ausgeführt              
                    }
                }
                else
                {
                    DoActions(keyMouseMap.ReleaseLockedAction());
                }
            }

            /// <summary>
            /// The previous non-None action; ZoomStep and InstantZoomPanInit use it to detect
            /// repeats.
            /// </summary>
            Actions lastActions = Actions.None;

            /** nur intern bzw. keine SelectRectAnimation wird hier gestartet. 
           * */
            private void DoActions(Actions action)
            {

                // Central dispatcher. Order: record the previous action, skip a slide-show advance
                // while a timer is pending, update full-screen panels, start or stop the border
                // timer with the lock, clear mode flags that belong to other actions, run the
                // action, then update the cursor and save the render state. Escape and delete
                // return before the last two steps.
                if (actions != Actions.None)
                    lastActions = actions;
                actions = action;

                // Überspringt im slideshow den click - muss vorher abgefangen werden!!
                if (actions == Actions.NextFileSlideShow && SlideShowActive
                    && (panoramaLoadTimer.Enabled || slideShowPanoramaTimer.Enabled))
                {
                    return;
                }

                // In full screen every action re-evaluates which edge panels to show.
                if (FullScreenMode)
                    BorderPopupDispatch();

                // The border timer is started whenever a dispatch sees a lock and stopped when it
                // sees none, giving the periodic paints that drive edge scrolling and automatic
                // panning.
                if (keyMouseMap.GetLockedAction != Actions.None)
                {
                    // a call from a thumb - but not toogle fullscreen
                    if (!(actions == Actions.None || actions == Actions.PanoramaSurfExit
                                   || actions == Actions.SlideShowExit))
                    {
                        if (panoramaLoadTimer.Enabled || slideShowPanoramaTimer.Enabled)
                        {
                            if (actions != Actions.ToggleFullScreen)
                                System.Diagnostics.Debugger.Break();
                            StopPanoramaSlideShowTimer();
                        }
                    }

                    if (!borderTimer.Enabled)
                        borderTimer.Start();

                }
                else if (borderTimer.Enabled)
                    borderTimer.Stop();

                // Any action other than wheel scrolling ends a run of end-of-scroll attempts.
                if ((actions != Actions.None) && (actions != Actions.ScrollWheel)
                    && actions != Actions.KeyWheelScrollDecX
                    && actions != Actions.KeyWheelScrollDecY
                    && actions != Actions.KeyWheelScrollIncX
                    && actions != Actions.KeyWheelScrollIncY)
                    mouseWheelScrollAttempts = 0;

                // The instant-click return state survives only its own toggles and the drag init.
                if ((actions != Actions.None) && (actions != Actions.ZoomSmoothOrPanInit)
                    && (actions != Actions.ToggleLoadZoom100Percent)
                    && (actions != Actions.ToggleLoadZoomInstantZoom))
                    InstantZoomClickActive = false;


                // Zoom-or-pan mode survives only its init and run steps.
                if ((actions != Actions.None) && (actions != Actions.ZoomSmoothOrPanInit)
                    && (actions != Actions.ZoomSmoothOrPanFreehandRun)
                    && (actions != Actions.ZoomSmoothOrPanScrollbarRun))
                    isZoomSmooth = false;

                // Select-or-surf mode survives only its own init, run and exit steps.
                if ((actions != Actions.None) && (actions != Actions.SelectRectOrPanSurfInit)
                    && (actions != Actions.SelectRectOrPanSurfRun)
                    && (actions != Actions.SelectRectOrPanSurfExit))
                    isSelectRectNotPanSurf = false;

                // Achtung hier wird direkt die Funktionion aufgerufen => es wird keine endlose Verschaftelung bzw. Animationsstarts erlaubt.
                switch (actions)
                {
                    case Actions.ResetCursor:
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.PanFreehand:
                        PanFreehandPixel();
                        break;
                    case Actions.PanScrollbar:
                        PanScrollbarsAtCursor();
                        break;
                    case Actions.ToggleFitInFitToWindow:
                        ToggleFitInFitToWindow();
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.ToggleLoadZoom100Percent:
                        ToggleLoadZoom100Percent();
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.ToggleLoadZoomInstantZoom:
                        ToggleLoadZoomInstantZoom();
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.ToggleLoadZoomFitIn:
                        ToggleLoadZoomFitIn();
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.ToggleLoadZoomFitTo:
                        ToggleLoadZoomFitTo();
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.ZoomSmoothOrPanInit:
                        IsZoomSmoothOrFitInInit();
                        break;
                    // The mode fixed at drag start decides: pan with the hand cursor, or smooth
                    // zoom with the vertical cursor.
                    case Actions.ZoomSmoothOrPanFreehandRun:
                        if (!isZoomSmooth)
                        {
                            SetCursor(Cursors.Hand);
                            PanFreehandPixel();
                        }
                        else
                        {
                            SetCursor(Cursors.SizeNS);
                            ZoomSmooth();
                        }
                        break;
                    case Actions.ZoomSmoothOrPanScrollbarRun:
                        if (!isZoomSmooth)
                        {
                            SetCursor(Cursors.SizeAll);
                            PanScrollbarsAtCursor();
                        }
                        else
                        {
                            SetCursor(Cursors.SizeNS);
                            ZoomSmooth();
                        }
                        break;
                    case Actions.ZoomSmoothKeyboard:
                        SetCursor(Cursors.SizeNS);
                        break;
                    case Actions.ZoomSmoothRun:
                        SetCursor(Cursors.SizeNS);
                        ZoomSmooth();
                        break;
                    case Actions.ZoomSmoothExit:
                        // Ends smooth zoom, so the next drag fixes a new anchor.
                        zoomSmoothIsRunning = false;
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.SelectRectOrPanSurfInit:
                        IsSelectRectOrPanSurfInit();
                        isSelectRectRun = false;
                        break;
                    case Actions.SelectRectOrPanSurfRun:
                        // The first run step of a selection drag initializes it; pan-surf drags do
                        // nothing here, since PanScrollSurfing runs from ScrollZoomBorderDispatch.
                        if (isSelectRectNotPanSurf)
                        {
                            if (!isSelectRectRun)
                            {
                                isSelectRectRun = true;
                                ZoomSelectRectInit();
                            }
                            ZoomSelectRectRun();
                        }
                        break;
                    case Actions.SelectRectOrPanSurfExit:
                        if (isSelectRectNotPanSurf)
                            ZoomSelectRectExit();
                        isSelectRectNotPanSurf = false;
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.ZoomSelectRectInit:
                        ZoomSelectRectInit();
                        break;
                    case Actions.ZoomSelectRectOriginRun:
                        ZoomSelectRectRun();
                        break;
                    case Actions.ZoomSelectRectOriginExit:
                        ZoomSelectRectExit();
                        break;
                    case Actions.PanSurfKeyboardInit:
                        PanSurfKeyboardInit();
                        break;
                    case Actions.PanSurfInit:
                        PanSurfInit();
                        break;
                    case Actions.PanSurfExit:
                        SetCursor(Cursors.Default);
                        break;
                    case Actions.PanoramaSurfInit:
                        PanoramaSurfInitFitToCenter();
                        break;
                    case Actions.PanoramaSurfExit:
                        PanoramaSurfExit();
                        break;
                    case Actions.InstantZoomClick:
                        InstantZoomClick(false, true);
                        break;
                    case Actions.InstantZoomClickKeep:
                        InstantZoomClick(false, false);
                        break;
                    case Actions.InstantZoomThenPanKeyboard:
                        // A keyboard start has no mouse press, so anchors and panning bases are
                        // reset here before zooming.
                        ResetMyMousePos();
                        xViewPosPanning = xDim.ViewPos;
                        yViewPosPanning = yDim.ViewPos;
                        InstantZoomPanInit(true);
                        SetCursor(Cursors.SizeAll);
                        break;
                    case Actions.InstantZoomThenPanInit:
                        InstantZoomPanInit(true);
                        SetCursor(Cursors.SizeAll);
                        break;
                    case Actions.InstantZoomThenPanRun:
                        InstantZoomPanRun();
                        break;
                    case Actions.InstantZoomThenPanExit:
                        InstantZoomPanExit(Actions.InstantZoomThenPanExit);
                        break;
                    case Actions.ZoomInSlotClick:
                        ZoomInSlot(ZoomStepZoomMode);
                        break;
                    case Actions.ZoomOutSlotClick:
                        ZoomOutSlot(ZoomStepZoomMode);
                        break;
                    case Actions.ZoomInSlotKeyboard:
                        ZoomInSlot(ZoomStepZoomMode);
                        break;
                    case Actions.ZoomOutSlotKeyboard:
                        ZoomOutSlot(ZoomStepZoomMode);
                        break;
                    case Actions.ZoomSlotWheel:
                        // später andere funktion
                        ZoomSlotWheel(ZoomStepZoomMode);
                        break;
                    case Actions.ZoomFitWrapUp:
                        ZoomWrapFit(true, EnumZoomMode.Stay);
                        break;
                    case Actions.ZoomFitWrapDown:
                        ZoomWrapFit(false, EnumZoomMode.Stay);
                        break;
                    case Actions.FitInWindow:
                        FitInWindow(false);
                        break;
                    case Actions.FitToWindow:
                        FitToWindow(EnumZoomMode.Stay, false);
                        break;
                    case Actions.FitToWindowClick:
                        FitToWindow(Zoom100FitToMode, false);
                        break;
                    case Actions.ZoomOrigSize:
                        ZoomOrigSize(EnumZoomMode.Stay);
                        break;
                    case Actions.ZoomOrigSizeClick:
                        ZoomOrigSize(Zoom100FitToMode);
                        break;

                    // File / dir ops 
                    case Actions.NextFileSlideShow:
                        mf.LoadFileTextureStart(EnumImageLoad.NextFileSlideShow);
                        break;
                    case Actions.NextFile:
                        mf.LoadFileTextureStart(EnumImageLoad.NextFile);
                        break;
                    case Actions.PreviousFile:
                        mf.LoadFileTextureStart(EnumImageLoad.PreviousFile);
                        break;
                    case Actions.ReloadImage:
                        mf.LoadFileTextureStart(EnumImageLoad.ReloadImage);
                        break;                    

                    case Actions.NextImage:
                        mf.LoadFileTextureStart(EnumImageLoad.NextImage);
                        break;
                    case Actions.PreviousImage:
                        mf.LoadFileTextureStart(EnumImageLoad.PreviousImage);
                        break;
                    case Actions.ImageSelectWheel:
                    case Actions.FileSelectWheel:
                        // Direction from the wheel delta: zero or below means next, positive means
                        // previous.
                        mf.LoadFileTextureStart(MouseWheelDeltaLoad(mouseCurrent.Delta, actions));
                        break;
                    case Actions.SelectFirstFile:
                        mf.SelectFirstThumb();
                        break;
                    case Actions.SelectLastFile:
                        mf.SelectLastThumb();
                        break;
                    case Actions.FolderSelectWheel:
                        if (mouseCurrent.Delta > 0)
                            mf.SelectPreviousFolderThumb();
                        else
                            mf.SelectNextFolderThumb();
                        break;
                    case Actions.SelectFilePrevFolder:
                        mf.SelectPreviousFolderThumb();
                        break;
                    case Actions.SelectFileNextFolder:
                        mf.SelectNextFolderThumb();
                        break;

                    case Actions.TogglePlayImages:
                        mf.TogglePlayImages();
                        break;
                    case Actions.TogglePlaySpeed:
                        mf.TogglePlaySpeed();
                        break;
                    case Actions.ToggleThumbPanel:
                        mf.ToggleThumbPanel();
                        break;
                    // Image rotating
                    case Actions.RotateCW:
                        // Rotate sets the targets; the rotation animator then runs and zoom and
                        // pan animate to the re-fitted view.
                        Rotate(90);
                        animRotateZ.Doit(EnumCurveSpeed.Rotate);
                        AnimXYZoom(EnumCurveSpeed.ZoomInOut);
                        break;
                    case Actions.RotateCCW:
                        Rotate(-90);
                        animRotateZ.Doit(EnumCurveSpeed.Rotate);
                        AnimXYZoom(EnumCurveSpeed.ZoomInOut);
                        break;
                    case Actions.KeyScrollIncX:
                    case Actions.KeyScrollDecX:
                    case Actions.KeyScrollIncY:
                    case Actions.KeyScrollDecY:
                        ScrollKeyboard(actions);
                        break;
                    case Actions.KeyWheelScrollIncX:
                    case Actions.KeyWheelScrollDecX:
                    case Actions.KeyWheelScrollIncY:
                    case Actions.KeyWheelScrollDecY:
                    case Actions.ScrollWheel:
                        // nun wird nix mehr stattfinden (Animation) da animX/Y inkl letztem speed von zoomOut
                        MouseWheelScrolling(actions);
                        break;
                    case Actions.ToggleLockZoom:
                        // Flips the lock-zoom setting and notifies listeners.
                        Properties.Settings.Default.OpenImageApplyViewingState = !Properties.Settings.Default.OpenImageApplyViewingState;
                        FireLockZoomChangedEvent();
                        break;
                    case Actions.UpdateLockZoom:
                        FireLockZoomChangedEvent();
                        break;
                    // PlayImages
                    case Actions.SlideShowExit:
                        SlideShowExit();
                        break;

                    // ShowForm
                    case Actions.ShowConfig:
                        mf.ShowConfig();
                        break;
                    case Actions.ShowFileDialog:
                        mf.ShowFileDialog();
                        break;
                    case Actions.ShowHelp:
                        mf.ShowHelp();
                        break;
                    case Actions.ShowFileProperties:
                        mf.ShowFileProperties();
                        break;

                    // FullScreen Escape
                    case Actions.SlideShowToggle:
                        mf.ToggleSlideShow();
                        break;
                    case Actions.ToggleFullScreen:
                        ToggleFullScreen();
                        break;
                    case Actions.Escape:
                        DoEscape();
                        // Returns early; DoEscape dispatches its own actions, which update the
                        // cursor and render state.
                        return;

                    // Delete
                    case Actions.DeleteCurrentFile:
                        mf.LoadFileTextureStart(EnumImageLoad.RemoveFile);
                        // Returns early, without saving the render state for the image being
                        // removed.
                        return;

                    // Actions.None
                    default:
                        break;
                }

                // Saving after each action keeps lastRenderImageProperty in step for resize and
                // full-screen changes.
                CursorAction();
                if (actions != Actions.None)
                    SaveRenderImageProperty(lastRenderImageProperty);
            }

            #endregion

            #region scrollZoom border 
            // wird nur getriggert wenn buttons gelocked sind (springt viel seltenern an)
            private void BorderTimer_Elapsed(object sender, EventArgs e)
            {

                // Requests a paint only when no animation already requests them; OnPaint then runs
                // ScrollZoomBorderDispatch.
                if (!AnimIsRunning())
                    Invalidate();
            }

            /// <summary>
            /// Last mouse step per axis while off the screen edge; replayed while the cursor is
            /// held at an edge.
            /// </summary>
            private int xLastDiff = 0;
            private int yLastDiff = 0;

            protected void ResetMouseLastDiff()
            {
                xLastDiff = 0;
                yLastDiff = 0;
            }

            // falsches click action re-action vermeiden
            protected HitBorder HitScreenBorder()
            {
                // On an axis at the virtual screen edge the last stored step replaces the actual
                // step; on other axes the actual step is stored as the new last step.
                HitBorder hitBorder = MouseHitScreenBorder(0);
                if (hitBorder.xAtBorder)
                {
                    hitBorder.xDiff = xLastDiff;
                }
                else
                    xLastDiff = hitBorder.xDiff;
                //
                if (hitBorder.yAtBorder)
                {
                    hitBorder.yDiff = yLastDiff;
                }
                else
                    yLastDiff = hitBorder.yDiff;

                return hitBorder;
            }

            /// <summary>
            /// Same replay rule against the control's border, used for selection.
            /// </summary>
            protected HitBorder HitWindowBorder()
            {
                HitBorder hitBorder = MouseHitWindowBorder(0);
                if (hitBorder.xAtBorder)
                {
                    hitBorder.xDiff = xLastDiff;
                }
                else
                    xLastDiff = hitBorder.xDiff;
                //
                if (hitBorder.yAtBorder)
                {
                    hitBorder.yDiff = yLastDiff;
                }
                else
                    yLastDiff = hitBorder.yDiff;

                return hitBorder;
            }

            /// <summary>
            /// Steps since the previous mouse event plus which outer edges of the whole virtual
            /// desktop, spanning all monitors, the cursor is on within activateMargin pixels.
            /// Example: desktop X 0, width 3840 and margin 0: the right edge is hit at screen x ≥
            /// 3839.
            /// </summary>
            private HitBorder MouseHitScreenBorder(int activateMargin)
            {
                Rectangle desktopRect = SystemInformation.VirtualScreen;
                Point myPoint = this.PointToScreen(new Point(mouseCurrent.X, mouseCurrent.Y));

                HitBorder hitBorder;
                hitBorder.xDiff = mouseCurrent.X - mouseLast.X;
                hitBorder.yDiff = mouseCurrent.Y - mouseLast.Y;

                hitBorder.left = (myPoint.X <= desktopRect.X + activateMargin);
                hitBorder.right = (myPoint.X >= desktopRect.X + desktopRect.Width - activateMargin - 1);
                hitBorder.top = (myPoint.Y <= desktopRect.Y + activateMargin);
                hitBorder.bottom = (myPoint.Y >= desktopRect.Y + desktopRect.Height - activateMargin - 1);

                hitBorder.xAtBorder = hitBorder.left || hitBorder.right;
                hitBorder.yAtBorder = hitBorder.top || hitBorder.bottom;

                hitBorder.atBorder = hitBorder.xAtBorder || hitBorder.yAtBorder;

                return hitBorder;
            }

            /// <summary>
            /// Like MouseHitScreenBorder, but against the control: the right edge excludes the
            /// scrollbar size from yDim, the bottom edge the one from xDim.
            /// </summary>
            private HitBorder MouseHitWindowBorder(int activateMargin)
            {
                int yScrollBarSize = xDim.ScrollbarSize();
                int xScrollBarSize = yDim.ScrollbarSize();
                HitBorder hitBorder;
                hitBorder.xDiff = mouseCurrent.X - mouseLast.X;
                hitBorder.yDiff = mouseCurrent.Y - mouseLast.Y;

                hitBorder.left = (mouseCurrent.X <= activateMargin);
                hitBorder.right = (mouseCurrent.X >= (this.Width - xScrollBarSize - activateMargin - 1));
                hitBorder.top = (mouseCurrent.Y <= activateMargin);
                hitBorder.bottom = (mouseCurrent.Y >= (this.Height - yScrollBarSize - activateMargin - 1));

                hitBorder.xAtBorder = hitBorder.left || hitBorder.right;
                hitBorder.yAtBorder = hitBorder.top || hitBorder.bottom;

                hitBorder.atBorder = hitBorder.xAtBorder || hitBorder.yAtBorder;

                return hitBorder;
            }

            /// <summary>
            /// Edge flags and mouse steps for one input step; xAtBorder and yAtBorder combine the
            /// side flags.
            /// </summary>
            protected struct HitBorder
            {
                public Boolean left;
                public Boolean right;
                public Boolean top;
                public Boolean bottom;
                public Boolean xAtBorder;
                public Boolean yAtBorder;
                public Boolean atBorder;
                public int xDiff;
                public int yDiff;
            }

            /// <summary>
            /// Mutable mouse snapshot; Set copies another snapshot's fields.
            /// </summary>
            private class MyMousePos
            {
                public MouseButtons Button;
                public int Delta;
                public int X;
                public int Y;

                public void Init(MouseEventArgs args, ViewCore1D xDim, ViewCore1D yDim)
                {
                    Button = args.Button;
                    Delta = args.Delta;
                    X = args.X;
                    Y = args.Y;
                }

                public void Set(MyMousePos myMousePos)
                {
                    Button = myMousePos.Button;
                    Delta = myMousePos.Delta;
                    X = myMousePos.X;
                    Y = myMousePos.Y;
                }
            }

            /// <summary>
            /// Selection in mouse and image coordinates plus the zoom that fits it.
            /// </summary>
            private struct SelectScale
            {
                public double scale;
                public double x1;
                public double x2;
                public double y1;
                public double y2;
                public int xMouse1;
                public int xMouse2;
                public int yMouse1;
                public int yMouse2;
                public bool isImageSelected;
            }

            #region timer events

            /// <summary>
            /// Periodic work while an action is locked, run from each paint. The lock decides the
            /// mode: a panorama slide-show step, pan surf, selection with window-border scrolling,
            /// pan at a screen edge, or smooth zoom at the top or bottom edge. Returns at once when
            /// the border timer is off.
            /// </summary>
            private void ScrollZoomBorderDispatch()
            {
                if (!borderTimer.Enabled)
                    return;

                Actions lockedAction = keyMouseMap.GetLockedAction;
                Boolean slideShowPanorama = lockedAction == Actions.SlideShowPanorama;
                Boolean panSurfing = (lockedAction == Actions.PanoramaSurfRun && !runSlideShow) || lockedAction == Actions.PanSurfRun
                    || lockedAction == Actions.PanSurfKeyboardInit
                    || (lockedAction == Actions.SelectRectOrPanSurfRun && !isSelectRectNotPanSurf);
                Boolean selectRect = lockedAction == Actions.ZoomSelectRectOriginRun
                    || (lockedAction == Actions.SelectRectOrPanSurfRun && isSelectRectNotPanSurf);
                Boolean panning = lockedAction == Actions.PanFreehand || lockedAction == Actions.PanScrollbar
                                  || (lockedAction == Actions.ZoomSmoothOrPanScrollbarRun && !isZoomSmooth) 
                                  || (lockedAction == Actions.ZoomSmoothOrPanFreehandRun && !isZoomSmooth)
                                  || (lockedAction == Actions.InstantZoomThenPanKeyboard)
                                  || (lockedAction == Actions.InstantZoomThenPanRun);
                Boolean zooming = (lockedAction == Actions.ZoomSmoothRun) || (lockedAction == Actions.ZoomSmoothKeyboard)
                                  || (lockedAction == Actions.ZoomSmoothOrPanScrollbarRun && isZoomSmooth)
                                  || (lockedAction == Actions.ZoomSmoothOrPanFreehandRun && isZoomSmooth);

                // For every lock without edge behaviour the remembered steps are cleared.
                if (!panning && !selectRect && !zooming)
                    ResetMouseLastDiff();

                // Axes off the edge get a zero step here; on the edge the remembered step is used.
                HitBorder hitBorder = selectRect ? MouseHitWindowBorder(0) : MouseHitScreenBorder(0);
                hitBorder.xDiff = hitBorder.xAtBorder ? xLastDiff : 0;
                hitBorder.yDiff = hitBorder.yAtBorder ? yLastDiff : 0;

                if (slideShowPanorama)
                {
                    PanoramaSlideShow();
                }
                else if (panSurfing)
                {
                    PanScrollSurfing();
                }
                else if (selectRect)
                {
                    ZoomSelectRectRun(hitBorder);
                }
                else if (panning && hitBorder.atBorder)
                {
                    if (lockedAction == Actions.PanScrollbar || lockedAction == Actions.ZoomSmoothOrPanScrollbarRun
                        || lockedAction == Actions.InstantZoomThenPanKeyboard || lockedAction == Actions.InstantZoomThenPanRun)
                        PanScrollbarsAtCursor(hitBorder);
                    else
                        PanFreehandPixel(hitBorder);
                }
                else if (zooming && hitBorder.yAtBorder)
                {
                    ZoomSmooth(hitBorder);
                }
            }
            #endregion


            #endregion scrollZoom border 

            #region scroll and zoom speeds

            /// <summary>
            /// Sets the scrollbar arrow step from the pan speed setting. Example: 60 Hz and 10
            /// animation frames give 6 render cycles per step, so a speed of 600 becomes a step of
            /// 100.
            /// </summary>
            public void SetArrowScrollSpeed()
            {
                int animFrameCount;
                CurveSpeed.GetFrameCountCurve(EnumCurveSpeed.ScrollbarScrollStep, out animFrameCount);
                double renderFrameCount = (double)CurveSpeed.RefreshRate / (double)animFrameCount; // mostly whole number

                double speed = (double)Properties.Settings.Default.PanoramaSurfingSpeed;
                double step = speed / renderFrameCount;

                xDim.SmallChange = step;
                yDim.SmallChange = step;
            }

            /// <summary>
            /// Per-press scroll distance from the system key-repeat setting (0..31): 0 gives a
            /// divisor of 2.5 and 31 gives 30, so a speed setting of 600 yields 240 down to 20.
            /// </summary>
            private double GetKeyboardScrollSpeed()
            {
                double kpSpeed = (double)SystemInformation.KeyboardSpeed;
                double kpStep = ((kpSpeed / 31.0) * 27.5) + 2.5;
                double speed = (double)Properties.Settings.Default.PanoramaSurfingSpeed;
                return speed / kpStep;
            }

            /// <summary>
            /// Maps the sensitivity setting S to 0.6 × S + 20, e.g. 100 gives 80; the result is
            /// both added (divided by 20) to the distance and used as the divisor in
            /// PanSurfingPixelSpeed.
            /// </summary>
            private double PanSurfingMouseSensivity
            {
                get
                {
                    double factor = (double)Properties.Settings.Default.PanSurfingMouseSensivity * 0.002;
                    return factor * 300 + 20;
                }
            }

            /// <summary>
            /// Pixels per render frame for a mouse offset d: zero inside the dead zone, otherwise
            /// (|d| + sensitivity / 20)^1.3 / sensitivity with d's sign, scaled by 60 /
            /// RefreshRate. Example: d = 20, sensitivity 80, 60 Hz: 24^1.3 ≈ 62.3, / 80 ≈ 0.78; at
            /// 120 Hz half that per frame.
            /// </summary>
            private double PanSurfingPixelSpeed(int mouseDiff)
            {
                double pixelSpeed = 0;

                int movingDir = Math.Sign(mouseDiff);
                int distance = mouseDiff * movingDir;

                if (distance > panSurfingDeadZone)
                {
                    double x = (distance) + PanSurfingMouseSensivity / 20;
                    double resultA = Math.Pow(x, panSurfingPow);
                    double resultB = resultA / PanSurfingMouseSensivity * movingDir;

                    pixelSpeed = resultB * 60.0d / (double)CurveSpeed.RefreshRate;
                }

                return pixelSpeed;
            }

            #endregion

            #region Functions
            /// <summary>
            /// Applies the window or full-screen colours and frame style; over-image frames are 1
            /// or 4 pixels thick, while the around-image frame is passed on separately because it
            /// affects fitting.
            /// </summary>
            private void SetFrameRenderColors()
            {
                EnumImageFrame imgFrame;

                if (FullScreenMode)
                {
                    SetBackground(Properties.Settings.Default.FullscreenBackColor);
                    SetFrameColor(Properties.Settings.Default.FullscreenFrameColor);

                    imgFrame = (EnumImageFrame)Properties.Settings.Default.ImageFrameFullscreenIndex;
                }
                else
                {
                    SetBackground(Properties.Settings.Default.BackgroundColor);
                    SetFrameColor(Properties.Settings.Default.FrameColor);

                    imgFrame = (EnumImageFrame)Properties.Settings.Default.ImageFrameIndex;
                }

                int thickFrameOverImgSize = 0;
                if (imgFrame == EnumImageFrame.OverImage)
                {
                    thickFrameOverImgSize = 1;
                }
                else if (imgFrame == EnumImageFrame.ThickOverImage)
                {
                    thickFrameOverImgSize = 4;
                }

                DrawImageFrame(imgFrame == EnumImageFrame.AroundImage, thickFrameOverImgSize);
            }

            /// <summary>
            /// Stores the frame options and, after Init, re-fits a fitted view since the frame
            /// setting is given to viewCore; any other zoom is re-clamped.
            /// </summary>
            private void DrawImageFrame(bool drawFrameAroundImage, int thickFrameOverImage)
            {
                RenderFrameAroundImage = drawFrameAroundImage;
                ThickFrameOverImage = thickFrameOverImage;
                if (ready)
                {
                    ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                    viewCore.FitInWindowWithFrame = drawFrameAroundImage;
                    if (z.IsFitInWindow || z.IsFitToWindow)
                    {
                        if (z.IsFitInWindow)
                            FitInWindow(true);
                        else if (z.IsFitToWindow)
                            FitToWindow(EnumZoomMode.Stay, true);
                    }
                    else
                    {
                        MyZoomFit = ViewCore.ClampZoom(z.Zoom);
                    }
                }
            }

            #endregion

            #region public

            /// <summary>
            /// Reads the user settings into the view: colours and frame, texture filtering, zoom
            /// step percentage and direction, the three zoom modes from their indexes (unlisted
            /// indexes give KeepCurrent) and the zoom step mode. Returns at once before Init.
            /// </summary>
            public void ApplySettings()
            {
                if (!ready)
                    return;

                SetFrameRenderColors();

                TexIsMipMap = Properties.Settings.Default.EnableMipmapping;
                TexMagFilter = Properties.Settings.Default.EnableMagFilter;
                zoomSteps.SetPercentage((int)Properties.Settings.Default.ZoomStepsPercentage);
                zoomSteps.InvertSign = Properties.Settings.Default.InvertWheelZoomSteps;
                TexLodBias = (double)Properties.Settings.Default.LodBias;

                switch (Properties.Settings.Default.InstantZoomIndex)
                {
                    case 0:
                        InstantZoomMode = EnumZoomMode.ToCenter;
                        break;
                    case 1:
                        InstantZoomMode = EnumZoomMode.AtCursor;
                        break;
                    case 2:
                        InstantZoomMode = EnumZoomMode.Stay;
                        break;
                    default:
                        InstantZoomMode = EnumZoomMode.KeepCurrent;
                        break;
                }

                switch (Properties.Settings.Default.ZoomStepsIndex) // instant - wheel
                {
                    case 0:
                        ZoomStepZoomMode = EnumZoomMode.ToCenter;
                        break;
                    case 1:
                        ZoomStepZoomMode = EnumZoomMode.AtCursor;
                        break;
                    case 2:
                        ZoomStepZoomMode = EnumZoomMode.Stay;
                        break;
                    default:
                        ZoomStepZoomMode = EnumZoomMode.KeepCurrent;
                        break;
                }

                switch (Properties.Settings.Default.Zoom100FitToIndex)
                {
                    case 0:
                        Zoom100FitToMode = EnumZoomMode.ToCenter;
                        break;
                    case 1:
                        Zoom100FitToMode = EnumZoomMode.AtCursor;
                        break;
                    case 2:
                        Zoom100FitToMode = EnumZoomMode.Stay;
                        break;
                    case 3:
                        Zoom100FitToMode = EnumZoomMode.LikeInstantZoom;
                        break;
                    default:
                        Zoom100FitToMode = EnumZoomMode.KeepCurrent;
                        break;
                }

                ZoomStepMode = Properties.Settings.Default.ZoomStepsRelative ? EnumZoomStepMode.ImageScale : EnumZoomStepMode.FixedScale;

                SaveRenderImageProperty(lastRenderImageProperty);
                Invalidate();
            }

            /// <summary>
            /// Backing field of MyZoomFit, the target zoom.
            /// </summary>
            double myZoom = 1.0;

            /// <summary>
            /// One-time setup; call after the control is placed on its MainForm, since mf is taken
            /// from TopLevelControl. Animators are sized from the transform arrays, ViewCore is
            /// built on the scrollbars, ready is set before ApplySettings (which otherwise returns
            /// early), and borderTimer must exist before SpeedRefreshrate sets its interval. The
            /// other three timers fire once per Start.
            /// </summary>
            public void Init(KeyMouseMap keyMouseMap)
            {


                animZoom = new Animate(scaleXY.Length);
                animTransX = new Animate(transX.Length);
                animTransY = new Animate(transY.Length);
                animX = animTransX;
                animY = animTransY;
                animRotateZ = new Animate(rotateZ.Length);
                animSelection = new Animate(selectRect.animChange.Length);
                animFrameSelection = new Animate(selectRect.animFrameChange.Length);
                this.keyMouseMap = keyMouseMap;
                this.keyMouseMap.Enable = true;

                mouseCurrent = new MyMousePos();
                mouseStart = new MyMousePos();
                mouseLast = new MyMousePos();

                selectScale = new SelectScale();

                mf = (MainForm)this.TopLevelControl;

                hScrollBar1.SetDefaultSize();
                vScrollBar1.SetDefaultSize();
                viewCore = new ViewCore(hScrollBar1, vScrollBar1);
                xDim = viewCore.xDim;
                yDim = viewCore.yDim;

                viewCore.Reset();
                ResetRotateAngle(0);

                hScrollBar1.Scroll += new ScrollEventHandler(ScrollBar_Scroll);
                vScrollBar1.Scroll += new ScrollEventHandler(ScrollBar_Scroll);
                zoomSteps = new ZoomSteps();
                ready = true;
                ApplySettings();
                enableSaveRenderImageProperty = true;
                enableApplyRenderImageProperty = true;

                borderTimer = new System.Timers.Timer();
                borderTimer.Elapsed += new System.Timers.ElapsedEventHandler(BorderTimer_Elapsed);
                SpeedRefreshrate();

                panoramaLoadTimer = new System.Timers.Timer();
                panoramaLoadTimer.AutoReset = false;
                panoramaLoadTimer.Elapsed += new System.Timers.ElapsedEventHandler(panoramaLoadTimer_Elapsed);
                slideShowPanoramaTimer = new System.Timers.Timer();
                slideShowPanoramaTimer.AutoReset = false;
                slideShowPanoramaTimer.Elapsed += new System.Timers.ElapsedEventHandler(slideShowTimer_Elapsed);
                cursorHideTimer = new System.Timers.Timer();
                cursorHideTimer.AutoReset = false;
                cursorHideTimer.Elapsed += new System.Timers.ElapsedEventHandler(cursorHideTimer_Elapsed);
                scrollbarArrowSize = SystemInformation.VerticalScrollBarArrowHeight;
            }

            #region pan surfing
            /// <summary>
            /// Fires once after the post-load delay and starts automatic panorama surfing on the UI
            /// thread.
            /// </summary>
            private void panoramaLoadTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                panoramaLoadTimerRunning = false;
                if (InvokeRequired)
                {
                    Invoke((System.Windows.Forms.MethodInvoker)delegate { 
                        PanoramaSurfInit(true); 
                    });
                }
                else
                {
                    PanoramaSurfInit(true);
                }
            }

            #endregion

            System.Timers.Timer slideShowPanoramaTimer;
            System.Timers.Timer cursorHideTimer;
            System.Timers.Timer panoramaLoadTimer;

            bool panoramaLoadTimerRunning = false;
            System.Timers.Timer borderTimer;
            private int scrollbarArrowSize;
            int rotateAngle;

            private KeyMouseMap keyMouseMap;
            private MainForm mf;

            public ViewCore viewCore;
            public ZoomSteps zoomSteps;
            private ViewCore1D xDim;
            private ViewCore1D yDim;
            private Boolean ready = false;

            #region own res managment
            private Boolean resizeLoop;                     // whole operation
            private Boolean blockResizeAction;              // during rotation + fullscreen
            private Boolean twinScreenMode;
            private Boolean fullScreenMode = false;
            private Boolean fullScreenExcludeTaskbar = false;
            private Boolean toggleFullscreenRunning = false;
            private Boolean fullScreenActionLocked;
            #endregion

            /// <summary>
            /// True during a user resize loop. On leaving it after Init, animation state and
            /// refresh rate are refreshed once and the render state saved, the work OnResize skips
            /// while inside the loop.
            /// </summary>
            public Boolean ResizeLoop
            {
                get
                {
                    return resizeLoop;
                }
                set
                {
                    // if it is shown
                    if (!value && resizeLoop && ready)
                    {
                        InitAnimRendering();
                        SpeedRefreshrate();
                        SaveRenderImageProperty(lastRenderImageProperty);
                    }
                    resizeLoop = value;
                }
            }

            /// <summary>
            /// Write-only; the render state is saved at once, using the edge threshold for the new
            /// value (1.0 while blocked, 2.0 otherwise).
            /// </summary>
            public Boolean BlockResizeAction
            {
                set
                {
                    blockResizeAction = value;
                    SaveRenderImageProperty(lastRenderImageProperty);
                }
                // no get {}. because this is shared event value. it is NOT stored
            }

            /// <summary>
            /// On resize the held action is released (not while blocked, and during a slide show
            /// only inside a resize loop); then, outside a full-screen toggle, the last saved zoom
            /// and centre are reapplied to the new size. Outside a resize loop the animation state
            /// is reset and the state saved again.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                if (!ready)
                    return;
                if (keyMouseMap.ActionIsLocked
                    && !blockResizeAction)
                {
                    // hides thumb panel during slideshow
                    if (!runSlideShow || resizeLoop)
                        DoActions(keyMouseMap.ReleaseLockedAction());
                }

                if (!toggleFullscreenRunning)
                {
                    ApplyRenderImageProperty(lastRenderImageProperty, null);

                    if (!resizeLoop)
                    {
                        InitAnimRendering();
                        SpeedRefreshrate();
                        SaveRenderImageProperty(lastRenderImageProperty);
                    }
                }
            }

            /// <summary>
            /// Ends a slide show on resize, except during a full-screen toggle or in twin-screen
            /// mode.
            /// </summary>
            public void ResizeStopSlideShow()
            {
                if (!toggleFullscreenRunning
                    && runSlideShow
                    && !TwinScreenMode)
                    DoActions(keyMouseMap.ReleaseLockedAction());
            }


            public Boolean TwinScreenMode
            {
                get
                {
                    return twinScreenMode;
                }
                set
                {
                    twinScreenMode = value;
                }
            }

            /// <summary>
            /// Get or set the Fulscreen Flag for this View
            /// </summary>
            public Boolean FullScreenMode
            {
                get
                {
                    return fullScreenMode;
                }
                set
                {
                    fullScreenMode = value;
                }
            }

            public Boolean FullScreenExcludeTaskbar
            {
                get
                {
                    return fullScreenExcludeTaskbar;
                }
            }



            /// <summary>
            /// In full screen Escape releases a held action and leaves full screen; in a window it
            /// releases a held action, or closes the form when nothing is held.
            /// </summary>
            public void DoEscape()
            {
                if (FullScreenMode)
                {
                    if (keyMouseMap.ActionIsLocked)
                    {
                        DoActions(keyMouseMap.ReleaseLockedAction());
                    }
                    DoActions(Actions.ToggleFullScreen);
                }
                else
                {
                    if (keyMouseMap.ActionIsLocked)
                    {
                        DoActions(keyMouseMap.ReleaseLockedAction());
                    }
                    else
                    {
                        mf.Close();
                    }                   
                }
            }

            #region fullscreen
            /// <summary>
            /// Switches full screen. Saving and applying the render state are turned off while the
            /// form rearranges its controls, so resizes in between cannot overwrite the stored zoom
            /// and centre; afterwards the state is applied once to the final size, animations
            /// reset, the refresh rate re-read and keyMouseMap reset.
            /// </summary>
            public void ToggleFullScreen()
            {
                toggleFullscreenRunning = true;
                enableSaveRenderImageProperty = false;
                enableApplyRenderImageProperty = false;

                if (!FullScreenMode)
                {
                    FullScreenMode = true;
                    SetFrameRenderColors();
                    mf.FreeControls();
                    viewCore.ScrollbarsPotentialVisible = false;
                    fullScreenActionLocked = false;
                }
                else
                {
                    FullScreenMode = false;
                    SetFrameRenderColors();
                    viewCore.ScrollbarsPotentialVisible = true;
                    mf.EmbedControls();
                }

                enableSaveRenderImageProperty = true;
                enableApplyRenderImageProperty = true;
                ApplyRenderImageProperty(lastRenderImageProperty, null);
                InitAnimRendering();
                SpeedRefreshrate();
                SaveRenderImageProperty(lastRenderImageProperty);
                keyMouseMap.Reset(true);
                mf.ReassignFocus();
                toggleFullscreenRunning = false;
                Invalidate();
            }

            /// <summary>
            /// Shows full-screen edge panels by cursor position: the right or bottom zone shows
            /// scrollbars, otherwise the thumbnail panel, icon strip or status strip under the
            /// cursor; leaving all zones hides them. While an action runs outside a slide show the
            /// panels stay as they are until the cursor leaves all zones. A hit size of 0 keeps
            /// everything hidden.
            /// </summary>
            protected void BorderPopupDispatch()
            {
                if (!FullScreenMode)
                    return;

                if (Properties.Settings.Default.FullscreenPopupHitsize == 0)
                {
                    ScrollbarStatusPopupHide();
                    mf.HideThumbView();
                    mf.HideIconStrip();
                    mf.HideStatusStrip();
                    fullScreenActionLocked = false;
                    SaveRenderImageProperty(lastRenderImageProperty);
                    return;
                }

                bool hitStatusStrip;
                bool hitIconStrip = mf.CursorHitIconStatusStrip(out hitStatusStrip);
                bool hitThumbPanel = mf.CursorHitPanelThumb();
                // The zone width is the hit-size setting capped by the scrollbar's size, e.g. a
                // setting of 40 with a 17-pixel bar gives 17.
                bool hitRightBorder = mouseCurrent.X >= this.Width - Math.Min(Properties.Settings.Default.FullscreenPopupHitsize, vScrollBar1.Width);
                bool hitBottomBorder = mouseCurrent.Y >= this.Height - Math.Min(Properties.Settings.Default.FullscreenPopupHitsize, hScrollBar1.Height);

                bool actionActive = keyMouseMap.GetLockedAction != Actions.None || actions != Actions.None;
                // Sticky: once an action is active the flag stays set until cleared below or by
                // the popup methods; during a slide show it is always false.
                fullScreenActionLocked = (fullScreenActionLocked || actionActive) && !SlideShowActive;

                if (!hitThumbPanel && !hitRightBorder && !hitBottomBorder && !hitIconStrip && !hitStatusStrip)
                {
                    ScrollbarStatusPopupHide();
                    mf.HideThumbView();
                    mf.HideIconStrip();
                    mf.HideStatusStrip();
                    fullScreenActionLocked = false;
                }
                else if (!fullScreenActionLocked)
                {
                    if (hitRightBorder || hitBottomBorder)
                    {
                        mf.HideThumbView();
                        mf.HideIconStrip();
                        mf.HideStatusStrip();
                        ScrollbarStatusPopupShow(hitRightBorder, hitBottomBorder);
                    }
                    else if (hitThumbPanel)
                    {
                        ScrollbarStatusPopupHide();
                        mf.HideIconStrip();
                        mf.HideStatusStrip();
                        mf.ShowThumbView();
                    }
                    else if (hitIconStrip || hitStatusStrip)
                    {
                        ScrollbarStatusPopupHide();
                        mf.HideThumbView();
                        if (hitIconStrip && !hitStatusStrip)
                        {
                            mf.HideStatusStrip();
                            mf.ShowIconStrip();
                        }
                        else if (!hitIconStrip && hitStatusStrip)
                        {
                            mf.HideIconStrip();
                            mf.ShowStatusStrip();
                        }
                        else if (hitIconStrip && hitStatusStrip)
                        {
                            mf.ShowIconStrip();
                            mf.ShowStatusStrip();
                        }
                    }
                }
                SaveRenderImageProperty(lastRenderImageProperty);
            }

            /// <summary>
            /// Hides full-screen scrollbars while keeping the view in place: anchor with Stay,
            /// change the viewport, reapply, then animate the shift, following a running zoom's
            /// speed. Assigning MyZoomFit to itself reapplies the scale and raises ZoomChanged.
            /// </summary>
            protected void ScrollbarStatusPopupHide()
            {
                if (!FullScreenMode)
                    return;

                fullScreenActionLocked = false;
                if (viewCore.ScrollbarsPotentialVisible)
                {
                    bool zoomRunning = animZoom.IsRunning();
                    xDim.InitZoomMode(0d, EnumZoomMode.Stay);
                    yDim.InitZoomMode(0d, EnumZoomMode.Stay);
                    viewCore.ScrollbarsPotentialVisible = false;
                    xDim.ApplyZoomMode();
                    yDim.ApplyZoomMode();
                    if (!zoomRunning)
                    {
                        animX.DoitKeepSpeed(EnumCurveSpeed.ScrollBarShowHide);
                        animY.DoitKeepSpeed(EnumCurveSpeed.ScrollBarShowHide);
                        Invalidate();
                    }
                    else
                    {
                        AnimXYKeepZoom(EnumCurveSpeed.ScrollBarShowHide);
                    }
                }
                MyZoomFit = MyZoomFit;
            }

            /// <summary>
            /// Shows a scrollbar only if the hit side needs one: visibility is queried with bars
            /// allowed, then kept only for a right hit with a needed vertical bar and overflow on
            /// y, or a bottom hit with a needed horizontal bar and overflow on x.
            /// </summary>
            protected void ScrollbarStatusPopupShow(bool hitRightBorder, bool hitBottomBorder)
            {
                if (!FullScreenMode)
                    return;

                fullScreenActionLocked = false;
                if (!viewCore.ScrollbarsPotentialVisible)
                {
                    xDim.InitZoomMode(0d, EnumZoomMode.Stay);
                    yDim.InitZoomMode(0d, EnumZoomMode.Stay);
                    bool xVisible;
                    bool yVisible;
                    bool xImageInWindow = xDim.ImageInWindow;
                    bool yImageInWindow = yDim.ImageInWindow;
                    viewCore.ScrollbarsPotentialVisible = true;
                    viewCore.Visibility(true, out xVisible, out yVisible);
                    viewCore.ScrollbarsPotentialVisible = (hitRightBorder && yVisible && !yImageInWindow)
                        || (hitBottomBorder && xVisible && !xImageInWindow);
                    if (viewCore.ScrollbarsPotentialVisible)
                    {
                        xDim.ApplyZoomMode();
                        yDim.ApplyZoomMode();
                        if (!animZoom.IsRunning())
                        {
                            animX.DoitKeepSpeed(EnumCurveSpeed.ScrollBarShowHide);
                            animY.DoitKeepSpeed(EnumCurveSpeed.ScrollBarShowHide);
                            Invalidate();
                        }
                        else
                        {
                            AnimXYKeepZoom(EnumCurveSpeed.ScrollBarShowHide);
                        }
                    }
                }
                MyZoomFit = MyZoomFit;
            }

            /// <summary>
            /// Reads the refresh rate of the screen showing the largest part of the control and
            /// derives the border timer interval and scroll steps. Example: 60 Hz gives 1000 / 60 =
            /// 16 ms by integer division, 144 Hz gives 6 ms. Returns early before Init, at zero
            /// size, or when no screen intersects.
            /// </summary>
            public void SpeedRefreshrate()
            {
                if (!ready || this.Width < 1 || this.Height < 1)
                    return;

                int maxArea = 0;
                Screen bestScreen = null;
                foreach (Screen screen in Screen.AllScreens)
                {
                    Rectangle viewRect = this.RectangleToScreen(this.Bounds);
                    if (screen.Bounds.IntersectsWith(viewRect))
                    {
                        viewRect.Intersect(screen.Bounds);
                        int area = viewRect.Width * viewRect.Height;
                        if (area > maxArea)
                        {
                            maxArea = area;
                            bestScreen = screen;
                        }
                    }
                }

                if (bestScreen == null)
                    return;

                int refreshRate = WinAPI.GetRefreshRate(bestScreen.DeviceName);
                CurveSpeed.RefreshRate = refreshRate;
                borderTimer.Interval = 1000 / refreshRate;
                SetArrowScrollSpeed();
            }
            #endregion

            #region rendering
            /// <summary>
            /// Computes target scale and translation into scaleXY, transX and transY from the dims.
            /// For 90 and 270 the dims feed the opposite slots, and the ±1 argument gives each
            /// axis's direction under the rotation.
            /// </summary>
            public void RotateScaleTrans2D()
            {
                switch (rotateAngle % 360)
                {
                    case 90:
                        yDim.ScaleTransGL(rotateAngle, 1, out scaleXY[0], out transX[0]);
                        xDim.ScaleTransGL(rotateAngle, -1, out scaleXY[1], out transY[0]);
                        break;
                    case 180:
                        xDim.ScaleTransGL(rotateAngle, -1, out scaleXY[0], out transX[0]);
                        yDim.ScaleTransGL(rotateAngle, -1, out scaleXY[1], out transY[0]);
                        break;
                    case 270:
                        yDim.ScaleTransGL(rotateAngle, -1, out scaleXY[0], out transX[0]);
                        xDim.ScaleTransGL(rotateAngle, 1, out scaleXY[1], out transY[0]);
                        break;
                    default:
                        xDim.ScaleTransGL(rotateAngle, 1, out scaleXY[0], out transX[0]);
                        yDim.ScaleTransGL(rotateAngle, 1, out scaleXY[1], out transY[0]);
                        break;
                }
            }

            /// <summary>
            /// Inverse of RotateScaleTrans2D: reads the current, possibly interpolated, arrays back
            /// into view positions and zoom. The zoom is the x scale divided by xDim's image size,
            /// e.g. 1500 / 3000 = 0.5.
            /// </summary>
            public void RotateScaleTrans2DInverse(out double xViewPos, out double yViewPos, out double xyZoom)
            {
                double xScale;
                double yScale;
                int angle = rotateAngle % 360;
                switch (angle)
                {
                    case 90:
                        yDim.ScaleTransGLInverse(angle, 1, scaleXY[0], transX[0], out yScale, out yViewPos);
                        xDim.ScaleTransGLInverse(angle, -1, scaleXY[1], transY[0], out xScale, out xViewPos);
                        break;
                    case 180:
                        xDim.ScaleTransGLInverse(angle, -1, scaleXY[0], transX[0], out xScale, out xViewPos);
                        yDim.ScaleTransGLInverse(angle, -1, scaleXY[1], transY[0], out yScale, out yViewPos);
                        break;
                    case 270:
                        yDim.ScaleTransGLInverse(angle, -1, scaleXY[0], transX[0], out yScale, out yViewPos);
                        xDim.ScaleTransGLInverse(angle, 1, scaleXY[1], transY[0], out xScale, out xViewPos);
                        break;
                    default:
                        xDim.ScaleTransGLInverse(angle, 1, scaleXY[0], transX[0], out xScale, out xViewPos);
                        yDim.ScaleTransGLInverse(angle, 1, scaleXY[1], transY[0], out yScale, out yViewPos);
                        break;
                }
                xyZoom = xScale / xDim.ImageSize;
            }

            /// <summary>
            /// Converts a selection point for the current rotation; angles other than 90, 180 and
            /// 270 leave it unchanged.
            /// </summary>
            protected void RotateSelectPos(ref double xImagePos, ref double yImagePos)
            {
                double xPos = xImagePos;
                double yPos = yImagePos;
                double xToYRatio = (double)xDim.ImageSize / (double)yDim.ImageSize;
                double yToXRatio = (double)yDim.ImageSize / (double)xDim.ImageSize;
                switch (rotateAngle % 360)
                {
                    case 90:
                        xImagePos = yPos * xToYRatio;
                        yImagePos = yDim.ImageSize - xPos * yToXRatio;
                        break;
                    case 180:
                        xImagePos = xDim.ImageSize - xPos;
                        yImagePos = yDim.ImageSize - yPos;
                        break;
                    case 270:
                        xImagePos = xDim.ImageSize - yPos * xToYRatio;
                        yImagePos = xPos * yToXRatio;
                        break;
                }
            }

            /// <summary>
            /// Undoes a forward rotation by rotating forward by the rest of the full turn, e.g. 90
            /// becomes 270; 0 becomes 360, which the switch reduces back to 0.
            /// </summary>
            protected void ReverseRotateNormPos(int angle, ref double xNormPos, ref double yNormPos)
            {
                angle %= 360;
                ForwardRotateNormPos(360 - angle, ref xNormPos, ref yNormPos);
            }

            /// <summary>
            /// Rotates a normalized point within the unit square: 90 maps (x, y) to (1 − y, x),
            /// e.g. (0.2, 0.7) to (0.3, 0.2), and 270 maps it back. Any other remainder, including
            /// 0 or a negative one, leaves the point unchanged.
            /// </summary>
            protected void ForwardRotateNormPos(int angle, ref double xNormPos, ref double yNormPos)
            {
                double xPos = xNormPos;
                double yPos = yNormPos;
                switch (angle % 360)
                {
                    case 90:
                        xNormPos = 1d - yPos;
                        yNormPos = xPos;
                        break;
                    case 180:
                        xNormPos = 1d - xPos;
                        yNormPos = 1d - yPos;
                        break;
                    case 270:
                        xNormPos = yPos;
                        yNormPos = 1d - xPos;
                        break;
                }
            }

            /// <summary>
            /// Starts the zoom and both pan animators with one curve; DontFrames skips the repaint
            /// request.
            /// </summary>
            public void AnimXYZoom(EnumCurveSpeed speed)
            {
                if (!ready)
                    return;

                animZoom.Doit(speed);
                animX.Doit(speed);
                animY.Doit(speed);
                if (speed != EnumCurveSpeed.DontFrames)
                    Invalidate();
            }

            /// <summary>
            /// Same, replacing zoom-in curves by their zoom-out counterparts when isZoomOut;
            /// returns the curve used.
            /// </summary>
            public EnumCurveSpeed AnimXYZoom(EnumCurveSpeed speed, Boolean isZoomOut)
            {
                EnumCurveSpeed usedSpeed = EnumCurveSpeed.DontFrames;
                if (!ready)
                    return usedSpeed;

                if (isZoomOut)
                {
                    if (speed == EnumCurveSpeed.ZoomStepIn)
                        usedSpeed = EnumCurveSpeed.ZoomStepOut;
                    else if (speed == EnumCurveSpeed.SmoothZoomIn)
                        usedSpeed = EnumCurveSpeed.SmoothZoomOut;
                    else if (speed == EnumCurveSpeed.InstantZoomThenPanInOut)
                        usedSpeed = EnumCurveSpeed.InstantZoomThenPanOut;
                    else
                        usedSpeed = EnumCurveSpeed.ZoomOut;
                }
                else
                {
                    usedSpeed = speed;
                }

                animZoom.Doit(usedSpeed);
                animX.Doit(usedSpeed);
                animY.Doit(usedSpeed);

                if (speed != EnumCurveSpeed.DontFrames)
                    Invalidate();
                return usedSpeed;
            }

            /// <summary>
            /// Restarts the pan animators with the speed the zoom animator reports, so pans follow
            /// a running zoom.
            /// </summary>
            public void AnimXYKeepZoom(EnumCurveSpeed speed)
            {
                if (!ready)
                    return;

                speed = animZoom.DoitKeepSpeed(speed);
                animX.Doit(speed);
                animY.Doit(speed);
            }

            private Boolean AnimXYIsRunning()
            {
                return animX.IsRunning() || animY.IsRunning();
            }

            private Boolean AnimXYZoomIsRunning()
            {
                return animZoom.IsRunning() || animX.IsRunning() || animY.IsRunning();
            }

            public Boolean AnimIsRunning()
            {
                return animZoom.IsRunning() || animX.IsRunning() || animY.IsRunning()
                    || animRotateZ.IsRunning() || animSelection.IsRunning() || animFrameSelection.IsRunning();
            }

            /// <summary>
            /// Resets every animator to the current targets and clears selection overlays, fade
            /// handlers and drag flags; used after loads, resizes and full-screen changes.
            /// </summary>
            public void InitAnimRendering()
            {
                RotateScaleTrans2D();
                animZoom.Reset(scaleXY);
                animTransX.Reset(transX);
                animTransY.Reset(transY);
                rotateZ[ROTATE] = rotateAngle;
                animRotateZ.Reset(rotateZ);

                if (selectRect.animRender)
                {
                    animSelection.Finished -= new AnimateEventHandler(SelectAnimFinished);
                    if (animRenderEventCount > 0)
                        animRenderEventCount--;
                }
                if (selectRect.animFrameRender)
                {
                    animFrameSelection.Finished -= new AnimateEventHandler(SelectAnimFrameFinished);
                    if (animFrameRenderEventCount > 0)
                        animFrameRenderEventCount--;
                }
                selectRect.lineFrameRender = true;
                selectRect.animRender = false;
                selectRect.animFrameRender = false;
                selectRect.animChange[IMAGE_MOD] = 1.0;
                selectRect.animChange[IMAGE_ADD] = 0.0;
                selectRect.animChange[SELECT_MOD] = 1.0;
                selectRect.animChange[SELECT_ADD] = 0.0;
                selectRect.animFrameChange[FRAME_RED] = clearR;
                selectRect.animFrameChange[FRAME_GREEN] = clearG;
                selectRect.animFrameChange[FRAME_BLUE] = clearB;
                animSelection.Reset(selectRect.animChange);
                animFrameSelection.Reset(selectRect.animFrameChange);

                ResetMyMousePos();
                InstantZoomClickActive = false;
                isZoomSmooth = false;
                isSelectRectNotPanSurf = false;
                mouseWheelScrollAttempts = 0;
            }

            private void UpdateScrollbars()
            {
                xDim.UpdateScrollbar();
                yDim.UpdateScrollbar();
            }

            /// <summary>
            /// Draws one frame: clear, compute targets, replace each array with its animator's
            /// interpolated value, set texture filtering, then draw the selection shading, the
            /// image and the selection background before swapping buffers. At exactly 100% zoom
            /// with no pan animation the magnification filter is switched off; otherwise it follows
            /// the setting.
            /// </summary>
            public void RenderImage()
            {
                OpenGL.gl.Clear(16640); // color and depth buffer bits
                RotateScaleTrans2D();
                scaleXY = animZoom.Interpolate(scaleXY);
                transX = animTransX.Interpolate(transX);
                transY = animTransY.Interpolate(transY);
                rotateZ = animRotateZ.Interpolate(rotateZ);
                selectRect.animChange = animSelection.Interpolate(selectRect.animChange);
                selectRect.animFrameChange = animFrameSelection.Interpolate(selectRect.animFrameChange);

                if ((float)MyZoomFit == 1f && !AnimXYIsRunning())
                {
                    if (TexMagFilter)
                    {
                        TexMagFilter = false;
                        SetMagTextureFilter();
                    }
                }
                else if (TexMagFilter != Properties.Settings.Default.EnableMagFilter)
                {
                    TexMagFilter = Properties.Settings.Default.EnableMagFilter;
                    SetMagTextureFilter();
                }

                SetOrthoViewport();
                DrawSelectRectImage();
                DrawCurrentImage();
                DrawSelectRectBackground();
                renderingContext.SwapBuffers();
            }

            /// <summary>
            /// Each paint updates the scrollbars, runs the locked-action work, renders, and asks
            /// for another paint while any animation runs, which drives the animation loop. In the
            /// designer only the background is cleared.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                if (this.DesignMode)
                {
                    e.Graphics.Clear(this.BackColor);
                    e.Graphics.Flush();
                    return;
                }
                base.OnPaint(e);
                UpdateScrollbars();
                ScrollZoomBorderDispatch();
                RenderImage();
                if (AnimIsRunning())
                    Invalidate();
            }

            /// <summary>
            /// Size needed to show the whole image at the zoom ViewCore.ClampZoom returns for 0,
            /// plus 2 pixels when an around-image frame is drawn.
            /// </summary>
            public Size ShrinkWrapMyClientSize()
            {
                double zoom = ViewCore.ClampZoom(0d);
                int width = Convert.ToInt32(xDim.ImageSize * zoom);
                int height = Convert.ToInt32(yDim.ImageSize * zoom);
                int frameSize = viewCore.FitInWindowWithFrame ? 2 : 0;
                width += frameSize;
                height += frameSize;
                return new Size(width, height);
            }
            #endregion

            /// <summary>
            /// True between a scroll start and EndScroll, selecting the start, step and end curves.
            /// </summary>
            bool animStartEndScroll = false;
            /// <summary>
            /// Scrollbar moves release held actions and move the view. During a zoom animation only
            /// the change of value is applied, following the zoom's speed; otherwise the new value
            /// is converted to a centre position. Arrow and page clicks animate with the start,
            /// step and end curves, thumb drags with the slider curve.
            /// </summary>
            private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
            {
                if (keyMouseMap.ActionIsLocked)
                {
                    DoActions(keyMouseMap.ReleaseLockedAction());
                }

                ViewCore1D viewCore1D;
                Animate animate;

                if (sender.GetType() == typeof(MyHScrollBar))
                {
                    viewCore1D = xDim;
                    animate = animX;
                }
                else
                {
                    viewCore1D = yDim;
                    animate = animY;
                }

                bool startAnim = true;

                // ganz schwierig! (scrollbar fährt in animX / yloop!)
                if (animZoom.IsRunning())
                {
                    // Values pass through ViewCoreScroll.ConvertDown11 and are floored at 0 before
                    // use.
                    double newPos = ViewCoreScroll.ConvertDown11(e.NewValue);
                    if (newPos < 0) newPos = 0;
                    double oldPos = ViewCoreScroll.ConvertDown11(e.OldValue);
                    double change = newPos - oldPos;

                    viewCore1D.ViewPos += change;

                    startAnim = false;
                    animStartEndScroll = false;
                    AnimXYKeepZoom(EnumCurveSpeed.ZoomInOut);

                }
                else if (e.NewValue != e.OldValue)
                {
                    double offset = 0;
                    offset = ViewCoreScroll.ConvertDown11(e.NewValue);
                    if (offset < 0) offset = 0;
                    viewCore1D.ViewPos = viewCore1D.StartViewToCenter(offset - viewCore1D.ScrollbarOffset);

                }

                if (startAnim)
                {

                    switch (e.Type)
                    {
                        case (ScrollEventType.SmallDecrement):
                        case (ScrollEventType.SmallIncrement):
                        case (ScrollEventType.LargeDecrement):
                        case (ScrollEventType.LargeIncrement):
                            if (!animStartEndScroll)
                            {
                                animate.Doit(EnumCurveSpeed.ScrollbarScrollStart);
                                animStartEndScroll = true;
                            }
                            else
                                animate.Doit(EnumCurveSpeed.ScrollbarScrollStep);
                            break;
                        case (ScrollEventType.ThumbPosition):
                            if (!animate.IsRunning())
                                animate.Doit(EnumCurveSpeed.ScrollbarScroll);
                            break;
                        case (ScrollEventType.ThumbTrack):
                            animate.Doit(EnumCurveSpeed.Slider);
                            break;
                        case (ScrollEventType.First):
                        case (ScrollEventType.Last):
                            animate.Doit(EnumCurveSpeed.ScrollbarScroll);
                            break;
                        case (ScrollEventType.EndScroll):
                            if (animStartEndScroll)
                            {
                                animate.Doit(EnumCurveSpeed.ScrollbarScrollEnd);
                                animStartEndScroll = false;
                            }
                            break;
                        default:
                            break;
                    }
                }

                SaveRenderImageProperty(lastRenderImageProperty);
                this.Invalidate();
            }

            /// <summary>
            /// Wrapper computing the fit info for the current zoom before the edge test.
            /// </summary>
            private ZoomFitEventArgs GetImageAtViewPosEdge(double minLockEdgeRatio, out double normEdgePosX, out double normEdgePosY)
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);

                GetImageAtViewPosEdge(z, minLockEdgeRatio, out normEdgePosX, out normEdgePosY);
                return z;
            }

            /// <summary>
            /// Tells whether the view rests on an end of the overflowing axis: 0 at the low end, 1
            /// at the high end, 0.5 otherwise or when the scaled image is not at least
            /// minLockEdgeRatio times the window. The test sets ViewPos to int.MinValue and
            /// int.MaxValue, checks whether the result is within 0.001 of the original, then
            /// restores it. Example with ratio 2.0: 3000 pixels in a 1200-pixel window (2.5) is
            /// tested, 2000 (1.67) is not.
            /// </summary>
            private void GetImageAtViewPosEdge(ZoomFitEventArgs z, double minLockEdgeRatio, out double normEdgePosX, out double normEdgePosY)
            {
                normEdgePosX = normEdgePosY = 0.5;
                if (this.Width <= 0 || this.Height <= 0 || z.IsFitToWindowNoScrollbars)
                {
                    return;
                }

                double xImageDisplaySizeBlock;
                double yImageDisplaySizeBlock;
                if (z.IsYimageSelected && !z.IsXimageSelected)
                {
                    xImageDisplaySizeBlock = xDim.ScaledImage / (float)this.Width;
                    if ((float)xImageDisplaySizeBlock >= (float)minLockEdgeRatio)
                    {
                        // test whether the view is clamped at the left or right edge
                        double backup = xDim.ViewPos;
                        xDim.ViewPos = int.MinValue;
                        if (Math.Abs(backup - xDim.ViewPos) < 0.001)
                            normEdgePosX = 0;
                        xDim.ViewPos = int.MaxValue;
                        if (Math.Abs(backup - xDim.ViewPos) < 0.001)
                            normEdgePosX = 1;
                        xDim.ViewPos = backup;
                    }

                }
                else if (z.IsXimageSelected && !z.IsYimageSelected)
                {
                    yImageDisplaySizeBlock = yDim.ScaledImage / (float)this.Height;
                    if ((float)yImageDisplaySizeBlock >= (float)minLockEdgeRatio)
                    {
                        double backup = yDim.ViewPos;
                        yDim.ViewPos = int.MinValue;
                        if (Math.Abs(backup - yDim.ViewPos) < 0.001)
                            normEdgePosY = 0;
                        yDim.ViewPos = int.MaxValue;
                        if (Math.Abs(backup - yDim.ViewPos) < 0.001)
                            normEdgePosY = 1;
                        yDim.ViewPos = backup;
                    }
                }
            }

            /// <summary>
            /// Moves to a stored edge on the overflowing axis; 0.5 means no edge.
            /// </summary>
            private void ApplyImageAtViewPosEdge(double normEdgePosX, double normEdgePosY, ZoomFitEventArgs z)
            {
                if (!z.IsFitToWindowNoScrollbars)
                {
                    if (z.IsYimageSelected && !z.IsXimageSelected)
                    {
                        if (normEdgePosX != 0.5)
                            xDim.ViewPosNorm = normEdgePosX;
                    }
                    else if (z.IsXimageSelected && !z.IsYimageSelected)
                    {
                        if (normEdgePosY != 0.5)
                            yDim.ViewPosNorm = normEdgePosY;
                    }
                }
            }

            /// <summary>
            /// True when a stored edge exists on the overflowing axis.
            /// </summary>
            private bool IsImageAtViewPosEdge(double normEdgePosX, double normEdgePosY, ZoomFitEventArgs z)
            {
                if (!z.IsFitToWindowNoScrollbars)
                {
                    if (z.IsYimageSelected && !z.IsXimageSelected)
                    {
                        if (normEdgePosX != 0.5)
                            return true;
                    }
                    else if (z.IsXimageSelected && !z.IsYimageSelected)
                    {
                        if (normEdgePosY != 0.5)
                            return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// True when the current view rests at an end of the overflowing axis, tested with
            /// ratio 1.0.
            /// </summary>
            private Boolean IsPanoramaAtEdge()
            {
                double normEdgePosX;
                double normEdgePosY;
                ZoomFitEventArgs z = GetImageAtViewPosEdge(1.0, out normEdgePosX, out normEdgePosY);
                return IsImageAtViewPosEdge(normEdgePosX, normEdgePosY, z);
            }

            #region last render image properties
            /// <summary>
            /// State saved after most actions and reapplied on resize and full-screen changes; also
            /// the source when the viewing state is applied to a new image.
            /// </summary>
            RenderImageProperty lastRenderImageProperty = new RenderImageProperty();

            /// <summary>
            /// Saves the last state window (just turned in fullscreen), rotation, curr view pos + v zoom
            /// </summary>
            public void SaveRenderImageState(TexImg texImg)
            {
                // Stores the view state per frame of the image, allocating one property per frame
                // on first use. An image loaded as PlayNextImage is marked playing. The stored
                // size and EXIF angle let ApplyRenderImageProperty scale the zoom later.
                RenderImageState state = texImg.renderImageState;
                if (!state.isReady)
                    return;
                if (state.frameArray == null)
                {
                    int length = texImg.IsMultiFrame ? texImg.FrameCount : 1;
                    state.frameArray = new RenderImageProperty[length];
                    for (int i = 0; i < length; i++)
                    {
                        state.frameArray[i] = new RenderImageProperty();
                    }
                }
                if (!state.isPlaying)
                    state.isPlaying = texImg.imageLoad == EnumImageLoad.PlayNextImage;
                state.frameNr = texImg.FrameNumber;
                RenderImageProperty prop = state.GetFrameProperty();
                SaveRenderImageProperty(prop);
                prop.origImageSizeX = texImg.CurrentSize.Width;
                prop.origImageSizeY = texImg.CurrentSize.Height;
                prop.exifRotationAngle = 0;
                if (texImg.exifInfo != null)
                {
                    prop.exifRotationAngle = texImg.exifInfo.RotationAngle;
                }
            }

            private Boolean enableSaveRenderImageProperty = false;

            /// <summary>
            /// Captures window state, normalized centre, rotation, fit info and edge position into
            /// the given property. Skipped at zero size and while ToggleFullScreen has saving
            /// turned off. lastWindowState keeps the previous save, which MyOnMouseUp uses to
            /// detect a window state change.
            /// </summary>
            private void SaveRenderImageProperty(RenderImageProperty renderImageProp)
            {
                if (this.Height <= 0 || this.Width <= 0)
                    return;

                if (!enableSaveRenderImageProperty)
                    return;

                renderImageProp.lastWindowState = renderImageProp.currWindowState;
                renderImageProp.currWindowState = mf.WindowState;

                double normImgCenterX = xDim.GetImagePosAtMouse(xDim.GetCenter()) / xDim.ImageSize;
                double normImgCenterY = yDim.GetImagePosAtMouse(yDim.GetCenter()) / yDim.ImageSize;
                renderImageProp.normPosX = normImgCenterX;
                renderImageProp.normPosY = normImgCenterY;
                renderImageProp.rotateDegree = rotateAngle;

                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                renderImageProp.zoomFit = z;
                double edgeThreshold = blockResizeAction ? 1.0 : 2.0;
                GetImageAtViewPosEdge(z, edgeThreshold, out renderImageProp.normEdgePosX, out renderImageProp.normEdgePosY);

                renderImageProp.isValid = true;
            }

            private Boolean enableApplyRenderImageProperty = false;
            private bool strictLockZoom = false;

            /// <summary>
            /// Strict only when both the flag set by ResetLoadImage and the setting are on.
            /// </summary>
            private bool StrictLockZoom
            {
                get
                {
                    return strictLockZoom && Properties.Settings.Default.StrictLockZoom;
                }
                set
                {
                    strictLockZoom = value;
                }
            }

            /// <summary>
            /// Reapplies a saved view, to the same image after a resize or to another image.
            /// Rotation: the user's own rotation (saved angle minus saved EXIF angle) is added to
            /// the new EXIF angle; e.g. saved 3600180 with EXIF 90 and new EXIF 0 gives 3600090,
            /// read as 90. Zoom: fits stay fits unless strict; a same-shaped image is scaled by the
            /// width ratio; otherwise the zoom is kept. Position: normalized centre, plus a saved
            /// edge.
            /// </summary>
            private void ApplyRenderImageProperty(RenderImageProperty renderImageProp, TexImg texImg)
            {
                if (this.Height <= 0 || this.Width <= 0)
                    return;

                if (!enableApplyRenderImageProperty)
                    return;

                if (!renderImageProp.isValid)
                {
                    return;
                }

                int origWidth;
                int origHeight;
                int surfaceAngle;
                if (texImg == null)
                {
                    origWidth = renderImageProp.origImageSizeX;
                    origHeight = renderImageProp.origImageSizeY;
                    surfaceAngle = renderImageProp.exifRotationAngle;
                }
                else
                {
                    origWidth = texImg.CurrentSize.Width;
                    origHeight = texImg.CurrentSize.Height;
                    surfaceAngle = texImg.exifInfo == null ? 0 : texImg.exifInfo.RotationAngle;
                }

                int effectiveRotationAngle = renderImageProp.rotateDegree - renderImageProp.exifRotationAngle;
                int finalRotateAngle = (surfaceAngle + effectiveRotationAngle) % 360;
                if (finalRotateAngle != 180 && finalRotateAngle != 0)
                {
                    yDim.ImageSize = origWidth;
                    xDim.ImageSize = origHeight;
                    animY = animTransX;
                    animX = animTransY;
                }
                else
                {
                    xDim.ImageSize = origWidth;
                    yDim.ImageSize = origHeight;
                    animX = animTransX;
                    animY = animTransY;
                }
                rotateZ[ROTATE] = ResetRotateAngle(finalRotateAngle);
                SizeRotateChange();

                #region curr zoom applying
                int sizeX;
                int sizeY;
                if (renderImageProp.exifRotationAngle % 180 != 0)
                {
                    sizeX = renderImageProp.origImageSizeY;
                    sizeY = renderImageProp.origImageSizeX;
                }
                else
                {
                    sizeX = renderImageProp.origImageSizeX;
                    sizeY = renderImageProp.origImageSizeY;
                }

                int tsizeX;
                int tsizeY;
                if (surfaceAngle % 180 != 0)
                {
                    tsizeX = origHeight;
                    tsizeY = origWidth;
                }
                else
                {
                    tsizeX = origWidth;
                    tsizeY = origHeight;
                }

                // Zoom muss angepasst werden wenn:
                // das Bild um nur in einer Achse gedreht wird oder
                // wenn sich die Skalierungsachsen im Windowmode zwischen dem öffnen und ende ändern

                double ixFit = (double)sizeX / (double)sizeY;
                double cxFit = (double)tsizeX / (double)tsizeY;

                double diffxFit = cxFit * (double)sizeY;
                double diffyFit = ixFit * (double)tsizeY;

                // Same aspect ratio within tolerance. Example: saved 4000 × 3000 and new 2000 ×
                // 1500 both have ratio 1.333, so noResize is true and the zoom is scaled by 4000 /
                // 2000 = 2; 0.25 becomes 0.5, again showing 1000 pixels across.
                Boolean noResize = Math.Abs(diffxFit - sizeX) < 2.01 && Math.Abs(diffyFit - tsizeX) < 2.01
                    && Math.Abs(cxFit - ixFit) < 0.002;

                ZoomFitEventArgs z = GetZoomFit(renderImageProp.zoomFit.Zoom);

                double to;
                if (!StrictLockZoom && renderImageProp.zoomFit.IsFitInWindow)
                {
                    to = z.ZoomFitIn;
                }
                else if (!StrictLockZoom && renderImageProp.zoomFit.IsFitToWindow)
                {
                    to = z.ZoomFitTo;
                }
                else if (!StrictLockZoom && noResize)
                {
                    double scale = (double)sizeX / (double)tsizeX;
                    to = renderImageProp.zoomFit.Zoom * scale;
                }
                else
                {
                    to = renderImageProp.zoomFit.Zoom;
                }

                MyZoomFit = ViewCore.ClampZoom(to);
                #endregion

                #region viewPos applying
                double xNormImgCenter = renderImageProp.normPosX;
                double yNormImgCenter = renderImageProp.normPosY;
                xDim.ViewPosNorm = xNormImgCenter;
                yDim.ViewPosNorm = yNormImgCenter;
                double xNormEdgePos = renderImageProp.normEdgePosX;
                double yNormEdgePos = renderImageProp.normEdgePosY;
                // The edge is reapplied only for same-shaped images or panorama mode, so a
                // panorama reopens at the end it was left at.
                if (noResize || IsPanoramaOpenImageIndex)
                    ApplyImageAtViewPosEdge(xNormEdgePos, yNormEdgePos, z);
                #endregion
                // Starts the animators with DontFrames and without an Invalidate.
                AnimXYZoom(EnumCurveSpeed.DontFrames);
            }
            #endregion


            public EnumOpenImageZoomIndex SelectedOpenImageIndex
            {
                get
                {
                    return selectedOpenImageZoomIndex;
                }
            }
            /// <summary>
            /// Resolved by SetSelectedOpenImageIndex; fit-in until then.
            /// </summary>
            private EnumOpenImageZoomIndex selectedOpenImageZoomIndex = EnumOpenImageZoomIndex.FitInWindow;

            /// <summary>
            /// Decides whether an image counts as a panorama: fit-to must differ from fit-in, the
            /// overflow at fit-to must reach the percent setting, the aspect ratio the ratio
            /// setting, and the long side the minimum size. Example: 4000 pixels shown at fit-to in
            /// a 1000-pixel window give (4000 − 1000) / 4000 × 100 = 75%.
            /// </summary>
            private Boolean PanoramaModePossible()
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                if (!z.DoesFitToAlmostEqualFitIn && this.Width > 0 && this.Height > 0)
                {
                    double actDisplaySize;
                    double testPercentage;
                    double testImageRatio;
                    Boolean validPercentage;
                    Boolean validImageRatio;
                    Boolean validMinimalDim;
                    if (z.IsXimageSelected)
                    {
                        actDisplaySize = yDim.ImageSize * z.ZoomFitTo;
                        if ((float)actDisplaySize <= (float)this.Height)
                            testPercentage = 0;
                        else
                            testPercentage = (actDisplaySize - this.Height) / actDisplaySize * 100;
                        validPercentage = ((float)testPercentage >= (float)Properties.Settings.Default.PanoramaMinVerticalPercent);
                        testImageRatio = (double)yDim.ImageSize / (double)xDim.ImageSize;
                        validImageRatio = ((float)testImageRatio >= (float)Properties.Settings.Default.PanoramaMinVerticalImageRatio);
                        validMinimalDim = yDim.ImageSize >= Properties.Settings.Default.PanoramaMinDimSize;
                    }
                    else
                    {
                        actDisplaySize = xDim.ImageSize * z.ZoomFitTo;
                        if ((float)actDisplaySize <= (float)this.Width)
                            testPercentage = 0;
                        else
                            testPercentage = (actDisplaySize - this.Width) / actDisplaySize * 100;
                        validPercentage = ((float)testPercentage >= (float)Properties.Settings.Default.PanoramaMinHorizontalPercent);
                        testImageRatio = (double)xDim.ImageSize / (double)yDim.ImageSize;
                        validImageRatio = ((float)testImageRatio >= (float)Properties.Settings.Default.PanoramaMinHorizontalImageRatio);
                        validMinimalDim = xDim.ImageSize >= Properties.Settings.Default.PanoramaMinDimSize;
                    }
                    if (validPercentage && validImageRatio)
                        return validMinimalDim;
                    else
                        return false;
                }
                else
                    return false;
            }

            /// <summary>
            /// Resolves the open zoom and position modes from the settings: before Init, without an
            /// image or for a resource image, fit-in; a possible panorama (unless disabled, and not
            /// animated) switches to panorama mode with the panorama position; FitInWindowLargeOnly
            /// becomes 100% when the fit-in zoom is above 1, otherwise fit-in.
            /// </summary>
            public void SetSelectedOpenImageIndex()
            {
                selectedOpenImageZoomIndex = (EnumOpenImageZoomIndex)Properties.Settings.Default.OpenImageZoomIndex;
                selectedOpenImagePosIndex = (EnumOpenImagePosIndex)Properties.Settings.Default.OpenImagePosIndex;

                if (!ready || currentTexImg == null || currentTexImg.IsFromResource)
                {
                    selectedOpenImageZoomIndex = EnumOpenImageZoomIndex.FitInWindow;
                }
                else
                {
                    EnumOpenImagePanoramaIndex panIndex = (EnumOpenImagePanoramaIndex)Properties.Settings.Default.OpenPanoramaImageIndex;
                    if (panIndex != EnumOpenImagePanoramaIndex.AlwaysUseStandardMode && !currentTexImg.IsAnimated && PanoramaModePossible())
                    {
                        selectedOpenImageZoomIndex = EnumOpenImageZoomIndex.FitToWindowPanorama;
                        selectedOpenImagePosIndex = (EnumOpenImagePosIndex)panIndex;
                    }
                    if (selectedOpenImageZoomIndex == EnumOpenImageZoomIndex.FitInWindowLargeOnly)
                    {
                        ZoomFitEventArgs z = GetZoomFit(1d);
                        if ((float)z.ZoomFitIn > 1)
                        {
                            selectedOpenImageZoomIndex = EnumOpenImageZoomIndex.At100Percent;
                        }
                        else
                        {
                            selectedOpenImageZoomIndex = EnumOpenImageZoomIndex.FitInWindow;
                        }
                    }
                }
            }

            public Boolean IsPanoramaOpenImageIndex
            {
                get
                {
                    return SelectedOpenImageIndex == EnumOpenImageZoomIndex.FitToWindowPanorama;
                }
            }

            #region slide show
            /// <summary>
            /// Pan direction on x for the next panorama image: from Default the open position gives
            /// left or right; any other value is flipped by negating its integer value.
            /// </summary>
            EnumToogleDir ToggleDirX(EnumOpenImagePosIndex openImagePosIndex, EnumToogleDir toogleDir)
            {
                if (toogleDir == EnumToogleDir.Default)
                {
                    switch (openImagePosIndex)
                    {
                        case EnumOpenImagePosIndex.LeftTop:
                        case EnumOpenImagePosIndex.LeftBottom:
                            toogleDir = EnumToogleDir.LeftOrBottom;
                            break;
                        case EnumOpenImagePosIndex.RightTop:
                        case EnumOpenImagePosIndex.RightBottom:
                            toogleDir = EnumToogleDir.RightOrTop;
                            break;
                    }
                }
                else
                {
                    toogleDir = (EnumToogleDir)((int)toogleDir * -1);
                }
                return toogleDir;
            }

            /// <summary>
            /// Same for y: top positions give RightOrTop, bottom positions LeftOrBottom.
            /// </summary>
            EnumToogleDir ToggleDirY(EnumOpenImagePosIndex openImagePosIndex, EnumToogleDir toogleDir)
            {
                if (toogleDir == EnumToogleDir.Default)
                {
                    switch (openImagePosIndex)
                    {
                        case EnumOpenImagePosIndex.LeftTop:
                        case EnumOpenImagePosIndex.RightTop:
                            toogleDir = EnumToogleDir.RightOrTop;
                            break;
                        case EnumOpenImagePosIndex.LeftBottom:
                        case EnumOpenImagePosIndex.RightBottom:
                            toogleDir = EnumToogleDir.LeftOrBottom;
                            break;
                    }
                }
                else
                {
                    toogleDir = (EnumToogleDir)((int)toogleDir * -1);
                }
                return toogleDir;
            }

            /// <summary>
            /// Chooses the start corner for a panorama image. With toggling on during a slide show
            /// or interactive panorama load, the overflowing axis alternates direction between
            /// images; otherwise the setting's corner is used. The x and y directions are combined
            /// back into a corner; directions that form no pair leave the index as given.
            /// </summary>
            private EnumOpenImagePosIndex SlideShowPanToggleDir(EnumOpenImagePosIndex openImagePosIndex)
            {
                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                Boolean toggleDir = Properties.Settings.Default.SlideShowTogglePanDirection
                    && (runSlideShow || IsInteractivePanoramaSlideShow(z));

                EnumToogleDir newTDirX;
                if (z.IsYimageSelected)
                {
                    if (toggleDir)
                    {
                        newTDirX = ToggleDirX(openImagePosIndex, panToggleDirX);
                    }
                    else
                    {
                        newTDirX = ToggleDirX(openImagePosIndex, EnumToogleDir.Default);
                    }
                    panToggleDirX = newTDirX;
                }
                else
                {
                    newTDirX = ToggleDirX(openImagePosIndex, EnumToogleDir.Default);
                }
                EnumToogleDir newTDirY;
                if (z.IsXimageSelected)
                {
                    if (toggleDir)
                    {
                        newTDirY = ToggleDirY(openImagePosIndex, panToggleDirY);
                    }
                    else
                    {
                        newTDirY = ToggleDirY(openImagePosIndex, EnumToogleDir.Default);
                    }
                    panToggleDirY = newTDirY;
                }
                else
                {
                    newTDirY = ToggleDirY(openImagePosIndex, EnumToogleDir.Default);
                }

                if (newTDirX == EnumToogleDir.LeftOrBottom && newTDirY == EnumToogleDir.LeftOrBottom)
                {
                    openImagePosIndex = EnumOpenImagePosIndex.LeftBottom;
                }
                else if (newTDirX == EnumToogleDir.RightOrTop && newTDirY == EnumToogleDir.LeftOrBottom)
                {
                    openImagePosIndex = EnumOpenImagePosIndex.RightBottom;
                }
                else if (newTDirX == EnumToogleDir.LeftOrBottom && newTDirY == EnumToogleDir.RightOrTop)
                {
                    openImagePosIndex = EnumOpenImagePosIndex.LeftTop;
                }
                else if (newTDirX == EnumToogleDir.RightOrTop && newTDirY == EnumToogleDir.RightOrTop)
                {
                    openImagePosIndex = EnumOpenImagePosIndex.RightTop;
                }

                return openImagePosIndex;
            }

            /// <summary>
            /// True for surfing right after loading: the setting is on, the image opened in
            /// panorama mode, it overflows at or beyond fit-to, no slide show runs, it is not the
            /// first image of a new list, and the control has focus.
            /// </summary>
            private Boolean IsInteractivePanoramaSlideShow(ZoomFitEventArgs z)
            {
                return Properties.Settings.Default.EnterPanoramaSurfingAfterLoading
                       && IsPanoramaOpenImageIndex
                       && (((z.IsFitToWindow) && !z.IsFitToWindowNoScrollbars) || z.IsGreaterFitToWindow)
                       && (!runSlideShow && !newImageListLoaded)
                       && Focused;
            }
            #endregion

            /// <summary>
            /// Must called when currentTexImg is loaded
            /// </summary>
            public void ResetLoadImage(TexImg fileBmpTex, Boolean keepViewPosZoomRotate)
            {
                // Prepares a newly loaded image. Unless the view is kept, it sets orientation and
                // minimum zoom, then picks how to open: fit-in for resource images, the image's
                // own last state when reopening is on, the previous image's state when lock-zoom
                // is on, else the open mode with its start position. Animated images restart at
                // frame 0 unless their last state is reused. Then the timers start, animators
                // reset and the state is saved.
                currentTexImg = fileBmpTex;
                if (!keepViewPosZoomRotate)
                {
                    SimpleSwapRotateInit();
                    viewCore.SetMinZoom();
                    RenderImageState state = currentTexImg.renderImageState;
                    SetSelectedOpenImageIndex();
                    EnumOpenImageZoomIndex zoomIndex = selectedOpenImageZoomIndex;
                    EnumOpenImagePosIndex posIndex = selectedOpenImagePosIndex;
                    
                    if (currentTexImg.IsFromResource)
                    {
                        zoomIndex = EnumOpenImageZoomIndex.FitInWindow;
                    }
                    else if (Properties.Settings.Default.ReopenImageLastSetting
                        && !Properties.Settings.Default.OpenImageApplyViewingState
                        && state.isReady
                        && state.GetFrameProperty(currentTexImg.FrameNumber).isValid
                        )
                    {
                        zoomIndex = EnumOpenImageZoomIndex.UseLastSetting;
                    }
                    else if (Properties.Settings.Default.OpenImageApplyViewingState
                         && lastRenderImageProperty.isValid
                        )
                    {
                        zoomIndex = EnumOpenImageZoomIndex.ApplyViewingState;
                    }

                    bool xSelected;
                    bool ySelected;
                    RenderImageProperty prop;
                    if (zoomIndex != EnumOpenImageZoomIndex.UseLastSetting &&
                                    zoomIndex != EnumOpenImageZoomIndex.ApplyViewingState)
                    {
                        switch (zoomIndex)
                        {
                            case EnumOpenImageZoomIndex.FitInWindow:
                                FitInWindow(true);
                                break;
                            case EnumOpenImageZoomIndex.At100Percent:
                                MyZoomFit = 1f;
                                break;
                            case EnumOpenImageZoomIndex.AtInstantZoom:
                                InstantZoomClick(true, false);
                                break;
                            case EnumOpenImageZoomIndex.FitToWindowDefault:
                                FitToWindow(EnumZoomMode.KeepCurrent, true);
                                break;
                            case EnumOpenImageZoomIndex.FitToWindowPanorama:
                                // Panorama mode fits to window and picks the start corner,
                                // alternating if enabled.
                                MyZoomFit = viewCore.ScaleImageToWindow(out xSelected, out ySelected);
                                posIndex = SlideShowPanToggleDir(posIndex);
                                break;
                        }
                        if (posIndex == EnumOpenImagePosIndex.Center)
                        {
                            xDim.CenterView();
                            yDim.CenterView();
                        }
                        else
                        {
                            // int.MinValue and int.MaxValue request the low or high end of each
                            // axis; left and top are the low ends.
                            if (posIndex == EnumOpenImagePosIndex.LeftBottom || posIndex == EnumOpenImagePosIndex.LeftTop)
                                xDim.ViewPos = int.MinValue;
                            else
                                xDim.ViewPos = int.MaxValue;
                            if (posIndex == EnumOpenImagePosIndex.LeftBottom || posIndex == EnumOpenImagePosIndex.RightBottom)
                                yDim.ViewPos = int.MaxValue;
                            else
                                yDim.ViewPos = int.MinValue;
                        }
                    }
                    else if (zoomIndex == EnumOpenImageZoomIndex.UseLastSetting)
                    {
                        // last ExifAngle + lastWindowState calls double property change events when loading another image!
                        prop = state.GetFrameProperty(currentTexImg.FrameNumber);
                        ApplyRenderImageProperty(prop, currentTexImg);
                    }
                    else if (zoomIndex == EnumOpenImageZoomIndex.ApplyViewingState)
                    {
                        // Strict for this apply only, so the previous zoom value is taken as is
                        // without re-fitting.
                        StrictLockZoom = true;
                        ApplyRenderImageProperty(lastRenderImageProperty, currentTexImg);
                        StrictLockZoom = false;
                    }

                    if (zoomIndex != EnumOpenImageZoomIndex.UseLastSetting
                        && state.isReady
                        && currentTexImg.IsAnimated
                        )
                    {
                        state.isPlaying = true;
                        currentTexImg.SetFirstFrame();
                        state.frameNr = 0;
                    }
                    LoadImagePanoramaSurfingSlideShow();
                    InitAnimRendering();
                    SaveRenderImageProperty(lastRenderImageProperty);

                    // We need the image size and rotation because that properties are not exiting but important
                    lastRenderImageProperty.origImageSizeX = currentTexImg.CurrentSize.Width;
                    lastRenderImageProperty.origImageSizeY = currentTexImg.CurrentSize.Height;
                    lastRenderImageProperty.exifRotationAngle = 0;
                    if (currentTexImg.exifInfo != null)
                    {
                        lastRenderImageProperty.exifRotationAngle = currentTexImg.exifInfo.RotationAngle;
                    }
                }
                else
                {
                    // When the view is kept, only panorama surfing and its load timer are stopped.
                    viewCore.SetMinZoom();
                    if (PanoramaSurfingActive)
                        DoActions(Actions.PanoramaSurfExit);
                    panoramaLoadTimer.Stop();
                    panoramaLoadTimerRunning = false;
                }
                newImageListLoaded = false;
            }

            /// <summary>
            /// Post-load decision for panorama and slide show. Fitting images end surfing and, in a
            /// slide show, start the display timer. Overflowing panorama images resting at an edge
            /// start the load timer, after which PanoramaSurfInit(true) pans automatically; an
            /// interactive load not at an edge starts surfing without auto speed; otherwise surfing
            /// ends and a slide show starts its timer. A pending delete lock returns right after
            /// the timers are stopped.
            /// </summary>
            private void LoadImagePanoramaSurfingSlideShow()
            {
                Boolean callSlideShowTimer = false;

                StopPanoramaSlideShowTimer();
                ResetMyMousePos();

                if (keyMouseMap.GetLockedAction == Actions.DeleteCurrentFile)
                    return;

                ZoomFitEventArgs z = GetZoomFit(MyZoomFit);
                if (z.IsFitInWindow || z.IsLessFitInWindow || z.IsFitToWindowNoScrollbars)
                {
                    if (PanoramaSurfingActive)
                        DoActions(Actions.PanoramaSurfExit);
                    callSlideShowTimer = runSlideShow;
                }
                else
                {
                    bool interactive = IsInteractivePanoramaSlideShow(z);
                    Boolean usePanoramaSpeedAfterLoading = Properties.Settings.Default.UsePanoramaSpeedAfterLoading && interactive;
                    Boolean timerCondition = IsPanoramaOpenImageIndex
                        && (runSlideShow || (interactive && usePanoramaSpeedAfterLoading));

                    if (IsPanoramaAtEdge() && timerCondition)
                    {
                        if (runSlideShow)
                            SetSlideShowAction(Actions.SlideShowNormal);
                        else
                            SetPanoramaSurfingAction(Actions.PanoramaSurfInit);
                        // Load Timer Starten 
                        panoramaLoadTimer.Interval = (int)((new decimal(1000)) * Properties.Settings.Default.PanoramaSurfingLoadDelay);
                        // The flag mirrors the pending load timer; OnMouseMove and
                        // PanScrollSurfing read it.
                        panoramaLoadTimerRunning = true;
                        panoramaLoadTimer.Start();
                        callSlideShowTimer = false;
                    }
                    else
                    {
                        if (interactive)
                        {
                            DoActions(Actions.PanoramaSurfExit);

                            // PanningsInit Start
                            PanoramaSurfInit(false);
                        }
                        else if (PanoramaSurfingActive)
                            DoActions(Actions.PanoramaSurfExit);
                        callSlideShowTimer = runSlideShow;
                    }
                }

                // Slideshow Start falls es ein Bild ohne Pan gibt.
                if (callSlideShowTimer)
                {
                    SetSlideShowAction(Actions.SlideShowNormal);
                    // Delay setting in seconds, e.g. 5 gives 5000 ms.
                    slideShowPanoramaTimer.Interval = (int)((new decimal(1000)) * Properties.Settings.Default.SlideShowDefaultDelay);
                    slideShowPanoramaTimer.Start();
                }
            }

            #region own events

            /// <summary>
            /// Raised by ToggleLockZoom and UpdateLockZoom with the current zoom and the lock
            /// setting.
            /// </summary>
            public event LockZoomChangedHandler LockZoomChanged;
            public delegate void LockZoomChangedHandler(object sender, LockZoomChangedEventArgs e);

            private void FireLockZoomChangedEvent()
            {
                if (LockZoomChanged != null)
                {
                    LockZoomChangedEventArgs z = new LockZoomChangedEventArgs(MyZoomFit, Properties.Settings.Default.OpenImageApplyViewingState);
                    LockZoomChanged(this, z);
                }
            }

            public event ZoomChangedHandler ZoomChanged;
            public delegate void ZoomChangedHandler(object sender, ZoomFitEventArgs e);

            /// <summary>
            /// Target zoom; setting it writes the scale to both dims and raises ZoomChanged.
            /// Animators are not started here.
            /// </summary>
            private double MyZoomFit
            {
                get
                {
                    return myZoom;
                }
                set
                {
                    xDim.ImageScale = yDim.ImageScale = myZoom = value;
                    if (ZoomChanged != null)
                    {
                        ZoomFitEventArgs z = GetZoomFit(myZoom);
                        ZoomChanged(this, z);
                    }
                }
            }

            /// <summary>
            /// Reports a zoom to listeners without changing the target, used for the selection
            /// preview.
            /// </summary>
            private void UpdateZoom(double value)
            {
                if (ZoomChanged != null)
                {
                    ZoomFitEventArgs z = GetZoomFit(value);
                    ZoomChanged(this, z);
                }
            }

            /// <summary>
            /// Fit information for a zoom value, computed by ZoomFitEventArgs from this view.
            /// </summary>
            ZoomFitEventArgs GetZoomFit(double curZoom)
            {
                return new ZoomFitEventArgs(this, curZoom);
            }
            #endregion
            #endregion
            #endregion
        }
}
