using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using dalvitia.elaunch.model;
using Xunit;

// The program keeps its state in singletons, files and the registry: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dalvitia.elaunch.tests
{
    /// <summary>
    /// A private folder for the program's data, start menu and registry, set up before the program
    /// first reads where they are, and a script that stands in for Eclipse.
    /// </summary>
    internal static class Sandbox
    {
        public static readonly string Dir;
        public static readonly string Eclipse;
        public static readonly string Workspace;
        private static readonly string argsFile;

        static Sandbox()
        {
            Dir = Path.Combine(Path.GetTempPath(), "elaunch-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            // Mono has no Programs folder: the start menu folder is made in the current one.
            Directory.SetCurrentDirectory(Dir);

            Workspace = Directory.CreateDirectory(Path.Combine(Dir, "workspace")).FullName;
            argsFile = Path.Combine(Dir, "eclipse-args.txt");
            Eclipse = Path.Combine(Dir, "eclipse");
            File.WriteAllText(Eclipse, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > " + argsFile + ".tmp\nmv " + argsFile + ".tmp " + argsFile + "\n");
            Process.Start("chmod", "+x \"" + Eclipse + "\"").WaitForExit();
        }

        /// <summary>
        /// Removes every stored configuration.
        /// </summary>
        public static LaunchConfigMgr EmptyConfigs()
        {
            LaunchConfigMgr mgr = LaunchConfigMgr.Instance;
            foreach (string name in mgr.Names)
            {
                mgr.Remove(name);
            }
            return mgr;
        }

        /// <summary>
        /// A configuration that validates.
        /// </summary>
        public static LaunchConfig ValidConfig(string name)
        {
            LaunchConfig config = new LaunchConfig(name);
            config.EclipseLoc = Eclipse;
            config.WorkspaceLoc = Workspace;
            return config;
        }

        public static string StartMenuEntry(string name)
        {
            return Path.Combine(Dir, "eLaunch", name + ".lnk");
        }

        /// <summary>
        /// Runs the action, then waits for the Eclipse script to record its arguments.
        /// </summary>
        public static string[] ArgumentsOfLaunch(Action launch)
        {
            File.Delete(argsFile);
            launch();
            for (int i = 0; i < 100 && !File.Exists(argsFile); i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllLines(argsFile);
        }
    }
}
