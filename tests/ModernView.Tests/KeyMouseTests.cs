/*
 * Checks that keys, mouse buttons and the wheel act on the view through KeyMouseMap, both with the
 * default mapping and after combos in the settings dialog are changed. Keys go through
 * TestSupport's Key helper, while the view's and thumbnail list's protected mouse handlers are
 * called by reflection, so no real input device is needed. Settings.Default is internal, so it is
 * reached by reflection and reset around every test to keep one test's mapping from leaking into
 * the next. Dialog tests open the config form through DoActions(ShowConfig), pick entries by their
 * visible labels, and then check either the effect on the loaded image or the action the map's
 * peek methods report.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    /// <summary>
    /// Keys, mouse buttons and the wheel reach the view through KeyMouseMap as the settings map
    /// them, and a mapping chosen in the dialog changes what they do.
    /// Settings.Default is reset before and after each test.
    /// </summary>
    public class KeyMouseTests : IDisposable
    {
        public KeyMouseTests() { Defaults.Reset(); }

        /// <summary>
        /// xUnit builds a fresh instance for each test and disposes it afterwards, so this reset
        /// runs once per test.
        /// </summary>
        public void Dispose() { Defaults.Reset(); }

        /// <summary>The program's Settings.Default (an internal class).</summary>
        private static ApplicationSettingsBase Defaults
        {
            // The type is looked up by its full name in MainForm's assembly, and GetValue takes
            // null because Default is static; a renamed settings class makes GetType return null
            // and this line throw.
            get { return (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("ModernView.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        [Fact]
        public void MappedKeysButtonsAndWheelDoTheirActions()
        {
            // The sizes are chosen so the two zoom actions can be told apart: 3000x2000 fits the
            // window only well below half size, while 100% is exactly 1.0.
            string dir = NewFolder();
            string small = MakeImage(dir, "a.png", 40, 30, Color.Red);
            string big = MakeImage(dir, "b.png", 3000, 2000, Color.Blue);

            WithMainForm(new[] { dir }, form =>
            {
                // A negative delta is one notch rolled toward the user, which moves from a.png to
                // b.png in name order.
                Wheel(form, -120);                          // wheel: next file
                Assert.Equal(big, Files(form).CurrentFile.LoadFullName);
                Key(form, Keys.D1);                         // 1: zoom to 100%
                // The third argument compares to three decimal places.
                Assert.Equal(1.0, Zoom(form), 3);
                Key(form, Keys.D2);                         // 2: fit-in-window
                Assert.True(Zoom(form) < 0.5);
                Click(form, MouseButtons.Middle);           // middle: zoom to 100%
                Assert.Equal(1.0, Zoom(form), 3);
                Click(form, MouseButtons.Right);            // right: fit-in-window
                Assert.True(Zoom(form) < 0.5);
                // Side button 1 goes back from b.png to a.png, the small image.
                Click(form, MouseButtons.XButton1);         // side button 1: previous file
                Assert.Equal(small, Files(form).CurrentFile.LoadFullName);
            });
        }

        [Fact]
        public void MappingChangedInDialogChangesWhatTheKeyAndButtonDo()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 300, 200, Color.Red);
            string second = MakeImage(dir, "b.png", 300, 200, Color.Blue);

            WithMainForm(new[] { dir }, form =>
            {
                // The dialog instance is kept in MainForm's configForm field, which is read right
                // after opening it.
                View(form).DoActions(Actions.ShowConfig, EnumZoomMode.Disable);
                ConfigForm config = Get<ConfigForm>(form, "configForm");
                // fkeySelect picks which key the fkeyIndex combo edits, so the key must be chosen
                // before its action.
                Select(config, "fkeySelect", "2 key");
                Select(config, "fkeyIndex", "Rotate clockwise");
                Select(config, "middleClickIndex", "Next file");
                config.Close();

                Key(form, Keys.D2);
                // Key 2 now rotates instead of fitting: 300x200 turned a quarter becomes 200x300
                // in the size status.
                Assert.Contains("200 x 300", Status(form, "sizeImg"));
                Click(form, MouseButtons.Middle);
                // The middle button now steps from a.png to b.png instead of zooming.
                Assert.Equal(second, Files(form).CurrentFile.LoadFullName);
            });
        }

        [Fact]
        public void EachComboLabelMapsToItsAction()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);

            WithMainForm(new[] { dir }, form =>
            {
                KeyMouseMap map = Get<KeyMouseMap>(form, "keyMouseMap");
                View(form).DoActions(Actions.ShowConfig, EnumZoomMode.Disable);
                ConfigForm config = Get<ConfigForm>(form, "configForm");
                // The peek methods return the Actions value the map resolves for an event, which
                // lets each mapping be checked without acting on the view.
                Func<Keys, Actions> key = k => map.KeyDownPeek(new KeyEventArgs(k));
                Func<MouseButtons, Actions> up = b => map.MouseUpPeek(new MouseEventArgs(b, 1, 0, 0, 0));
                Func<MouseButtons, Actions> down = b => map.MouseDownPeek(new MouseEventArgs(b, 1, 0, 0, 0));

                Select(config, "fkeySelect", "Tab key", "fkeyIndex", "Show file properties");
                Assert.Equal(Actions.ShowFileProperties, key(Keys.Tab));
                Select(config, "fkeySelect", "F5 key", "fkeyIndex", "Zoom step out");
                Assert.Equal(Actions.ZoomOutSlotKeyboard, key(Keys.F5));
                Select(config, "fkeySelect", "0 key", "fkeyIndex", "Rotate counterclockwise");
                Assert.Equal(Actions.RotateCCW, key(Keys.D0));
                // One Home/End entry sets two actions: Home to the first file and End to the next
                // folder.
                Select(config, "cursorPageKeySelect", "Home/end key", "cursorPageKeyIndex", "First file/next folder");
                Assert.Equal(Actions.SelectFirstFile, key(Keys.Home));
                Assert.Equal(Actions.SelectFileNextFolder, key(Keys.End));
                // PageUp gives the decreasing vertical scroll and PageDown the increasing one.
                Select(config, "cursorPageKeySelect", "Page up/down key", "cursorPageKeyIndex", "Scroll up/down via mouse wheel settings");
                Assert.Equal(Actions.KeyWheelScrollDecY, key(Keys.PageUp));
                Assert.Equal(Actions.KeyWheelScrollIncY, key(Keys.PageDown));
                Select(config, "spaceKeyIndex", "Start/Stop slideshow");
                Assert.Equal(Actions.SlideShowToggle, key(Keys.Space));

                Select(config, "leftClickIndex", "Toggle between Load image setting / Fit-to-window (width or height)");
                // Left, middle and right are checked on mouse up, the side buttons on mouse down,
                // matching the event on which the map resolves each.
                Assert.Equal(Actions.ToggleLoadZoomFitTo, up(MouseButtons.Left));
                Select(config, "middleClickIndex", "Zoom step in");
                Assert.Equal(Actions.ZoomInSlotClick, up(MouseButtons.Middle));
                Select(config, "rightClickIndex", "Toggle Panorama surfing");
                Assert.Equal(Actions.PanoramaSurfInit, up(MouseButtons.Right));
                Select(config, "sideButton1Index", "Previous image");
                Assert.Equal(Actions.PreviousImage, down(MouseButtons.XButton1));
                Select(config, "sideButton2Index", "Toggle Lock zoom");
                Assert.Equal(Actions.ToggleLockZoom, down(MouseButtons.XButton2));

                // Shift with the middle button and with the wheel take their own settings' slots.
                Select(config, "mouseWheelSelect", "Mouse wheel + Shift", "mouseWheelIndex", "Next/previous folder");
                // The Shift modifier must be seen by the map through KeyDown before the wheel is
                // peeked, so the Shift wheel slot chosen above applies.
                map.KeyDown(new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
                Assert.Equal(Actions.FolderSelectWheel, map.MouseWheelPeek(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120)));
                Assert.Equal(Actions.ZoomInSlotClick, up(MouseButtons.Middle));
                // Releasing Shift sends the wheel back to its plain slot, which moves through
                // files.
                map.KeyUp(new KeyEventArgs(Keys.ShiftKey));
                Assert.Equal(Actions.FileSelectWheel, map.MouseWheelPeek(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120)));
                config.Close();
            });
        }

        /// <summary>Picks the combo entries by their labels, so the test reads as the dialog does.</summary>
        private static void Select(ConfigForm config, params string[] comboAndLabel)
        {
            // The arguments come in combo name and label pairs, so the loop steps by two and an
            // odd count would fail on the missing label.
            for (int i = 0; i < comboAndLabel.Length; i += 2)
            {
                ComboBox combo = Get<ComboBox>(config, comboAndLabel[i]);
                // FindStringExact returns -1 when no entry matches, and the assertion message is
                // the label so a failure names the missing entry.
                int index = combo.FindStringExact(comboAndLabel[i + 1]);
                Assert.True(index >= 0, comboAndLabel[i + 1]);
                // Setting SelectedIndex raises the combo's change event, just as a user's pick
                // would.
                combo.SelectedIndex = index;
            }
        }

        private static double Zoom(MainForm form)
        {
            // MyZoomFit is read from the view by reflection; 1.0 means 100%.
            return Get<double>(View(form), "MyZoomFit");
        }

        private static void Click(MainForm form, MouseButtons button)
        {
            // The click lands in the middle of the view; both down and up are sent because some
            // buttons are handled on one and some on the other.
            Point center = new Point(View(form).Width / 2, View(form).Height / 2);
            Call(View(form), "OnMouseDown", new MouseEventArgs(button, 1, center.X, center.Y, 0));
            Call(View(form), "OnMouseUp", new MouseEventArgs(button, 1, center.X, center.Y, 0));
            Settle(form);
        }

        private static void Wheel(MainForm form, int delta)
        {
            Call(View(form), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));
            Settle(form);
        }

        private static void Settle(MainForm form)
        {
            // The never-true condition turns each outer call into a fixed wait of up to 150 ms:
            // the first lets a queued action start loading before IsLoading is checked, the last
            // lets the screen catch up after loading ends.
            PumpUntil(() => false, 150);
            PumpUntil(() => !IsLoading(form));
            PumpUntil(() => false, 150);
        }
    }
}
