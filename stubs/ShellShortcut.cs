// Stand-in for MSjogren.Samples.ShellLink.ShellShortcut, the Windows shell link (.lnk) wrapper,
// which no package serves. There is no shell link here: the fields that the callers use are kept
// in a small text file of this stand-in's own, one "Field=value" line each (values escaped), and
// read back from it.
using System;
using System.IO;
using System.Text;

namespace MSjogren.Samples.ShellLink {
    /// <summary>
    /// A shortcut file: its target, arguments, working directory and description.
    /// </summary>
    public class ShellShortcut : IDisposable {
        private string linkPath;

        private string path             = "";
        private string arguments        = "";
        private string workingDirectory = "";
        private string description      = "";

        /// <summary>
        /// Opens the shortcut at the specified pathname, reading its fields when the file exists.
        /// </summary>
        /// <param name="linkPath">Pathname of the shortcut file</param>
        public ShellShortcut(string linkPath) {
            this.linkPath = linkPath;
            if (File.Exists(linkPath)) {
                foreach (string line in File.ReadAllLines(linkPath, Encoding.UTF8)) {
                    int sep = line.IndexOf('=');
                    if (sep < 0) {
                        continue;
                    }
                    string value = Uri.UnescapeDataString(line.Substring(sep + 1));
                    switch (line.Substring(0, sep)) {
                        case "Path":             path = value; break;
                        case "Arguments":        arguments = value; break;
                        case "WorkingDirectory": workingDirectory = value; break;
                        case "Description":      description = value; break;
                    }
                }
            }
        }

        /// <summary>Pathname of the shortcut's target.</summary>
        public string Path {
            get { return path; }
            set { path = value ?? ""; }
        }

        /// <summary>Arguments passed to the target.</summary>
        public string Arguments {
            get { return arguments; }
            set { arguments = value ?? ""; }
        }

        /// <summary>Folder the target starts in.</summary>
        public string WorkingDirectory {
            get { return workingDirectory; }
            set { workingDirectory = value ?? ""; }
        }

        /// <summary>Description (the shortcut's comment).</summary>
        public string Description {
            get { return description; }
            set { description = value ?? ""; }
        }

        /// <summary>
        /// Writes the shortcut to its pathname.
        /// </summary>
        public void Save() {
            StringBuilder text = new StringBuilder();
            text.Append("Path=").AppendLine(Uri.EscapeDataString(path));
            text.Append("Arguments=").AppendLine(Uri.EscapeDataString(arguments));
            text.Append("WorkingDirectory=").AppendLine(Uri.EscapeDataString(workingDirectory));
            text.Append("Description=").AppendLine(Uri.EscapeDataString(description));
            File.WriteAllText(linkPath, text.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Releases the shortcut. The stand-in holds nothing open.
        /// </summary>
        public void Dispose() {
        }
    }
}
