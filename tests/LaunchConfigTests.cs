/*
 * Pins down LaunchConfig on its own, without the manager: the exact argument string it builds for
 * the launcher, how Parse maps such a string back onto its properties, and what Validate reports.
 * FullConfig sets every property, so ordering, quoting and units can be checked in one string.
 * Faults turns the ValidationError events raised during Validate into "Property:Error" strings, in
 * the order they are raised. Location checks use paths under Sandbox.Dir, and heap checks start
 * from Sandbox.ValidConfig, which validates with no faults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dalvitia.elaunch.model;
using Xunit;

namespace dalvitia.elaunch.tests
{
    /// <summary>
    /// The rules of a configuration: its launcher arguments, their parsing and its validation.
    /// </summary>
    public class LaunchConfigTests
    {
        /// <summary>
        /// Xms is in kilobytes and Xmx keeps the default megabyte unit, so both unit suffixes
        /// appear in the expected string.
        /// </summary>
        private static LaunchConfig FullConfig()
        {
            LaunchConfig config = new LaunchConfig("Full");
            config.EclipseLoc = "/opt/eclipse/eclipse";
            config.VMLoc = "/opt/my jdk/bin/java";
            config.WorkspaceLoc = "/home/me/work space";
            config.TaskbarName = "Work";
            config.Clean = true;
            config.ShowSplash = false;
            config.Refresh = true;
            config.EclipseArgs = "-showlocation";
            config.Xms = 512;
            config.XmsUnits = Magnitude.KBytes;
            config.Xmx = 256;
            config.VMArgs = "-Dx=1";
            return config;
        }

        private static List<string> Faults(LaunchConfig config, out bool valid)
        {
            List<string> faults = new List<string>();
            // Each call subscribes another handler; earlier ones stay attached but fill lists
            // already returned, so each result holds only the faults of this Validate call.
            config.ValidationError += (sender, e) =>
            {
                LaunchConfigValidationEventArgs args = (LaunchConfigValidationEventArgs) e;
                faults.Add(args.Property + ":" + args.Error);
            };
            valid = config.Validate();
            return faults;
        }

        [Fact]
        public void ArgumentsFollowTheLauncherOrderAndQuoteSpaces()
        {
            LaunchConfig config = FullConfig();

            // The order is VM, workspace, taskbar name, the three flags, Eclipse arguments, then
            // -vmargs with Xms, Xmx and the VM arguments; only values holding spaces are quoted,
            // and Xms 512 KB becomes -Xms512k.
            Assert.Equal("-vm \"/opt/my jdk/bin/java\" -data \"/home/me/work space\" -name Work -clean -nosplash -refresh"
                         + " -showlocation -vmargs -Xms512k -Xmx256m -Dx=1", config.Arguments);
            // The Eclipse path is quoted even though it has no spaces.
            Assert.Equal("\"/opt/eclipse/eclipse\" " + config.Arguments, config.CmdLine);
        }

        [Fact]
        public void ArgumentsLeaveOutWhatIsNotGiven()
        {
            LaunchConfig config = new LaunchConfig("Plain");
            // A configuration with nothing set gives an empty string, with no stray -vmargs.
            Assert.Equal("", config.Arguments);

            config.VMArgs = "-ea";
            Assert.Equal("-vmargs -ea", config.Arguments);
        }

        [Fact]
        public void ParsingTheArgumentsGivesTheSameConfigurationBack()
        {
            LaunchConfig config = FullConfig();
            LaunchConfig parsed = new LaunchConfig("Parsed");
            // Round-tripping through Parse must rebuild the same string, including the units and
            // the quoted workspace path.
            parsed.Parse(config.Arguments);

            Assert.Equal(config.Arguments, parsed.Arguments);
            Assert.Equal(Magnitude.KBytes, parsed.XmsUnits);
            Assert.Equal(256u, parsed.Xmx);
            Assert.Equal("/home/me/work space", parsed.WorkspaceLoc);
        }

        [Fact]
        public void ParseSendsUnknownArgumentsToEclipseBeforeVmArgsAndToTheVmAfter()
        {
            LaunchConfig config = new LaunchConfig("Parsed");
            // Only -Xmx64M, with a capital M, is taken into the Xmx property; -Xms1g stays in
            // VMArgs and Xms stays 0.
            config.Parse("-perspective \"Java Browsing\" -vmargs -Xms1g -Xmx64M -server");

            Assert.Equal("-perspective \"Java Browsing\"", config.EclipseArgs);
            Assert.Equal("-Xms1g -server", config.VMArgs);
            Assert.Equal(0u, config.Xms);
            Assert.Equal(64u, config.Xmx);
            // No -nosplash in the input leaves ShowSplash at its default.
            Assert.True(config.ShowSplash);
        }

        [Fact]
        public void ResetRestoresTheDefaultsButKeepsTheName()
        {
            LaunchConfig config = FullConfig();
            int changes = 0;
            // Counts EclipseLoc change notifications, to check that Reset raises exactly one as
            // the path is cleared.
            config.EclipseLocChanged += (sender, e) => changes++;

            config.Reset();

            Assert.Equal("Full", config.Name);
            Assert.Equal(new LaunchConfig("Full").Arguments, config.Arguments);
            Assert.Equal("", config.EclipseLoc);
            Assert.True(config.ShowSplash);
            Assert.Equal(Magnitude.MBytes, config.XmsUnits);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void ValidateMarksMissingAndAbsentLocations()
        {
            bool valid;
            LaunchConfig config = new LaunchConfig("");
            // An empty name and unset Eclipse and workspace locations each report MissingRequired,
            // in that order; VMLoc is optional and adds nothing.
            Assert.Equal(new[] { "Name:MissingRequired", "EclipseLoc:MissingRequired", "WorkspaceLoc:MissingRequired" },
                         Faults(config, out valid));
            Assert.False(valid);

            config = new LaunchConfig("Absent");
            config.EclipseLoc = Path.Combine(Sandbox.Dir, "no-eclipse");
            config.WorkspaceLoc = Path.Combine(Sandbox.Dir, "no-workspace");
            config.VMLoc = Path.Combine(Sandbox.Dir, "no-java");
            // Paths that are set but absent report FileNotFound or DirectoryNotFound, according to
            // what each location must be.
            Assert.Equal(new[] { "EclipseLoc:FileNotFound", "WorkspaceLoc:DirectoryNotFound", "VMLoc:FileNotFound" },
                         Faults(config, out valid));

            // A folder is not an executable, nor a file a workspace.
            config.EclipseLoc = Sandbox.Workspace;
            config.WorkspaceLoc = Sandbox.Eclipse;
            // An empty VM location is accepted, so only two faults remain.
            config.VMLoc = "";
            Assert.Equal(new[] { "EclipseLoc:FileNotFound", "WorkspaceLoc:DirectoryNotFound" }, Faults(config, out valid));
        }

        [Fact]
        public void ValidateChecksHeapSizesAgainstTheVmFloorAndInstalledMemory()
        {
            bool valid;
            LaunchConfig config = Sandbox.ValidConfig("Heap");
            Assert.Empty(Faults(config, out valid));
            Assert.True(valid);

            // 1023 KB is just below the 1 MB Xms floor, and 2047 KB is just below the 2 MB (2048
            // KB) Xmx floor.
            config.Xms = 1023;
            config.XmsUnits = Magnitude.KBytes;
            config.Xmx = 2047;
            config.XmxUnits = Magnitude.KBytes;
            Assert.Equal(new[] { "Xms:LoLimit", "Xmx:LoLimit" }, Faults(config, out valid));

            // The floors themselves are accepted.
            config.Xms = 1024;
            config.Xmx = 2;
            config.XmxUnits = Magnitude.MBytes;
            Assert.Empty(Faults(config, out valid));

            // 4,000,000,000 MB is far beyond installed memory yet still fits the unsigned Xmx, and
            // gives HiLimit alone.
            config.Xmx = 4000000000;
            Assert.Equal(new[] { "Xmx:HiLimit" }, Faults(config, out valid));

            config.Xms = 64;
            config.XmsUnits = Magnitude.MBytes;
            config.Xmx = 32;
            // Xms at 64 MB against Xmx at 32 MB is reported on Xms only, and valid turns false.
            Assert.Equal(new[] { "Xms:XmsAboveXmx" }, Faults(config, out valid));
            Assert.False(valid);
        }

        [Fact]
        public void ConfigurationsSortByName()
        {
            LaunchConfig[] configs = { new LaunchConfig("beta"), new LaunchConfig("Alpha"), new LaunchConfig("gamma") };
            Array.Sort(configs);
            // Array.Sort uses LaunchConfig's own comparison, and string.Join prints each item
            // through ToString, which gives the name.
            Assert.Equal("Alpha beta gamma", string.Join(" ", (object[]) configs));
        }
    }
}
