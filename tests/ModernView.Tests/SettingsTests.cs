/*
 * Drives the settings dialog (ConfigForm) inside a running MainForm and checks three things for
 * each choice: it changes the view, it is written to the program's Settings.Default, and it comes
 * back in a reopened dialog. It also checks reset, the About box, and the help and file-properties
 * actions. Each test builds a temporary folder of generated images and runs inside WithMainForm.
 * It opens the dialog through the view's ShowConfig action and pumps messages with PumpUntil until
 * loading ends before asserting. Private fields and handlers are reached by name through Get and
 * Call, so renaming one breaks these tests when they run, not when they build.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    /// <summary>
    /// The settings dialog as the program opens it (non-modal): its choices reach the running view
    /// with the meaning of their labels, persist, reset; the About box; the help page.
    /// Settings.Default is reset before and after each test.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Resetting here and again in Dispose means every test starts from default settings and
        /// hands none of its changes to the next test.
        /// </summary>
        public SettingsTests() { Defaults.Reset(); }

        public void Dispose() { Defaults.Reset(); }

        /// <summary>The program's Settings.Default (an internal class).</summary>
        private static ApplicationSettingsBase Defaults
        {
            // Settings is internal, so it is found by full type name in the program's assembly and
            // its static Default property is read by reflection; if the type is not found, GetType
            // returns null and this getter throws.
            get { return (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("ModernView.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        [Fact]
        public void DialogChoiceTakesEffectAndPersists()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);
            string big = MakeImage(dir, "b.png", 3000, 2000, Color.Blue);

            WithMainForm(new[] { dir }, form =>
            {
                ConfigForm config = OpenConfig(form);
                // The dialog is closed without any confirm step, so setting SelectedIndex alone is
                // expected to apply and save the choice.
                Get<ComboBox>(config, "openImageZoomIndex").SelectedIndex = (int)EnumOpenImageZoomIndex.At100Percent;
                config.Close();

                // The 3000 x 2000 image is meant to be larger than the window, so a zoom of
                // exactly 1.0 (to three decimals) shows that the At100Percent choice was used
                // rather than a fit.
                Open(form, big);
                Assert.Equal(1.0, Get<double>(View(form), "MyZoomFit"), 3);
                // Reload drops the in-memory values and rereads the stored ones, so this checks
                // that the choice persisted, not just that the live object holds it.
                Defaults.Reload();
                Assert.Equal((int)EnumOpenImageZoomIndex.At100Percent, Defaults["OpenImageZoomIndex"]);
            });
        }

        [Fact]
        public void CornerChosenInDialogOpensImageAtThatCorner()
        {
            string dir = NewFolder();
            string small = MakeImage(dir, "a.png", 40, 30, Color.Red);
            string big = MakeImage(dir, "b.png", 3000, 3000, Color.Blue);
            string wide = MakeImage(dir, "c.png", 6000, 1000, Color.Green);
            string tall = MakeImage(dir, "d.png", 1000, 6000, Color.Yellow);

            WithMainForm(new[] { dir }, form =>
            {
                ConfigForm config = OpenConfig(form);
                Get<ComboBox>(config, "openImageZoomIndex").SelectedIndex = (int)EnumOpenImageZoomIndex.At100Percent;
                // The expected corner comes from the label text, not from the index, so each of
                // the four entries is checked by what it says.
                for (int corner = 0; corner < 4; corner++)
                {
                    // Panoramas take the opposite corner, so each combo is seen on its own.
                    Get<ComboBox>(config, "openImagePosIndex").SelectedIndex = corner;
                    // 3 - corner maps 0, 1, 2, 3 to 3, 2, 1, 0, so the panorama combo never holds
                    // the same index as the position combo.
                    Get<ComboBox>(config, "openPanoramaImageIndex").SelectedIndex = 3 - corner;
                    string label = Get<ComboBox>(config, "openImagePosIndex").Text;
                    // For example, a label that starts with "Right" and ends with "bottom" expects
                    // the far end on both axes.
                    bool right = label.StartsWith("Right"), bottom = label.EndsWith("bottom");

                    // Opening the small image first means the next Open is a change of file, so
                    // its wait ends only after the big image has loaded anew under the current
                    // corner.
                    Open(form, small);
                    Open(form, big);
                    // The label is the assertion message, so a failure names the corner that
                    // broke.
                    Assert.True(right == AtFarEnd(form, "xDim") && bottom == AtFarEnd(form, "yDim"), label);
                    Open(form, wide);
                    // The 6000 x 1000 image is the wide panorama, and only its horizontal axis is
                    // checked: it must sit at the end opposite the normal corner's.
                    Assert.True(right != AtFarEnd(form, "xDim"), "panorama opposite " + label);
                    Open(form, tall);
                    // The 1000 x 6000 image is the tall panorama, and only its vertical axis is
                    // checked.
                    Assert.True(bottom != AtFarEnd(form, "yDim"), "panorama opposite " + label);
                }
            });
        }

        [Fact]
        public void EveryControlWritesAndReadsTheSettingOfItsName()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);
            // Controls whose setting name is not their own name.
            var names = new Dictionary<string, string>
            {
                { "applyLastViewingState", "OpenImageApplyViewingState" }, { "enableMipmap", "EnableMipmapping" },
                { "mouseWheelSelect", "WheelSelect" }, { "thumbHeightListBox", "ThumbHeightIndex" },
                { "thumbAspectListBox", "ThumbAspectIndex" }, { "zoomStepsRelativeRadio", "ZoomStepsRelative" },
                { "absoluteInstantZoomRadio", "AbsoluteInstantZoom" }, { "configTab", "ConfigTabSelectedIndex" },
            };

            WithMainForm(new[] { dir }, form =>
            {
                ConfigForm config = OpenConfig(form);
                var set = new Dictionary<string, decimal>();
                // Every instance field of the dialog is visited, private ones included, and
                // matched to a setting through the table above or by a case-insensitive match with
                // a property of Settings.
                foreach (var field in typeof(ConfigForm).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                {
                    // For example, a field spaceKeyIndex matches the property SpaceKeyIndex
                    // directly, while enableMipmap must go through the table to EnableMipmapping.
                    string setting = names.TryGetValue(field.Name, out string n) ? n
                        : Defaults.GetType().GetProperties().Select(p => p.Name).FirstOrDefault(p => string.Equals(p, field.Name, StringComparison.OrdinalIgnoreCase));
                    Control control = field.GetValue(config) as Control;
                    // Fields with no matching setting, fields that hold no control, and picture
                    // boxes are skipped.
                    if (setting == null || control == null || control is PictureBox)
                        continue;
                    // Change returns the new value as a decimal, so check boxes, numbers, sliders
                    // and indices all compare alike with the stored setting after
                    // Convert.ToDecimal.
                    decimal value = Change(control);
                    // A change may start an image reload, and waiting for it keeps the next change
                    // from landing in the middle of a load.
                    PumpUntil(() => !IsLoading(form));
                    Assert.True(value == Convert.ToDecimal(Defaults[setting]), field.Name + " -> " + setting);
                    set[field.Name] = value;
                }
                // A floor of 85 catches the name matching silently skipping most controls, while
                // still letting the count grow.
                Assert.True(set.Count >= 85, "controls checked: " + set.Count);
                config.Close();

                // A new dialog shows each control what was stored under its name.
                config = OpenConfig(form);
                // Each control is only read here, not changed, and compared with the value stored
                // when it was changed above.
                foreach (var pair in set)
                    Assert.True(pair.Value == Value(Get<Control>(config, pair.Key)), "reopened " + pair.Key);
                config.Close();
            });
        }

        [Fact]
        public void ResetButtonRestoresDefaultsInViewAndOnDisk()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);

            WithMainForm(new[] { dir }, form =>
            {
                KeyMouseMap map = Get<KeyMouseMap>(form, "keyMouseMap");
                ConfigForm config = OpenConfig(form);
                // Setting Space to NextFile and saving makes the stored value differ from the
                // default, so the reset has something to undo on disk.
                Get<ComboBox>(config, "spaceKeyIndex").SelectedIndex = (int)EnumSpaceKeyIndex.NextFile;
                Defaults.Save();
                // The key map already reflects the new choice before any reset.
                Assert.Equal(Actions.NextFile, map.KeyDownPeek(new KeyEventArgs(Keys.Space)));

                // The reset handler is called directly, with the same arguments a button click
                // would pass.
                Call(config, "restoreSettingsButton_Click", config, EventArgs.Empty);
                PumpUntil(() => !IsLoading(form));
                // After the reset, Space is expected back on InstantZoomThenPanKeyboard, matching
                // the default UseInstantZoom index checked below.
                Assert.Equal(Actions.InstantZoomThenPanKeyboard, map.KeyDownPeek(new KeyEventArgs(Keys.Space)));
                Defaults.Reload();
                Assert.Equal((int)EnumSpaceKeyIndex.UseInstantZoom, Defaults["SpaceKeyIndex"]);
            });
        }

        [Fact]
        public void AboutButtonShowsTheAboutBox()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);

            WithMainForm(new[] { dir }, form =>
            {
                ConfigForm config = OpenConfig(form);
                string shown = null;
                // The About box is modal: a timer in its loop reads and closes it.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    AboutBox box = Application.OpenForms.OfType<AboutBox>().FirstOrDefault();
                    // Ticks that come before the box is shown return early, so the timer keeps
                    // polling every 100 ms until the box is up.
                    if (box == null || !box.Visible)
                        return;
                    // Stopping first keeps a later tick from reading a box that is already closed.
                    timer.Stop();
                    shown = Get<Label>(box, "versionLabel").Text;
                    box.Close();
                };
                timer.Start();
                // This is a Windows Forms timer, so its ticks run on this thread inside the modal
                // loop. The call returns once the timer has closed the box, so shown has been set
                // by then.
                Call(config, "aboutButton_Click", config, EventArgs.Empty);
                timer.Dispose();
                Assert.Equal(Misc.GetVersion(), shown);
            });
        }

        [Fact]
        public void HelpAndFilePropertiesLeaveTheViewAsItWas()
        {
            string dir = NewFolder();
            string path = MakeImage(dir, "a.png", 40, 30, Color.Red);

            WithMainForm(new[] { dir }, form =>
            {
                // ShowHelp opens the page only when it sits beside the program.
                string help = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "ModernView Help.html");
                // The test fails early if the help page was not copied next to the program
                // assembly it runs against.
                Assert.True(File.Exists(help));
                View(form).DoActions(Actions.ShowHelp, EnumZoomMode.Disable);
                View(form).DoActions(Actions.ShowFileProperties, EnumZoomMode.Disable);
                // A condition that is never true turns PumpUntil into a fixed wait of its 200
                // limit, with messages pumped the whole time.
                PumpUntil(() => false, 200);
                // The unchanged current file and the visible form show that neither action
                // replaced the image or hid the main window.
                Assert.Equal(path, Files(form).CurrentFile.LoadFullName);
                Assert.True(form.Visible);
            });
        }

        /// <summary>Opens the dialog as the config key and button do.</summary>
        private static ConfigForm OpenConfig(MainForm form)
        {
            // The dialog is non-modal, so the action returns at once; the short pump lets it
            // appear before the form's configForm field is read.
            View(form).DoActions(Actions.ShowConfig, EnumZoomMode.Disable);
            PumpUntil(() => false, 100);
            return Get<ConfigForm>(form, "configForm");
        }

        /// <summary>Opens a file of the list as a thumbnail click does, and waits until it is shown.</summary>
        private static void Open(MainForm form, string path)
        {
            Files(form).SetCurrent(path);
            form.LoadFileTextureStart(EnumImageLoad.LoadFile);
            // Waiting for both an idle loader and currentTexImg naming this path keeps the
            // previous image from passing the check; the extra 100 lets follow-up messages run.
            PumpUntil(() => !IsLoading(form) && Get<TexImg>(View(form), "currentTexImg")?.LoadFullName == path);
            PumpUntil(() => false, 100);
        }

        /// <summary>Whether the view shows the right or bottom end of the image on this axis.</summary>
        private static bool AtFarEnd(MainForm form, string axis)
        {
            // Any view position past half the scaled image size counts as the far end. For
            // example, with ScaledImage 6000, a ViewPos of 3001 is far and 3000 is near.
            ViewCoreScroll dim = Get<ViewCoreScroll>(View(form), axis);
            return dim.ViewPos > dim.ScaledImage / 2;
        }

        /// <summary>
        /// Reads a control in the units of its setting: booleans as 1 or 0, numbers as themselves,
        /// and combo boxes, list boxes and tabs by selected index; any other control type throws
        /// with its name.
        /// </summary>
        private static decimal Value(Control control)
        {
            switch (control)
            {
                case CheckBox c: return c.Checked ? 1 : 0;
                case RadioButton r: return r.Checked ? 1 : 0;
                case NumericUpDown n: return n.Value;
                case TrackBar t: return t.Value;
                case ListControl l: return l.SelectedIndex;
                case TabControl t: return t.SelectedIndex;
            }
            throw new ArgumentException(control.Name);
        }

        /// <summary>Gives the control another valid value as a user would, and returns it.</summary>
        private static decimal Change(Control control)
        {
            switch (control)
            {
                case CheckBox c: c.Checked = !c.Checked; break;
                case RadioButton r: r.Checked = !r.Checked; break;
                // Steps up by one Increment unless that passes Maximum, and otherwise steps down.
                // For example, Value 10, Increment 5, Maximum 12 gives 5.
                case NumericUpDown n: n.Value = n.Value + n.Increment <= n.Maximum ? n.Value + n.Increment : n.Value - n.Increment; break;
                case TrackBar t:
                    // Jumps to Maximum, or to Minimum when already there. OnScroll is raised by
                    // reflection because setting Value in code does not raise Scroll, which is the
                    // event a user drag gives.
                    t.Value = t.Value != t.Maximum ? t.Maximum : t.Minimum;
                    Call(t, "OnScroll", EventArgs.Empty);
                    break;
                // Moves to the next index and wraps to 0; for example, index 2 of 3 items becomes
                // 0.
                case ComboBox b: b.SelectedIndex = (b.SelectedIndex + 1) % b.Items.Count; break;
                case ListBox l: l.SelectedIndex = (l.SelectedIndex + 1) % l.Items.Count; break;
                case TabControl t: t.SelectedIndex = (t.SelectedIndex + 1) % t.TabCount; break;
            }
            // The value is read back, not computed, so a control that clamps the change reports
            // what it really holds.
            return Value(control);
        }

    }
}
