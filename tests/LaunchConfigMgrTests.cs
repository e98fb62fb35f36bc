using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using dalvitia.elaunch.model;
using dalvitia.elaunch.ui;
using dalvitia.elaunch.utils;
using MSjogren.Samples.ShellLink;
using Xunit;

namespace dalvitia.elaunch.tests
{
    /// <summary>
    /// What a user does with stored configurations: add, edit, duplicate, remove, launch, export
    /// and import.
    /// </summary>
    public class LaunchConfigMgrTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets the shared
        /// singleton emptied of whatever earlier tests stored.
        /// </summary>
        private readonly LaunchConfigMgr mgr = Sandbox.EmptyConfigs();

        private static string ConfigsFile
        {
            // The file the manager persists to; tests read it directly, or overwrite it to see how
            // the manager reacts.
            get { return Path.Combine(ProgramStorage.AppDataPath, LaunchConfigMgr.CONFIGS_FILE); }
        }

        private static MemoryStream Export(params LaunchConfig[] configs)
        {
            MemoryStream stream = new MemoryStream();
            LaunchConfigMgr.Save(stream, configs);
            // ToArray copies every written byte whatever position Save leaves, and the new stream
            // starts at position 0, ready for reading or for another ToArray.
            return new MemoryStream(stream.ToArray());
        }

        private static FileStream WriteFile(string name, byte[] content)
        {
            string path = Path.Combine(Sandbox.Dir, name);
            File.WriteAllBytes(path, content);
            // FileMode.Open gives Import a real file stream; callers dispose it in a using block
            // before they assert on the results.
            return new FileStream(path, FileMode.Open);
        }

        [Fact]
        public void AddedConfigurationsAreStoredSortedWithStartMenuShortcuts()
        {
            LaunchConfig config = Sandbox.ValidConfig("Zeta");
            config.Description = "Nightly build";
            mgr.Add(config);
            mgr.Add(Sandbox.ValidConfig("alpha"));

            // Persistence is checked right after Add, with no separate save call.
            Assert.Contains("<Name>Zeta</Name>", File.ReadAllText(ConfigsFile));
            Assert.True(File.Exists(Sandbox.StartMenuEntry("Zeta")));
            IList configs = mgr.Configs;
            // Sorting ignores case here: by ordinal comparison 'Z' (90) would come before 'a'
            // (97), yet "alpha" comes first.
            Assert.Equal("alpha", configs[0].ToString());
            LaunchConfig stored = (LaunchConfig) configs[1];
            // Info joins the description and the full command line with Environment.NewLine.
            Assert.Equal("Nightly build" + Environment.NewLine + config.CmdLine, stored.Info);
        }

        [Fact]
        public void StoredConfigurationsAreReadBackFromTheFile()
        {
            LaunchConfig config = Sandbox.ValidConfig("Stored");
            config.Xmx = 300;
            config.XmxUnits = Magnitude.KBytes;
            config.Clean = true;
            mgr.Add(config);

            // The true argument lets Activator reach the non-public constructor, giving an
            // instance apart from the emptied singleton; it still sees the configuration, with the
            // same KB heap size and clean flag in its arguments.
            LaunchConfigMgr fresh = (LaunchConfigMgr) Activator.CreateInstance(typeof(LaunchConfigMgr), true);
            Assert.Equal(config.Arguments, fresh["Stored"].Arguments);
        }

        [Fact]
        public void EditRenamesAndMovesTheShortcut()
        {
            mgr.Add(Sandbox.ValidConfig("Old"));
            LaunchConfig config = mgr["Old"];
            config.Name = "New";
            config.Refresh = true;

            // Replace is keyed by the old name, so the renamed object takes the place of the entry
            // it came from, and the shortcut moves along with the name.
            mgr.Replace("Old", config);

            Assert.Equal(new[] { "New" }, mgr.Names);
            Assert.True(mgr["New"].Refresh);
            Assert.False(File.Exists(Sandbox.StartMenuEntry("Old")));
            Assert.True(File.Exists(Sandbox.StartMenuEntry("New")));
        }

        [Fact]
        public void DuplicateCopiesUnderAFreshName()
        {
            LaunchConfig config = Sandbox.ValidConfig("Config1");
            config.VMArgs = "-ea";
            mgr.Add(config);

            LaunchConfig dup = mgr.Dup("Config1");

            Assert.NotEqual("Config1", dup.Name);
            Assert.Equal(config.Arguments, dup.Arguments);
            // Duplicating a name that is not stored gives null rather than an exception.
            Assert.Null(mgr.Dup("Missing"));
        }

        [Fact]
        public void RemoveDeletesTheShortcutToo()
        {
            mgr.Add(Sandbox.ValidConfig("Gone"));
            mgr.Remove("Gone");

            Assert.False(mgr.Contains("Gone"));
            Assert.False(File.Exists(Sandbox.StartMenuEntry("Gone")));
        }

        [Fact]
        public void LaunchStartsEclipseWithTheArguments()
        {
            LaunchConfig config = Sandbox.ValidConfig("Run");
            config.TaskbarName = "My Work";
            config.ShowSplash = false;
            config.Xmx = 512;
            mgr.Add(config);

            // The lambda defers the launch so ArgumentsOfLaunch can delete the previous argument
            // file first.
            string[] args = Sandbox.ArgumentsOfLaunch(() => mgr.Launch("Run"));

            // Xmx 512 with the default megabyte unit becomes -Xmx512m, and ShowSplash false
            // becomes -nosplash; the VM option follows -vmargs, after all Eclipse arguments.
            Assert.Equal(new[] { "-data", Sandbox.Workspace, "-name", "My Work", "-nosplash", "-vmargs", "-Xmx512m" }, args);
        }

        [Fact]
        public void CommandLineLaunchFindsTheConfigurationByName()
        {
            mgr.Add(Sandbox.ValidConfig("Cmd"));
            // MainForm.Launch is private and static and is reached by reflection, to test the path
            // a launch takes when only a configuration name is given.
            MethodInfo launch = typeof(MainForm).GetMethod("Launch", BindingFlags.NonPublic | BindingFlags.Static);

            string[] args = Sandbox.ArgumentsOfLaunch(() => launch.Invoke(null, new object[] { "Cmd" }));

            // ValidConfig sets only the Eclipse and workspace locations, so -data is the only
            // argument.
            Assert.Equal(new[] { "-data", Sandbox.Workspace }, args);
        }

        [Fact]
        public void ExportedConfigurationsImportAgain()
        {
            LaunchConfig config = Sandbox.ValidConfig("Shared");
            // The newline, ampersand and angle brackets check that the text survives XML escaping
            // on export and import.
            config.Description = "Line one\nline two & <more>";
            config.Xms = 64;

            using (FileStream file = WriteFile("export.xml", Export(config).ToArray()))
            {
                mgr.Import(file);
            }

            LaunchConfig imported = mgr["Shared"];
            Assert.Equal(config.Info, imported.Info);
            Assert.True(File.Exists(Sandbox.StartMenuEntry("Shared")));
        }

        [Fact]
        public void AFileTheSchemaRejectsIsNotImported()
        {
            mgr.Add(Sandbox.ValidConfig("Kept"));
            // Xms is written as 0 when it is not set, so replacing that element with a non-number
            // makes the schema reject the file.
            string text = Encoding.UTF8.GetString(Export(Sandbox.ValidConfig("Bad")).ToArray())
                .Replace("<Xms>0</Xms>", "<Xms>lots</Xms>");

            using (FileStream file = WriteFile("bad.xml", Encoding.UTF8.GetBytes(text)))
            {
                Assert.Throws<ValidationException>(() => mgr.Import(file));
            }

            // Neither the in-memory list nor the stored file gains the rejected configuration, as
            // the fresh instance shows.
            Assert.Equal(new[] { "Kept" }, mgr.Names);
            LaunchConfigMgr fresh = (LaunchConfigMgr) Activator.CreateInstance(typeof(LaunchConfigMgr), true);
            Assert.Equal(new[] { "Kept" }, fresh.Names);
        }

        [Fact]
        public void AConfigurationsFileTheSchemaRejectsIsNotOverwritten()
        {
            byte[] good = Export(Sandbox.ValidConfig("First"), Sandbox.ValidConfig("Second")).ToArray();
            string text = Encoding.UTF8.GetString(good);
            // LastIndexOf finds the Xms element of Second, the last one written, and leaves First
            // valid.
            int second = text.LastIndexOf("<Xms>0</Xms>");
            // 12 is the length of "<Xms>0</Xms>", so the text after it resumes just past the
            // replaced element.
            byte[] bad = Encoding.UTF8.GetBytes(text.Substring(0, second) + "<Xms>lots</Xms>" + text.Substring(second + 12));
            File.WriteAllBytes(ConfigsFile, bad);

            // Reading, adding and importing each fail while the stored file is rejected, and none
            // of them writes over it.
            Assert.Throws<ValidationException>(() => mgr.Count);
            Assert.Throws<ValidationException>(() => mgr.Add(Sandbox.ValidConfig("Third")));
            using (FileStream file = WriteFile("third.xml", Export(Sandbox.ValidConfig("Third")).ToArray()))
            {
                Assert.Throws<ValidationException>(() => mgr.Import(file));
            }
            Assert.Equal(bad, File.ReadAllBytes(ConfigsFile));

            // Mended by hand, the file is read again, whole.
            File.WriteAllBytes(ConfigsFile, good);
            // Both entries come back in file order, so a failed load leaves nothing behind that
            // hides the mended file.
            Assert.Equal(new[] { "First", "Second" }, mgr.Names);
        }

        [Fact]
        public void AnExportedShortcutImportsAsTheSameConfiguration()
        {
            LaunchConfig config = Sandbox.ValidConfig("Linked");
            config.VMLoc = Sandbox.Eclipse;
            config.EclipseArgs = "-perspective \"Java Browsing\"";
            config.Description = "Shortcut";
            string path = Path.Combine(Sandbox.Dir, "Linked.lnk");
            // Writes a .lnk whose target, arguments, working directory and description are read
            // back below.
            config.ExportShortcut(path);

            // What MainForm.ImportShortcut does before it opens the dialog.
            ShellShortcut shortcut = new ShellShortcut(path);
            LaunchConfig imported = mgr.New();
            imported.Name = Path.GetFileNameWithoutExtension(path);
            imported.EclipseLoc = shortcut.Path;
            imported.Parse(shortcut.Arguments);

            // Comparing CmdLine covers both the shortcut target and the quoted -perspective
            // argument surviving the round trip.
            Assert.Equal(config.CmdLine, imported.CmdLine);
            // The working directory is expected to be Sandbox.Dir, the folder that holds the
            // Eclipse script the configuration points to.
            Assert.Equal(Sandbox.Dir, shortcut.WorkingDirectory);
            Assert.Equal("Shortcut", shortcut.Description);
        }
    }
}
