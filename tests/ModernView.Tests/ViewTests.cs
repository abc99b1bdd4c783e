/*
 * Tests of the image view: most drive a real MainForm on the shared UI thread, some build a
 * ViewCore model alone so the fit numbers can be worked out by hand. The helpers at the end reach
 * the view's non-public handlers by reflection. Mouse, Key, Wheel, Click and Scroll each fire one
 * event and then Settle, which waits for the view's animation to stop, so asserts read the final
 * state. A modifier is pressed with Key before the mouse events it changes and let go after them.
 * WithSetting changes an application setting only for the body and puts the old value back
 * afterwards.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    /// <summary>
    /// The view: zoom (fits, 100 %, steps, instant, smooth, selected rectangle, lock), pan (drag,
    /// scroll bars, keys, pan and panorama surfing), fullscreen and the thumbnail panel.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void CtrlWheelStepsTheZoomAroundTheMouse()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim"), y = Dim(v, "yDim");
                bool xs, ys;
                // Fit-to is taken from the model before any wheel step, while the view still has
                // its opening zoom.
                double fitTo = v.viewCore.ScaleImageToWindow(out xs, out ys);

                // The first notch from the opening zoom lands exactly on fit-to, one of the stops
                // the step rules keep, not a full 20 % away.
                Wheel(v, 200, 150, 120);
                Assert.Equal(fitTo, x.ImageScale, 9);
                // The image points under the mouse are recorded after the first step, so the
                // second step is checked on its own.
                double px = x.GetImagePosAtMouse(200), py = y.GetImagePosAtMouse(150);

                // Relative steps of 20 % from the current zoom; the image point stays under the mouse.
                Wheel(v, 200, 150, 120);
                Assert.Equal(fitTo * 1.2, x.ImageScale, 9);
                Assert.Equal(px, x.GetImagePosAtMouse(200), 6);
                Assert.Equal(py, y.GetImagePosAtMouse(150), 6);
                // Only the start of the label is checked, because the exact percentage depends on
                // the view's size.
                Assert.StartsWith("Zoom: 99.9", Status(form, "zoom"));

                // A negative delta steps the other way and undoes the last step exactly.
                Wheel(v, 200, 150, -120);
                Assert.Equal(fitTo, x.ImageScale, 9);
            });
        }

        [Fact]
        public void ToolbarFitAnd100PercentButtons()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                bool xs, ys;
                // Both fit zooms are computed first, from the view's current size, so each button
                // can be compared with them.
                double fitTo = v.viewCore.ScaleImageToWindow(out xs, out ys);
                double fitIn = v.viewCore.ScaleImageInWindow();

                // Click calls the private handler with the form as sender, then waits for the view
                // to settle.
                Click(form, "FitToWindowButton_Click");
                Assert.Equal(fitTo, x.ImageScale, 9);
                Assert.True(form.fitToWindowButton.Checked);
                Assert.False(form.fitInWindowButton.Checked);

                Click(form, "ZoomOrigSizeButton_Click");
                // 1.0 is 100 %, whatever the view's size.
                Assert.Equal(1.0, x.ImageScale, 9);
                Assert.True(form.zoomOrigSizeButton.Checked);
                Assert.Equal("Zoom: 100 %", Status(form, "zoom"));

                Click(form, "FitInWindowButton_Click");
                Assert.Equal(fitIn, x.ImageScale, 9);
                Assert.True(form.fitInWindowButton.Checked);
                // Fit-in centres the whole image.
                Assert.Equal(v.ClientSize.Width / 2.0, x.ViewPos, 6);
            });
        }

        [Fact]
        public void FitRules()
        {
            // Wide image in a 1000 x 500 view with 16-pixel bars.
            ViewCore core = Model(2000, 500);
            bool xs, ys, xBar, yBar;
            // Fit-in is min(1000 / 2000, 500 / 500) = 0.5, and at that zoom the whole image fits,
            // so no bar takes any room.
            Assert.Equal(0.5, core.ScaleImageInWindow(), 9);
            SetZoom(core, 0.5);
            // Centred at 0.5, the view's middle (500, 250) shows the image's middle (1000, 250).
            core.CenterView();
            Assert.Equal(1000, core.xDim.GetImagePosAtMouse(500), 9);
            Assert.Equal(250, core.yDim.GetImagePosAtMouse(250), 9);
            // Fit-to fills the height less the horizontal bar the overflowing width calls up.
            Assert.Equal(484 / 500.0, core.ScaleImageToWindow(out xs, out ys), 9);
            // ys reports that fit-to filled the height, and xs that it did not fill the width.
            Assert.True(ys);
            Assert.False(xs);
            // At 484 / 500 the width is 2000 × 0.968 = 1936, wider than 1000, so only the
            // horizontal bar shows; the height of 484 fits beside it.
            SetZoom(core, 484 / 500.0);
            core.Visibility(false, out xBar, out yBar);
            Assert.True(xBar);
            Assert.False(yBar);

            // With the frame on, each fit loses two pixels: fit-in 998 / 2000 and fit-to (484 − 2)
            // / 500.
            core.FitInWindowWithFrame = true;
            Assert.Equal(998 / 2000.0, core.ScaleImageInWindow(), 9);
            Assert.Equal(482 / 500.0, core.ScaleImageToWindow(out xs, out ys), 9);
            core.FitInWindowWithFrame = false;

            // Fullscreen: no bars, so fit-to fills the whole height.
            core.ScrollbarsPotentialVisible = false;
            // Without bars fit-to is 500 / 500 = 1.0.
            Assert.Equal(1.0, core.ScaleImageToWindow(out xs, out ys), 9);
            core.Visibility(false, out xBar, out yBar);
            Assert.False(xBar);

            // Nearly the view's shape: once the bar is taken off it no longer overflows, so
            // fit-to is fit-in and neither axis is selected.
            core = Model(1000, 490);
            // Fit-to by height with no bar would be 500 / 490 ≈ 1.02, 1020 wide, which overflows
            // and calls up the bar. With the bar, 484 / 490 ≈ 0.988 is only 988 wide and no longer
            // overflows. So the result falls back to fit-in, min(1000 / 1000, 500 / 490) = 1.0.
            Assert.Equal(1.0, core.ScaleImageToWindow(out xs, out ys), 9);
            Assert.False(xs || ys);

            // A selection is fitted into the view left by the bars the whole image then shows.
            Assert.Equal(484 / 100.0, Model(2000, 1000).ScaleImageFitWindow(200, 100), 9);
        }

        [Theory]
        [InlineData(EnumZoomMode.AtCursor)]
        [InlineData(EnumZoomMode.Stay)]
        [InlineData(EnumZoomMode.KeepCurrent)]
        [InlineData(EnumZoomMode.ToCenter)]
        public void ZoomModeKeepsItsAnchorWhenTheImageStartsToScroll(EnumZoomMode mode)
        {
            // At 100 % 800 x 600 fits the width beside the vertical bar; at 200 % it scrolls both ways.
            // The anchor: AtCursor the mouse, Stay the view's middle, KeepCurrent the middle of what
            // the bars leave; ToCenter brings the point under the mouse to that middle.
            ViewCore core = Model(800, 600);
            // The view is centred first so every anchor is read from a known position.
            core.CenterView();
            ViewCore1D[] dims = { core.xDim, core.yDim };
            double[] mouse = { 400, 220 }, anchor = new double[2];
            for (int i = 0; i < 2; i++)
            {
                // The anchor's view coordinate before the zoom: the ViewPort's middle for Stay,
                // GetCenter for KeepCurrent, and the mouse for AtCursor and ToCenter.
                double at = mode == EnumZoomMode.Stay ? dims[i].ViewPort * 0.5
                    : mode == EnumZoomMode.KeepCurrent ? dims[i].GetCenter() : mouse[i];
                anchor[i] = dims[i].GetImagePosAtMouse(at);
                // InitZoomMode must run before the scale changes and ApplyZoomMode after it, once
                // the new scale is set on both axes.
                dims[i].InitZoomMode(mouse[i], mode);
            }
            // Doubling the scale makes the image overflow both ways, so the bars appear and
            // GetCenter moves off the ViewPort's middle.
            SetZoom(core, 2);
            foreach (ViewCore1D dim in dims)
                dim.ApplyZoomMode();
            for (int i = 0; i < 2; i++)
            {
                // After the zoom ToCenter is looked up at GetCenter, so the point that lay under
                // the mouse must now be at the middle of what the bars leave.
                double at = mode == EnumZoomMode.Stay ? dims[i].ViewPort * 0.5
                    : mode == EnumZoomMode.AtCursor ? mouse[i] : dims[i].GetCenter();
                Assert.Equal(anchor[i], dims[i].GetImagePosAtMouse(at), 6);
            }
        }

        [Fact]
        public void ZoomStepsStopAtTheFitZoomsAndWrapThroughThem()
        {
            // minZoom is static and shared by every test, so it is saved here and restored in the
            // finally block.
            double oldMin = ViewCore.minZoom;
            // At 0.01 it lies below every zoom this test expects.
            ViewCore.minZoom = 0.01;
            try
            {
                ZoomSteps steps = new ZoomSteps();
                // A 20 % step multiplies or divides by 1.2.
                steps.SetPercentage(20);
                // Fixed scale (anchored at 100 %) with stops at fit-in 0.5 and fit-to 0.8.
                steps.SetZoomSlots(1, 0.8, 0.5, true, true, false);
                double zoom = 1;
                // Down from 1: 1 / 1.2 ≈ 0.833, then the fit-to stop 0.8, then 1 / 1.44 ≈ 0.694,
                // not 0.8 / 1.2. The steps stay on the scale anchored at 100 %, and the stop only
                // interrupts it. Then comes 1 / 1.728 ≈ 0.579, and finally the fit-in stop 0.5.
                foreach (double expected in new[] { 1 / 1.2, 0.8, 1 / 1.44, 1 / 1.728, 0.5 })
                {
                    zoom = steps.GetZoomDown(zoom);
                    Assert.Equal(expected, zoom, 9);
                }
                // A positive wheel delta of 120 from zoom 1 gives the factor 1.2, and InvertSign
                // turns it into 1 / 1.2.
                Assert.Equal(1.2, steps.GetZoomSign(1, 120), 9);
                steps.InvertSign = true;
                Assert.Equal(1 / 1.2, steps.GetZoomSign(1, 120), 9);
                // A step up from maxZoom stays at maxZoom.
                Assert.Equal(ViewCore.maxZoom, steps.GetZoomUp(ViewCore.maxZoom));

                // The fit cycle: fit-in, fit-to, 100 % and round again; a fit-to that almost
                // equals fit-in is left out.
                steps.SetFitSlots(0.8, 0.5, false);
                Assert.Equal(0.8, steps.ZoomFitWrapUp(0.5));
                Assert.Equal(1.0, steps.ZoomFitWrapUp(0.8));
                Assert.Equal(0.5, steps.ZoomFitWrapUp(1.0));
                Assert.Equal(1.0, steps.ZoomFitWrapDown(0.5));
                // With the last argument true the fit-to slot is dropped, so the cycle goes from
                // 0.5 straight to 1.0.
                steps.SetFitSlots(0.8, 0.5, true);
                Assert.Equal(1.0, steps.ZoomFitWrapUp(0.5));
            }
            finally
            {
                ViewCore.minZoom = oldMin;
            }
        }

        [Fact]
        public void InstantZoomKeyZoomsAtTheCursorAndReturnsOnRelease()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim"), y = Dim(v, "yDim");
                double zoom = x.ImageScale, viewX = x.ViewPos, viewY = y.ViewPos;
                // The cursor is placed first so the instant zoom has a mouse position to zoom
                // around.
                Mouse(v, "MouseMove", MouseButtons.None, 200, 150);
                double px = x.GetImagePosAtMouse(200), py = y.GetImagePosAtMouse(150);

                Key(v, Keys.X, true);
                Assert.Equal(zoom * 4, x.ImageScale, 9);  // 400 % of the current zoom
                Assert.Equal(px, x.GetImagePosAtMouse(200), 6);
                Assert.Equal(py, y.GetImagePosAtMouse(150), 6);
                Assert.True(form.instantZoomButton.Checked);

                // Letting the key go restores the earlier zoom and both view positions exactly.
                Key(v, Keys.X, false);
                Assert.Equal(zoom, x.ImageScale, 9);
                Assert.Equal(viewX, x.ViewPos, 6);
                Assert.Equal(viewY, y.ViewPos, 6);
            });
        }

        [Fact]
        public void MiddleDragZoomsSmoothlyAtTheCursor()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim"), y = Dim(v, "yDim");
                double zoom = x.ImageScale;
                Mouse(v, "MouseMove", MouseButtons.None, 250, 150);
                // Both points are read before the drag, at the positions where the mouse ends, and
                // must still lie there afterwards.
                double px = x.GetImagePosAtMouse(250), py = y.GetImagePosAtMouse(90);

                Mouse(v, "MouseDown", MouseButtons.Middle, 250, 150);
                Mouse(v, "MouseMove", MouseButtons.Middle, 250, 90);
                // The drag goes 60 pixels up, from y 150 to y 90, so the zoom grows by 1.01^60 ≈
                // 1.82.
                Mouse(v, "MouseUp", MouseButtons.Middle, 250, 90);
                // 1 % per pixel dragged up, around the point under the mouse.
                Assert.Equal(zoom * Math.Pow(1.01, 60), x.ImageScale, 9);
                Assert.Equal(px, x.GetImagePosAtMouse(250), 6);
                Assert.Equal(py, y.GetImagePosAtMouse(90), 6);
            });
        }

        [Fact]
        public void CtrlRightDragZoomsToTheSelectedRectangle()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim"), y = Dim(v, "yDim");
                double zoom = x.ImageScale;
                // The selection's image bounds are rounded outward to whole pixels, as the
                // expected fit below uses them.
                double x1 = Math.Floor(x.GetImagePosAtMouse(100)), x2 = Math.Ceiling(x.GetImagePosAtMouse(200));
                double y1 = Math.Floor(y.GetImagePosAtMouse(100)), y2 = Math.Ceiling(y.GetImagePosAtMouse(180));
                double midX = x.GetImagePosAtMouse(150), midY = y.GetImagePosAtMouse(140);

                // Control is held through the whole right drag and let go only after the button is
                // released.
                Key(v, Keys.ControlKey | Keys.Control, true);
                Mouse(v, "MouseDown", MouseButtons.Right, 100, 100);
                Mouse(v, "MouseMove", MouseButtons.Right, 200, 180);
                Mouse(v, "MouseUp", MouseButtons.Right, 200, 180);
                Key(v, Keys.ControlKey, false);

                // The new zoom fits the rounded selection into the view.
                Assert.Equal(v.viewCore.ScaleImageFitWindow(x2 - x1, y2 - y1), x.ImageScale, 9);
                Assert.True(x.ImageScale > zoom * 3);
                // The selection's middle comes to the centre of the view.
                Assert.Equal(midX, x.GetImagePosAtMouse(x.GetCenter()), 6);
                Assert.Equal(midY, y.GetImagePosAtMouse(y.GetCenter()), 6);
            });
        }

        [Fact]
        public void LockZoomKeepsTheZoomForTheNextImage()
        {
            string dir = NewFolder();
            // Two sizes, so a zoom that simply followed the fit rules would differ from 100 % on
            // the second image.
            MakeImage(dir, "a.png", 800, 600, Color.Red);
            MakeImage(dir, "b.png", 1000, 500, Color.Blue);
            // With OpenImageApplyViewingState off, an opened image would otherwise get the default
            // fit.
            WithSetting("OpenImageApplyViewingState", false, () => WithView(new[] { dir }, (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                Click(form, "ZoomOrigSizeButton_Click");
                // K pressed and let go toggles the lock, and the status label shows it.
                Key(v, Keys.K, true);
                Key(v, Keys.K, false);
                Assert.Equal("Lock: 100 %", Status(form, "zoom"));

                // Do waits for the load of the next file to finish.
                Do(form, Actions.NextFile);
                Assert.EndsWith("b.png", Files(form).CurrentFile.LoadFullName);
                Assert.Equal(1.0, x.ImageScale, 9);

                // A second K press unlocks, so the previous file opens at fit-in again.
                Key(v, Keys.K, true);
                Key(v, Keys.K, false);
                Assert.Equal("Zoom: 100 %", Status(form, "zoom"));
                Do(form, Actions.PreviousFile);
                Assert.Equal(v.viewCore.ScaleImageInWindow(), x.ImageScale, 9);
            }));
        }

        [Fact]
        public void DragMovesTheImageWithTheMouse()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim"), y = Dim(v, "yDim");
                // At 100 % the image is larger than the view, so a drag has room to move it.
                Click(form, "ZoomOrigSizeButton_Click");
                Mouse(v, "MouseMove", MouseButtons.None, 300, 200);
                double px = x.GetImagePosAtMouse(300), py = y.GetImagePosAtMouse(200);

                Mouse(v, "MouseDown", MouseButtons.Left, 300, 200);
                Mouse(v, "MouseMove", MouseButtons.Left, 260, 170);
                Mouse(v, "MouseUp", MouseButtons.Left, 260, 170);
                // The image point grabbed at (300, 200) follows the mouse to (260, 170).
                Assert.Equal(px, x.GetImagePosAtMouse(260), 6);
                Assert.Equal(py, y.GetImagePosAtMouse(170), 6);
            });
        }

        [Fact]
        public void ScrollBarValueIsTheVisibleStartOfTheScaledImage()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                Click(form, "ZoomOrigSizeButton_Click");
                HScrollBar bar = v.hScrollBar1;
                Assert.True(bar.Visible);
                // At 100 % the scaled image is 800 pixels wide, so the bar's values run from 0 to
                // 799.
                Assert.Equal(799, bar.Maximum);
                // The thumb's size matches the dimension's LargeChange, truncated to an int.
                Assert.Equal((int)x.LargeChange, bar.LargeChange);

                Scroll(v, bar, 30);
                // A bar value of 30 puts image pixel 30 at the view's left edge.
                Assert.Equal(30, x.GetImagePosAtMouse(0), 6);
                Assert.Equal(30, bar.Value);

                // The last value a bar takes shows the image's right edge.
                Scroll(v, bar, bar.Maximum - bar.LargeChange + 1);
                // Maximum − LargeChange + 1 is the largest value a user can scroll a bar to. At
                // that value the view's right edge, at LargeChange, shows image x 800.
                Assert.Equal(800, x.GetImagePosAtMouse(x.LargeChange), 6);
            });
        }

        [Fact]
        public void ScrollKeysMoveTheViewByTheKeyboardStep()
        {
            // This setting maps left and right to scrolling, so the keys pan the view here rather
            // than changing the file.
            WithSetting("CursorLeftRightIndex", (int)EnumCursorPageKeyIndex.ScrollKeyLeftRight, () => WithView(Image(2000, 1500), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                // The key mapping is applied again from the current settings.
                Get<KeyMouseMap>(v, "keyMouseMap").CursorPageSettings();
                Click(form, "ZoomOrigSizeButton_Click");
                // The step is read from the view's own private method, so the test follows
                // whatever speed it uses.
                double start = x.ViewPos, step = (double)Call(v, "GetKeyboardScrollSpeed");

                Key(v, Keys.Right, true);
                Key(v, Keys.Right, false);
                Assert.Equal(start + step, x.ViewPos, 6);
                Key(v, Keys.Left, true);
                Key(v, Keys.Left, false);
                Assert.Equal(start, x.ViewPos, 6);
            }));
        }

        [Fact]
        public void ShiftRightDragSurfsToTheEdgeWhileHeld()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim"), y = Dim(v, "yDim");
                Click(form, "ZoomOrigSizeButton_Click");
                // ViewPos is in scaled image pixels at the middle of the visible part. ScaledImage
                // − LargeChange / 2 is therefore the value at which the right edge is in view.
                double rightEdge = x.ScaledImage - x.LargeChange * 0.5, viewY = y.ViewPos;

                Key(v, Keys.ShiftKey | Keys.Shift, true);
                Mouse(v, "MouseDown", MouseButtons.Right, 300, 200);
                Mouse(v, "MouseMove", MouseButtons.Right, 350, 200);
                // While Shift and the right button are held, the surfing action is locked in.
                Assert.Equal(Actions.PanSurfRun, Get<KeyMouseMap>(v, "keyMouseMap").GetLockedAction);
                // Surfing runs over time, so the test pumps until the position reaches the edge
                // exactly.
                Assert.True(PumpUntil(() => x.ViewPos == rightEdge, 10000));
                // A purely horizontal drag leaves the vertical position untouched.
                Assert.Equal(viewY, y.ViewPos);
                Mouse(v, "MouseUp", MouseButtons.Right, 350, 200);
                Key(v, Keys.ShiftKey, false);
                // Releasing the button and Shift clears the locked action.
                Assert.Equal(Actions.None, Get<KeyMouseMap>(v, "keyMouseMap").GetLockedAction);
            });
        }

        [Fact]
        public void PanoramaSurfingKeyPansToTheFarEnd()
        {
            WithView(Image(2000, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                // A panorama opens at fit-to, pinned to its left edge.
                Assert.True(v.IsPanoramaOpenImageIndex);
                // Pinned left means the view's middle is half a view width into the scaled image.
                Assert.Equal(x.LargeChange * 0.5, x.ViewPos, 6);

                Key(v, Keys.P, true);
                Key(v, Keys.P, false);
                Assert.True(PumpUntil(() => x.ViewPos == x.ScaledImage - x.LargeChange * 0.5, 15000));

                // Escape ends surfing without leaving the window, which stays visible.
                Key(v, Keys.Escape, true);
                Key(v, Keys.Escape, false);
                Assert.Equal(Actions.None, Get<KeyMouseMap>(v, "keyMouseMap").GetLockedAction);
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void PanoramaSurfingFollowsTheMouseOnceTheAutoPanHasEnded()
        {
            WithView(Image(300, 2500), (form, v) =>
            {
                ViewCore1D y = Dim(v, "yDim");
                Mouse(v, "MouseMove", MouseButtons.None, 60, 200);
                // Surfing down a tall panorama, with the mouse moved sideways only.
                Call(v, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.P));
                Call(v, "OnKeyUp", new KeyEventArgs(Keys.P));
                // MoveMouse returns at once, so the pan keeps running while the test waits on the
                // position.
                MoveMouse(v, 160, 200);
                double bottom = y.ScaledImage - y.LargeChange * 0.5;
                Assert.True(PumpUntil(() => y.ViewPos == bottom, 15000));
                // A further second of pumping lets the auto-pan finish ending before the mouse
                // moves again.
                PumpUntil(() => false, 1000);

                // The auto-pan has ended at the bottom, so moving the mouse up pans up.
                MoveMouse(v, 160, 100);
                Assert.True(PumpUntil(() => y.ViewPos < bottom, 5000));
            });
        }

        [Fact]
        public void NextFileKeyWhileSurfingKeepsSurfingOnTheNextPanorama()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 2000, 600, Color.SteelBlue);
            MakeImage(dir, "b.png", 2000, 600, Color.Red);
            ImageTests.WithSetting("EnterPanoramaSurfingAfterLoading", true, () => ImageTests.WithSetting("UsePanoramaSpeedAfterLoading", true, () => WithView(new[] { dir }, (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                KeyMouseMap map = Get<KeyMouseMap>(v, "keyMouseMap");
                // Focus is given to the view before the keys are sent.
                v.Focus();
                Key(v, Keys.P, true);
                Key(v, Keys.P, false);

                // With surfing on, Right opens the next file, and surfing stays locked for it.
                Key(v, Keys.Right, true);
                Key(v, Keys.Right, false);
                Assert.EndsWith("b.png", Files(form).CurrentFile.LoadFullName);
                Assert.True(map.IsPanoramaSurfingLocked);
                Assert.True(PumpUntil(() => x.ViewPos == x.ScaledImage - x.LargeChange * 0.5, 15000));
            })));
        }

        [Fact]
        public void FullscreenKeyMovesTheViewToTheScreenAndBack()
        {
            WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                Size windowed = v.ClientSize;

                Key(v, Keys.F, true);
                Key(v, Keys.F, false);
                Size screen = Screen.PrimaryScreen.Bounds.Size;
                // The view is moved into a FullScreenForm and the main window is hidden.
                Assert.IsType<FullScreenForm>(v.TopLevelControl);
                Assert.False(form.Visible);
                Assert.Equal(screen, v.ClientSize);
                // In fullscreen there are no bars, so the image is fitted to the whole screen:
                // min(screen width / 800, screen height / 600).
                Assert.Equal(Math.Min(screen.Width / 800.0, screen.Height / 600.0), x.ImageScale, 9);
                Assert.True(form.fullScreenButton.Checked);

                Key(v, Keys.F, true);
                Key(v, Keys.F, false);
                // Leaving fullscreen moves the view back into the form and refits it to the
                // windowed size.
                Assert.Same(form, v.TopLevelControl);
                Assert.True(form.Visible);
                Assert.Equal(windowed.Width, v.ClientSize.Width);
                Assert.Equal(v.viewCore.ScaleImageInWindow(), x.ImageScale, 9);
                Assert.False(form.fullScreenButton.Checked);

                // A left double-click toggles it as well, after a key was pressed and let go.
                Key(v, Keys.D1, true);
                Key(v, Keys.D1, false);
                Mouse(v, "MouseDoubleClick", MouseButtons.Left, 100, 100);
                Assert.IsType<FullScreenForm>(v.TopLevelControl);
            });
        }

        [Fact]
        public void FullscreenShowsThumbsStripAndBarsAtTheEdges()
        {
            // A 3000 × 2000 image still overflows the screen at 100 %, which the bar check below
            // needs.
            WithView(Image(3000, 2000), (form, v) =>
            {
                Key(v, Keys.F, true);
                Key(v, Keys.F, false);
                Control thumbs = Get<Control>(form, "panelThumb"), strip = Get<Control>(form, "iconStripMain");
                Size screen = v.ClientSize;

                // The left edge calls up the thumbnail panel.
                Mouse(v, "MouseMove", MouseButtons.None, 0, screen.Height / 2);
                Assert.True(thumbs.Visible);
                // The top edge calls up the icon strip and hides the thumbnails.
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2, 0);
                Assert.True(strip.Visible);
                Assert.False(thumbs.Visible);
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2, screen.Height / 2);
                Assert.False(strip.Visible);
                // The top band beside the icon strip calls up the status strip.
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width - 20, 5);
                Assert.True(Get<Control>(form, "statusStripView").Visible);
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2, screen.Height / 2);

                // Bars show at the bottom edge only while the image overflows there.
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2, screen.Height - 1);
                // At fit the image does not overflow, so the bottom edge brings no bars.
                Assert.False(v.viewCore.ScrollbarsPotentialVisible);
                Click(form, "ZoomOrigSizeButton_Click");
                // After an action the pop-ups wait until the mouse has been away from the edges.
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2 + 1, screen.Height / 2);
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2 + 1, screen.Height - 1);
                Assert.True(v.viewCore.ScrollbarsPotentialVisible);
                Mouse(v, "MouseMove", MouseButtons.None, screen.Width / 2, screen.Height / 2);
                Assert.False(v.viewCore.ScrollbarsPotentialVisible);

                // Fullscreen is left before the form is closed.
                Key(v, Keys.F, true);
                Key(v, Keys.F, false);
            });
        }

        [Fact]
        public void ThumbPanelButtonHidesAndShowsThePanel()
        {
            // Setting ShowThumbPanel first makes the panel start shown.
            WithSetting("ShowThumbPanel", true, () => WithView(Image(800, 600), (form, v) =>
            {
                ViewCore1D x = Dim(v, "xDim");
                SplitContainer split = Get<SplitContainer>(form, "splitContainerMain");
                int width = v.ClientSize.Width;

                // Collapsing the panel also writes false to the setting, and the view then takes
                // the split's full width.
                Click(form, "ToggleThumbPanelButton_Click");
                Assert.True(split.Panel1Collapsed);
                Assert.False(Setting<bool>("ShowThumbPanel"));
                Assert.Equal(split.Width, v.Width);
                // The fitted image is fitted again to the wider view.
                Assert.Equal(v.viewCore.ScaleImageInWindow(), x.ImageScale, 9);

                Click(form, "ToggleThumbPanelButton_Click");
                Assert.False(split.Panel1Collapsed);
                Assert.True(Setting<bool>("ShowThumbPanel"));
                // Showing the panel again gives the view its earlier width back.
                Assert.Equal(width, v.ClientSize.Width);
            }));
        }

        static string[] Image(int width, int height)
        {
            // Each call makes a new folder, so the form's file list holds this one image only.
            return new[] { MakeImage(NewFolder(), "a.png", width, height, Color.SteelBlue) };
        }

        /// <summary>A started MainForm, with the mouse parked over its view.</summary>
        static void WithView(string[] args, Action<MainForm, OpenGLView> body)
        {
            WithMainForm(args, form =>
            {
                OpenGLView v = View(form);
                // The mouse is parked inside the view before the body runs.
                Mouse(v, "MouseMove", MouseButtons.None, 20, 20);
                body(form, v);
            });
        }

        static ViewCore1D Dim(OpenGLView v, string name)
        {
            // The dimension is read from the view's non-public member by name.
            return Get<ViewCore1D>(v, name);
        }

        /// <summary>The model alone, for an image in a 1000 x 500 view with 16-pixel bars.</summary>
        static ViewCore Model(int width, int height)
        {
            // ViewCore is given only the two bars. Their parent's 1000 × 500 client area is the
            // view the hand-worked numbers in FitRules start from.
            HScrollBar h = new HScrollBar { Height = 16 };
            VScrollBar vb = new VScrollBar { Width = 16 };
            Control host = new Control { ClientSize = new Size(1000, 500) };
            host.Controls.Add(h);
            host.Controls.Add(vb);
            ViewCore core = new ViewCore(h, vb);
            // Image sizes are set without any zoom, so each test sets the scale it needs.
            core.xDim.ImageSize = width;
            core.yDim.ImageSize = height;
            return core;
        }

        static void SetZoom(ViewCore core, double zoom)
        {
            // Both axes get the same scale, as the view keeps them.
            core.xDim.ImageScale = core.yDim.ImageScale = zoom;
        }

        /// <summary>The mouse moves there, then the event reaches the view, and its animation ends.</summary>
        static void Mouse(OpenGLView v, string what, MouseButtons button, int x, int y)
        {
            // The real cursor is moved to the same point the event carries, and a short pump lets
            // the move arrive before the handler runs.
            Cursor.Position = v.PointToScreen(new Point(x, y));
            PumpUntil(() => false, 30);
            // MouseDown gets a click count of 1, and every other event 0.
            Call(v, "On" + what, new MouseEventArgs(button, what == "MouseDown" ? 1 : 0, x, y, 0));
            Settle(v);
        }

        /// <summary>A mouse move that does not wait for the view's animations.</summary>
        static void MoveMouse(OpenGLView v, int x, int y)
        {
            Cursor.Position = v.PointToScreen(new Point(x, y));
            Call(v, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        static void Wheel(OpenGLView v, int x, int y, int delta)
        {
            // Control is pressed before the move and the wheel, and let go after them.
            Key(v, Keys.ControlKey | Keys.Control, true);
            Mouse(v, "MouseMove", MouseButtons.None, x, y);
            Call(v, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, x, y, delta));
            Key(v, Keys.ControlKey, false);
        }

        static void Key(OpenGLView v, Keys key, bool down)
        {
            // A press goes through OnPreviewKeyDown and a release through OnKeyUp; the helper
            // calls no other key handler.
            if (down)
                Call(v, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(key));
            else
                Call(v, "OnKeyUp", new KeyEventArgs(key));
            Settle(v);
        }

        static void Click(MainForm form, string handler)
        {
            // The handler takes the form as its sender and empty event args.
            Call(form, handler, form, EventArgs.Empty);
            Settle(View(form));
        }

        static void Scroll(OpenGLView v, ScrollBar bar, int value)
        {
            // The scroll is reported as a thumb move from the bar's current value to the new one.
            Call(v, "ScrollBar_Scroll", bar, new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value, value));
            Settle(v);
        }

        static void Settle(OpenGLView v)
        {
            // This waits up to five seconds for the animation to stop, then pumps 50 ms more for
            // what it triggers.
            PumpUntil(() => !v.AnimIsRunning(), 5000);
            PumpUntil(() => false, 50);
        }

        static ApplicationSettingsBase Settings
        {
            // The generated settings class is found by name in the program's assembly, and its
            // static Default instance is read.
            get { return (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("ModernView.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        static T Setting<T>(string name)
        {
            return (T)Settings[name];
        }

        static void WithSetting(string name, object value, Action action)
        {
            // The old value is put back in the finally block, even when the body throws, because
            // the settings are shared by all tests.
            object old = Settings[name];
            Settings[name] = value;
            try { action(); }
            finally { Settings[name] = old; }
        }
    }
}
