using System;
using System.Collections;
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
    /// The preferences and the export dialog (these need a display: the tests run under Xvfb).
    /// </summary>
    public class DialogTests
    {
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

            Preferences read = (Preferences) Activator.CreateInstance(typeof(Preferences), true);
            Assert.Equal(Behavior.Edit, read.DblClickBehavior);
            Assert.False(read.CloseOnLaunch);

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

                Assert.Equal(new object[] { "a", "c" }, new ArrayList(list.CheckedItems).ToArray());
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
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, true);
                dialog.Hide();
                dialog.Show();

                // What MainForm.OnExportConfigs does with the dialog's answer.
                using (FileStream file = new FileStream(dialog.FileName, FileMode.Create))
                {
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
