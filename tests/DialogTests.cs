/*
 * Drives the dialogs and ncommons controls on a real display, reaching private fields and
 * protected methods through reflection rather than through test hooks. Tests that touch stored
 * configurations or preferences start from Sandbox.EmptyConfigs. Most tests check a state after a
 * hide-and-show cycle or a direct call to a handler that the framework would normally raise.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using dalvitia.elaunch.model;
using dalvitia.elaunch.ui;
using dalvitia.ncommons.ui;
using Xunit;

namespace dalvitia.elaunch.tests
{
    /// <summary>
    /// The dialogs and the controls they are built of (these need a display: the tests run under
    /// Xvfb).
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// GetField with NonPublic | Instance finds only fields declared on the runtime type, not
        /// private fields of base classes. A wrong name gives null and then a
        /// NullReferenceException, and a wrong T gives an InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T) owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void PreferencesAreSavedAndReadBack()
        {
            Sandbox.EmptyConfigs();
            Preferences prefs = Preferences.Instance;
            prefs.DblClickBehavior = Behavior.Edit;
            prefs.CloseOnLaunch = false;
            prefs.Save();

            // Passing true lets Activator use a non-public constructor, so the test checks a fresh
            // instance rather than the singleton that still holds the values in memory.
            Preferences read = (Preferences) Activator.CreateInstance(typeof(Preferences), true);
            Assert.Equal(Behavior.Edit, read.DblClickBehavior);
            Assert.False(read.CloseOnLaunch);

            // After Reset and Save, the test expects a new instance to read Run and
            // close-on-launch true.
            prefs.Reset();
            prefs.Save();
            read = (Preferences) Activator.CreateInstance(typeof(Preferences), true);
            Assert.Equal(Behavior.Run, read.DblClickBehavior);
            Assert.True(read.CloseOnLaunch);
        }

        [Fact]
        public void CheckedListBoxKeepsItsChecksWhileHidden()
        {
            using (Form form = new Form())
            {
                CheckedListBox2 list = new CheckedListBox2();
                form.Controls.Add(list);
                list.DataSource = new string[] { "a", "b", "c" };
                form.Show();
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, true);

                form.Hide();
                form.Show();

                // Indices 0 and 2 are "a" and "c", and these checks must survive the form being
                // hidden and shown again.
                Assert.Equal(new object[] { "a", "c" }, new ArrayList(list.CheckedItems).ToArray());

                // Items added once the data source is gone are shown again unchecked.
                list.DataSource = null;
                // Windows Forms rejects Items.Add while a DataSource is set, so the source is
                // cleared first, which also empties the list.
                list.Hide();
                list.Items.Add("d");
                list.Show();
                Assert.Equal(new object[] { "d" }, new ArrayList(list.Items).ToArray());
                Assert.Empty(list.CheckedItems);
            }
        }

        [Fact]
        public void ABrowseFieldTellsItsOwnerWhenItIsModified()
        {
            using (BrowseField field = new BrowseField())
            {
                int changes = 0;
                field.ModifiedChanged += (sender, e) => changes++;
                // Expects exactly one event, which assumes Modified starts false.
                field.Modified = true;
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void AZoomedTransparentPictureKeepsItsShapeAndTransparentColour()
        {
            using (Bitmap image = new Bitmap(10, 10))
            using (Bitmap screen = new Bitmap(40, 20))
            using (Graphics graphics = Graphics.FromImage(screen))
            using (TransPictureBox box = new TransPictureBox())
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.White, 0, 0, 10, 5);
                }
                // Zoom scales the 10x10 image by min(40/10, 20/10) = 2 into a 20x20 area centred
                // at x 10 to 30. Pixel (20,15) falls in the red lower half, (20,5) falls in the
                // white upper half and must show the blue background, and (5,15) lies outside the
                // image.
                graphics.Clear(Color.Blue);
                box.Size = screen.Size;
                box.Image = image;
                box.SizeMode = PictureBoxSizeMode.Zoom;

                // Calling OnPaint directly paints into the bitmap's Graphics without showing the
                // box.
                typeof(TransPictureBox).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { new PaintEventArgs(graphics, box.ClientRectangle) });

                Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(20, 15).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(20, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(5, 15).ToArgb());
            }
        }

        [Fact]
        public void AClearedHeapSizeParsesAsNotGiven()
        {
            using (ConfigDialog dialog = new ConfigDialog(Sandbox.ValidConfig("Heap")))
            {
                // What the Xms field's binding does with the text the user left: Windows Forms
                // stores the result only when it is of the property's type.
                Binding binding = Field<Control>(dialog, "xmsField").DataBindings["Text"];
                // The empty text stands for a cleared field, and uint is the type the bound
                // property needs.
                ConvertEventArgs parse = new ConvertEventArgs("", typeof(uint));
                typeof(Binding).GetMethod("OnParse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(binding, new object[] { parse });

                // The cast compares boxed values, so an int 0 from the parse handler would not
                // equal 0u and the test would fail.
                Assert.Equal((object) 0u, parse.Value);
            }
        }

        [Fact]
        public void TheExportDialogKeepsItsChecksAndExportsOnlyThoseConfigurations()
        {
            LaunchConfigMgr mgr = Sandbox.EmptyConfigs();
            mgr.Add(Sandbox.ValidConfig("One"));
            mgr.Add(Sandbox.ValidConfig("Two"));
            mgr.Add(Sandbox.ValidConfig("Three"));
            using (ConfigExportDialog dialog = new ConfigExportDialog())
            {
                CheckedListBox2 list = Field<CheckedListBox2>(dialog, "configList");
                Field<BrowseField>(dialog, "fileField").Text = Path.Combine(Sandbox.Dir, "chosen.xml");
                dialog.Show();
                // The assertions need indices 0 and 2 to be One and Two, so the list order is not
                // the order in which the configurations were added.
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, true);
                dialog.Hide();
                dialog.Show();

                // What MainForm.OnExportConfigs does with the dialog's answer.
                using (FileStream file = new FileStream(dialog.FileName, FileMode.Create))
                {
                    // Only dialog.Configs is written, so the output should hold exactly the
                    // checked configurations.
                    LaunchConfigMgr.Save(file, dialog.Configs);
                }
                string text = File.ReadAllText(dialog.FileName);
                Assert.Contains("<Name>One</Name>", text);
                Assert.Contains("<Name>Two</Name>", text);
                Assert.DoesNotContain("<Name>Three</Name>", text);
            }
        }
    }
}
