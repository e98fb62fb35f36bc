/*
 * Builds a list of javaw.exe paths from the local machine registry. It reads each version subkey
 * under the JDK key, then each one under the JRE key, and appends the fixed bin suffix to that
 * version's JavaHome value. A path found under both keys is kept once, and the list is sorted
 * before it is returned. Each read of VM builds a new list, and no state is kept between reads.
 */
using Microsoft.Win32;
using System;
using System.Collections;

namespace dalvitia.elaunch.utils {
    /// <summary>
    /// Only the static VM property is exposed, so the class is never instantiated.
    /// </summary>
    public sealed class JavaInfo {
        private const string JAVAW_PATH = @"\bin\javaw.exe";
        private const string JDK_REG_KEY = @"SOFTWARE\JavaSoft\Java Development Kit";
        private const string JRE_REG_KEY = @"SOFTWARE\JavaSoft\Java Runtime Environment";


        //---
        // Private Constructor
        //---
        private JavaInfo() { }


        /// <summary>
        /// Returns strings only, and yields an empty list when neither key exists or no javaw file
        /// is found.
        /// </summary>
        public static IList VM {
            get {
                ArrayList versions = new ArrayList();
                // A missing key gives null, which the following check turns into a skipped pass.
                RegistryKey javaKey = Registry.LocalMachine.OpenSubKey(JDK_REG_KEY);

                if (javaKey != null) {
                    string[] javaVersions = javaKey.GetSubKeyNames();
                    RegistryKey versionSubKey;
                    string javaHome;

                    foreach (string javaVersion in javaVersions) {
                            versionSubKey = javaKey.OpenSubKey(javaVersion);

                            if (versionSubKey != null) {
                                object home = versionSubKey.GetValue("JavaHome");
                                // For example, a JavaHome of C:\Java\jdk is built into
                                // C:\Java\jdk\bin\javaw.exe. A null home would give just the
                                // suffix, so it is rejected below.
                                javaHome = home + JAVAW_PATH;
                                // A version without a JavaHome is passed over. The duplicate check
                                // is an exact, case-sensitive string match, and a path is kept only
                                // if the file exists on disk.
                                if ((home != null) && (Array.IndexOf(versions.ToArray(), javaHome) == -1) && (System.IO.File.Exists(javaHome))) {
                                    versions.Add(javaHome);
                                }
                                versionSubKey.Close();
                            }
                    }

                    javaKey.Close();
                }

                // This runs after the JDK pass, so an install listed under both keys keeps the
                // entry it gained from the JDK pass.
                RegistryKey jreKey = Registry.LocalMachine.OpenSubKey(JRE_REG_KEY);

                if (jreKey != null) {
                    string[] jreVersions = jreKey.GetSubKeyNames();
                    RegistryKey versionKey;
                    string javaHome;

                    foreach (string jreVersion in jreVersions) {
                        versionKey = jreKey.OpenSubKey(jreVersion);

                        if (versionKey != null) {
                            object home = versionKey.GetValue("JavaHome");
                            javaHome = home + JAVAW_PATH;
                            if ((home != null) && (Array.IndexOf(versions.ToArray(), javaHome) == -1) && (System.IO.File.Exists(javaHome))) {
                                versions.Add(javaHome);
                            }
                            versionKey.Close();
                        }
                    }

                    jreKey.Close();
                }

                // The default comparer orders entries alphabetically by path, not by Java version.
                versions.Sort();
                return versions;
            }
        }
    }
}
