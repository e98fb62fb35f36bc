/*
 * Holds one named set of Eclipse start-up settings and raises a change event from each property
 * setter on every assignment. Arguments and CmdLine turn the settings into a launcher command
 * line, and Parse reads such arguments back into the same properties. Validate checks names, paths
 * and heap sizes and reports each fault through ValidationError. Save and Load write and read one
 * Config element, and ExportShortcut writes a shell shortcut. The string settings have to be
 * non-null, because Arguments, Validate and Info read their Length. The name constructor gets this
 * from Reset, and the copy constructor takes it from the source configuration.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using MSjogren.Samples.ShellLink;
using dalvitia.elaunch.utils;
using dalvitia.ncommons.utils;

namespace dalvitia.elaunch.model {
    /// <summary>
    /// A named set of options with which to start Eclipse.
    /// </summary>
    public class LaunchConfig : IComparable {
        // XML configuration
        public const string ELT_CONFIG = "Config";

        // Eclipse launcher arguments
        private const string ARG_VM       = "-vm";
        private const string ARG_DATA     = "-data";
        private const string ARG_NAME     = "-name";
        private const string ARG_CLEAN    = "-clean";
        private const string ARG_NOSPLASH = "-nosplash";
        private const string ARG_REFRESH  = "-refresh";
        private const string ARG_VMARGS   = "-vmargs";
        private const string ARG_XMS      = "-Xms";
        private const string ARG_XMX      = "-Xmx";

        // Smallest heap sizes the Java VM accepts, in kilobytes
        private const ulong XMS_FLOOR = 1024;
        /// <summary>
        /// Both floors are in kilobytes, because Validate compares them with KBytes results. For
        /// example, an Xmx of 1 in MBytes is 1024 KB, which is below 2048 and gives LoLimit.
        /// </summary>
        private const ulong XMX_FLOOR = 2048;

        /// <summary>
        /// Each event fires whenever its property is assigned, even when the value does not change.
        /// Reset, Parse and Load therefore raise them too.
        /// </summary>
        public event EventHandler NameChanged;
        public event EventHandler TaskbarNameChanged;
        public event EventHandler DescriptionChanged;
        public event EventHandler EclipseLocChanged;
        public event EventHandler WorkspaceLocChanged;
        public event EventHandler EclipseArgsChanged;
        public event EventHandler CleanChanged;
        public event EventHandler ShowSplashChanged;
        public event EventHandler RefreshChanged;
        public event EventHandler VMLocChanged;
        public event EventHandler XmsChanged;
        public event EventHandler XmsUnitsChanged;
        public event EventHandler XmxChanged;
        public event EventHandler XmxUnitsChanged;
        public event EventHandler VMArgsChanged;

        /// <summary>
        /// Raised by Validate once for each fault, with LaunchConfigValidationEventArgs.
        /// </summary>
        public event EventHandler ValidationError;

        /// <summary>
        /// The backing fields are read directly by Arguments, Validate, Save and the copy
        /// constructor, so none of those paths raise events.
        /// </summary>
        private string name;
        private string taskbarName;
        private string description;
        private string eclipseLoc;
        private string workspaceLoc;
        private string eclipseArgs;
        private bool clean;
        private bool showSplash;
        private bool refresh;
        private string vmLoc;
        private uint xms;
        private Magnitude xmsUnits;
        private uint xmx;
        private Magnitude xmxUnits;
        private string vmArgs;


        /// <summary>
        /// Creates a configuration with the specified name and default settings.
        /// </summary>
        /// <param name="name">The configuration name</param>
        public LaunchConfig(string name) {
            this.name = name;
            // Reset leaves the name alone, so the field is set first. No handler can be attached
            // yet, so the setters that Reset calls raise nothing.
            Reset();
        }

        /// <summary>
        /// Creates a copy of a configuration.
        /// </summary>
        /// <param name="config">The configuration to copy</param>
        public LaunchConfig(LaunchConfig config) {
            // Fields are copied directly, so no events are raised. The copy starts with no
            // subscribers, because the event fields are not copied.
            name = config.name;
            taskbarName = config.taskbarName;
            description = config.description;
            eclipseLoc = config.eclipseLoc;
            workspaceLoc = config.workspaceLoc;
            eclipseArgs = config.eclipseArgs;
            clean = config.clean;
            showSplash = config.showSplash;
            refresh = config.refresh;
            vmLoc = config.vmLoc;
            xms = config.xms;
            xmsUnits = config.xmsUnits;
            xmx = config.xmx;
            xmxUnits = config.xmxUnits;
            vmArgs = config.vmArgs;
        }


        /// <summary>
        /// Puts every setting but the name back to its default.
        /// </summary>
        public void Reset() {
            // These are the defaults. The splash is shown, and heap sizes of 0 mean no -Xms or
            // -Xmx is emitted. Strings are empty rather than null, so the Length checks elsewhere
            // hold.
            TaskbarName = "";
            Description = "";
            EclipseLoc = "";
            WorkspaceLoc = "";
            EclipseArgs = "";
            Clean = false;
            ShowSplash = true;
            Refresh = false;
            VMLoc = "";
            Xms = 0;
            XmsUnits = Magnitude.MBytes;
            Xmx = 0;
            XmxUnits = Magnitude.MBytes;
            VMArgs = "";
        }


        #region Properties

        public string Name {
            get { return name; }
            set { name = value; Raise(NameChanged); }
        }

        /// <summary>Name Eclipse shows in the taskbar (-name).</summary>
        public string TaskbarName {
            get { return taskbarName; }
            set { taskbarName = value; Raise(TaskbarNameChanged); }
        }

        public string Description {
            get { return description; }
            set { description = value; Raise(DescriptionChanged); }
        }

        /// <summary>Pathname of the Eclipse executable.</summary>
        public string EclipseLoc {
            get { return eclipseLoc; }
            set { eclipseLoc = value; Raise(EclipseLocChanged); }
        }

        /// <summary>Workspace folder (-data).</summary>
        public string WorkspaceLoc {
            get { return workspaceLoc; }
            set { workspaceLoc = value; Raise(WorkspaceLocChanged); }
        }

        /// <summary>Further arguments for Eclipse, placed before -vmargs.</summary>
        public string EclipseArgs {
            get { return eclipseArgs; }
            set { eclipseArgs = value; Raise(EclipseArgsChanged); }
        }

        public bool Clean {
            get { return clean; }
            set { clean = value; Raise(CleanChanged); }
        }

        public bool ShowSplash {
            get { return showSplash; }
            set { showSplash = value; Raise(ShowSplashChanged); }
        }

        public bool Refresh {
            get { return refresh; }
            set { refresh = value; Raise(RefreshChanged); }
        }

        /// <summary>Pathname of the Java VM (-vm); empty for Eclipse's own choice.</summary>
        public string VMLoc {
            get { return vmLoc; }
            set { vmLoc = value; Raise(VMLocChanged); }
        }

        /// <summary>Initial heap size in XmsUnits; 0 when not given.</summary>
        public uint Xms {
            get { return xms; }
            set { xms = value; Raise(XmsChanged); }
        }

        public Magnitude XmsUnits {
            get { return xmsUnits; }
            set { xmsUnits = value; Raise(XmsUnitsChanged); }
        }

        /// <summary>Maximum heap size in XmxUnits; 0 when not given.</summary>
        public uint Xmx {
            get { return xmx; }
            set { xmx = value; Raise(XmxChanged); }
        }

        public Magnitude XmxUnits {
            get { return xmxUnits; }
            set { xmxUnits = value; Raise(XmxUnitsChanged); }
        }

        /// <summary>Further arguments for the Java VM, placed after -vmargs.</summary>
        public string VMArgs {
            get { return vmArgs; }
            set { vmArgs = value; Raise(VMArgsChanged); }
        }

        /// <summary>
        /// The Eclipse launcher's arguments for this configuration.
        /// </summary>
        public string Arguments {
            get {
                ArrayList args = new ArrayList();
                // AddOption skips empty values and quotes values that contain a space. For
                // example, a workspace of C:\My Work becomes -data "C:\My Work".
                AddOption(args, ARG_VM, vmLoc);
                AddOption(args, ARG_DATA, workspaceLoc);
                AddOption(args, ARG_NAME, taskbarName);
                if (clean) {
                    args.Add(ARG_CLEAN);
                }
                // ShowSplash is stored positively, so the flag is emitted only when the splash is
                // turned off.
                if (!showSplash) {
                    args.Add(ARG_NOSPLASH);
                }
                if (refresh) {
                    args.Add(ARG_REFRESH);
                }
                // Free text is added trimmed as a single entry, with no splitting or quoting.
                AddText(args, eclipseArgs);

                // VM arguments are gathered separately so that -vmargs is added only when at least
                // one exists. It is appended after every Eclipse argument.
                ArrayList jvmArgs = new ArrayList();
                if (xms != 0) {
                    // For example, an Xms of 256 in MBytes gives -Xms256m, and 512 in KBytes gives
                    // -Xms512k.
                    jvmArgs.Add(ARG_XMS + xms + UnitSuffix(xmsUnits));
                }
                if (xmx != 0) {
                    jvmArgs.Add(ARG_XMX + xmx + UnitSuffix(xmxUnits));
                }
                AddText(jvmArgs, vmArgs);
                if (jvmArgs.Count > 0) {
                    args.Add(ARG_VMARGS);
                    args.AddRange(jvmArgs);
                }
                // For example, a VM of C:\jdk\java.exe, a workspace of C:\ws, splash off and Xmx
                // 512 MBytes give: -vm C:\jdk\java.exe -data C:\ws -nosplash -vmargs -Xmx512m
                return String.Join(" ", (string[]) args.ToArray(typeof(string)));
            }
        }

        /// <summary>
        /// The whole command line: the quoted Eclipse pathname followed by the arguments.
        /// </summary>
        public string CmdLine {
            // The pathname is always quoted, even without spaces. When Arguments is empty, a
            // trailing space remains.
            get { return "\"" + eclipseLoc + "\" " + Arguments; }
        }

        /// <summary>
        /// Text describing the configuration: its description and its command line.
        /// </summary>
        public string Info {
            // With an empty description, only the command line is shown, with no blank first line.
            get { return description.Length == 0 ? CmdLine : description + Environment.NewLine + CmdLine; }
        }

        #endregion


        /// <summary>
        /// Sets the argument settings from an Eclipse launcher command line, the reverse of
        /// Arguments. Unknown arguments before -vmargs go to EclipseArgs, after it to VMArgs.
        /// </summary>
        /// <param name="arguments">The arguments to parse</param>
        public void Parse(string arguments) {
            // Results are collected in locals and assigned after the loop. Every argument setting
            // is therefore overwritten, and any option absent from the text goes back to its
            // default.
            IList args = StringUtils.ParseArgs(arguments);
            ArrayList others = new ArrayList();
            ArrayList jvmOthers = new ArrayList();
            string vm = "", data = "", taskbar = "";
            bool cleanArg = false, noSplash = false, refreshArg = false, inVMArgs = false;
            uint xmsArg = 0, xmxArg = 0;
            Magnitude xmsUnitsArg = Magnitude.MBytes, xmxUnitsArg = Magnitude.MBytes;

            for (int i = 0; i < args.Count; i++) {
                string arg = (string) args[i];
                // An option that needs a value but comes last has none. It falls through to the
                // unknown arguments, so a trailing -data ends up in EclipseArgs.
                bool hasValue = i + 1 < args.Count;
                // Once -vmargs is seen, every later argument belongs to the VM, including a second
                // -vmargs. Heap options are taken into Xms and Xmx, and a later -Xms overrides an
                // earlier one. Everything else is kept for VMArgs.
                if (inVMArgs) {
                    if (!(ParseHeap(arg, ARG_XMS, ref xmsArg, ref xmsUnitsArg) || ParseHeap(arg, ARG_XMX, ref xmxArg, ref xmxUnitsArg))) {
                        jvmOthers.Add(arg);
                    }
                }
                else if (arg == ARG_VMARGS) {
                    inVMArgs = true;
                }
                else if (arg == ARG_VM && hasValue) {
                    vm = (string) args[++i];
                }
                else if (arg == ARG_DATA && hasValue) {
                    data = (string) args[++i];
                }
                else if (arg == ARG_NAME && hasValue) {
                    taskbar = (string) args[++i];
                }
                else if (arg == ARG_CLEAN) {
                    cleanArg = true;
                }
                else if (arg == ARG_NOSPLASH) {
                    noSplash = true;
                }
                else if (arg == ARG_REFRESH) {
                    refreshArg = true;
                }
                else {
                    others.Add(arg);
                }
            }

            // Name, Description and EclipseLoc are not touched, because the launcher arguments do
            // not carry them.
            VMLoc = vm;
            WorkspaceLoc = data;
            TaskbarName = taskbar;
            Clean = cleanArg;
            ShowSplash = !noSplash;
            Refresh = refreshArg;
            // JoinQuoted re-quotes arguments that contain spaces, so Arguments can emit them again
            // as they were.
            EclipseArgs = JoinQuoted(others);
            Xms = xmsArg;
            XmsUnits = xmsUnitsArg;
            Xmx = xmxArg;
            XmxUnits = xmxUnitsArg;
            VMArgs = JoinQuoted(jvmOthers);
        }


        /// <summary>
        /// Checks the configuration, raising ValidationError once for each fault.
        /// </summary>
        /// <returns>True when there is no fault</returns>
        public bool Validate() {
            // Each check that finds a fault sets valid to false, and checking continues, so every
            // fault is reported in one call.
            bool valid = true;

            if (name.Length == 0) {
                valid = Fault("Name", ValidationErrorType.MissingRequired);
            }

            // A missing value and a nonexistent path are exclusive, so at most one EclipseLoc
            // fault is raised.
            if (eclipseLoc.Length == 0) {
                valid = Fault("EclipseLoc", ValidationErrorType.MissingRequired);
            }
            else if (!File.Exists(eclipseLoc)) {
                valid = Fault("EclipseLoc", ValidationErrorType.FileNotFound);
            }

            if (workspaceLoc.Length == 0) {
                valid = Fault("WorkspaceLoc", ValidationErrorType.MissingRequired);
            }
            else if (!Directory.Exists(workspaceLoc)) {
                valid = Fault("WorkspaceLoc", ValidationErrorType.DirectoryNotFound);
            }

            // VMLoc is optional, so it is checked only when it is given.
            if ((vmLoc.Length != 0) && !File.Exists(vmLoc)) {
                valid = Fault("VMLoc", ValidationErrorType.FileNotFound);
            }

            // Both sizes are converted to kilobytes so that different units compare correctly. For
            // example, an Xms of 1 MBytes (1024 KB) against an Xmx of 512 KBytes gives
            // XmsAboveXmx.
            ulong xmsKB = KBytes(xms, xmsUnits);
            ulong xmxKB = KBytes(xmx, xmxUnits);
            if ((xms != 0) || (xmx != 0)) {
                // CheckHeap compares this total directly with the kilobyte sizes.
                ulong totalKB = (ulong) SystemInfo.TotalPhysicalMemory;
                // The &= keeps earlier faults. CheckHeap passes a size of 0, so a heap size that
                // is not given is never faulted here.
                valid &= CheckHeap("Xms", xmsKB, XMS_FLOOR, totalKB);
                valid &= CheckHeap("Xmx", xmxKB, XMX_FLOOR, totalKB);
            }
            // Sizes are only compared when both are given, because 0 means the VM's own choice.
            if ((xms != 0) && (xmx != 0) && (xmsKB > xmxKB)) {
                valid = Fault("Xms", ValidationErrorType.XmsAboveXmx);
            }

            return valid;
        }


        /// <summary>
        /// Writes a shortcut that starts Eclipse with this configuration.
        /// </summary>
        /// <param name="path">Pathname of the shortcut</param>
        public void ExportShortcut(string path) {
            // The shortcut keeps the executable and the arguments apart, and it runs from the
            // folder that holds Eclipse.
            ShellShortcut shortcut = new ShellShortcut(path);
            shortcut.Path = eclipseLoc;
            shortcut.Arguments = Arguments;
            shortcut.WorkingDirectory = Path.GetDirectoryName(eclipseLoc);
            shortcut.Description = description;
            shortcut.Save();
            shortcut.Dispose();
        }


        /// <summary>
        /// Writes the configuration as one Config element.
        /// </summary>
        /// <param name="writer">The writer, inside the LaunchConfigs element</param>
        public void Save(XmlTextWriter writer) {
            // Booleans and numbers are written with XmlConvert and units by enum name. This
            // matches the XmlConvert and Enum.Parse calls in Load.
            writer.WriteStartElement(ELT_CONFIG);
            writer.WriteElementString("Name", name);
            writer.WriteElementString("TaskbarName", taskbarName);
            writer.WriteElementString("Description", description);
            writer.WriteElementString("EclipseLoc", eclipseLoc);
            writer.WriteElementString("WorkspaceLoc", workspaceLoc);
            writer.WriteElementString("EclipseArgs", eclipseArgs);
            writer.WriteElementString("Clean", XmlConvert.ToString(clean));
            writer.WriteElementString("ShowSplash", XmlConvert.ToString(showSplash));
            writer.WriteElementString("Refresh", XmlConvert.ToString(refresh));
            writer.WriteElementString("VMLoc", vmLoc);
            writer.WriteElementString("Xms", XmlConvert.ToString(xms));
            writer.WriteElementString("XmsUnits", xmsUnits.ToString());
            writer.WriteElementString("Xmx", XmlConvert.ToString(xmx));
            writer.WriteElementString("XmxUnits", xmxUnits.ToString());
            writer.WriteElementString("VMArgs", vmArgs);
            writer.WriteEndElement();
        }


        /// <summary>
        /// Reads the configuration from the Config element the reader is on, leaving the reader
        /// on its end.
        /// </summary>
        /// <param name="reader">The reader, on a Config element</param>
        /// <exception cref="ValidationException">When a value cannot be used</exception>
        public void Load(XmlValidatingReader reader) {
            // The starting depth lets the loop stop at this Config's end tag. An empty element
            // leaves every setting as it was. Elements that are absent also keep their current
            // values.
            int depth = reader.Depth;
            if (reader.IsEmptyElement) {
                return;
            }
            while (reader.Read() && (reader.Depth > depth)) {
                if (reader.NodeType != XmlNodeType.Element) {
                    continue;
                }
                string element = reader.LocalName;
                // ReadString consumes the element's text, so the next Read moves past this
                // element.
                string value = reader.ReadString();
                try {
                    switch (element) {
                        case "Name":         Name = value; break;
                        case "TaskbarName":  TaskbarName = value; break;
                        case "Description":  Description = value; break;
                        case "EclipseLoc":   EclipseLoc = value; break;
                        case "WorkspaceLoc": WorkspaceLoc = value; break;
                        case "EclipseArgs":  EclipseArgs = value; break;
                        case "Clean":        Clean = XmlConvert.ToBoolean(value); break;
                        case "ShowSplash":   ShowSplash = XmlConvert.ToBoolean(value); break;
                        case "Refresh":      Refresh = XmlConvert.ToBoolean(value); break;
                        case "VMLoc":        VMLoc = value; break;
                        case "Xms":          Xms = XmlConvert.ToUInt32(value); break;
                        case "XmsUnits":     XmsUnits = (Magnitude) Enum.Parse(typeof(Magnitude), value); break;
                        case "Xmx":          Xmx = XmlConvert.ToUInt32(value); break;
                        case "XmxUnits":     XmxUnits = (Magnitude) Enum.Parse(typeof(Magnitude), value); break;
                        case "VMArgs":       VMArgs = value; break;
                        default:
                            // A ValidationException does not match the catch filter, so it
                            // propagates unchanged.
                            throw new ValidationException("Unknown configuration element: " + element);
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException) {
                    // Conversion errors are rethrown with the element's name attached. For
                    // example, an Xms of -5 makes ToUInt32 throw OverflowException, and a bad unit
                    // name makes Enum.Parse throw ArgumentException.
                    throw new ValidationException(element + ": " + ex.Message);
                }
            }
        }


        /// <summary>
        /// Orders configurations by name.
        /// </summary>
        public int CompareTo(object obj) {
            // The cast throws InvalidCastException for anything that is not a LaunchConfig. The
            // comparison is case-sensitive.
            return String.Compare(name, ((LaunchConfig) obj).name);
        }

        public override string ToString() {
            return name;
        }


        #region Helpers

        /// <summary>
        /// Handlers always receive EventArgs.Empty. Subscribers learn the new value by reading the
        /// property.
        /// </summary>
        private void Raise(EventHandler handler) {
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fault always returns false, so callers can assign its result straight to their validity
        /// flag.
        /// </summary>
        private bool Fault(string property, ValidationErrorType error) {
            if (ValidationError != null) {
                ValidationError(this, new LaunchConfigValidationEventArgs(property, error));
            }
            return false;
        }

        /// <summary>
        /// Checks a heap size given in kilobytes (0: not given) against the VM's floor and the
        /// installed memory.
        /// </summary>
        private bool CheckHeap(string property, ulong size, ulong floor, ulong total) {
            // The checks run in order: 0 passes, then the floor, then the total. Each property
            // gets at most one fault here.
            if (size == 0) {
                return true;
            }
            if (size < floor) {
                return Fault(property, ValidationErrorType.LoLimit);
            }
            if (size > total) {
                return Fault(property, ValidationErrorType.HiLimit);
            }
            return true;
        }

        private static ulong KBytes(uint size, Magnitude units) {
            // The multiplication is done in ulong, so even uint.MaxValue megabytes does not
            // overflow. Any unit other than MBytes counts as kilobytes. For example, 4096 MBytes
            // gives 4194304.
            return units == Magnitude.MBytes ? (ulong) size * 1024 : size;
        }

        private static string UnitSuffix(Magnitude units) {
            // Any unit other than MBytes is written as k.
            return units == Magnitude.MBytes ? "m" : "k";
        }

        /// <summary>
        /// Reads a heap option such as -Xms256m or -Xmx512k; false when the argument is not one.
        /// </summary>
        private static bool ParseHeap(string arg, string option, ref uint size, ref Magnitude units) {
            // The argument needs room for at least one digit and the suffix. For example, -Xmsm is
            // too short and is rejected.
            if (!arg.StartsWith(option) || (arg.Length < option.Length + 2)) {
                return false;
            }
            string value = StringUtils.StripLeft(arg, option.Length);
            // The suffix is matched case-insensitively, so -Xmx512K gives 512 KBytes. Other
            // suffixes, such as g, are rejected, and those arguments stay in VMArgs.
            char suffix = Char.ToLowerInvariant(value[value.Length - 1]);
            uint number;
            if (((suffix != 'm') && (suffix != 'k')) || !UInt32.TryParse(StringUtils.StripRight(value, 1), out number)) {
                return false;
            }
            // The ref outputs are written only on success, so a rejected argument leaves the
            // earlier values in place.
            size = number;
            units = suffix == 'm' ? Magnitude.MBytes : Magnitude.KBytes;
            return true;
        }

        private static string Quote(string value) {
            // Quotes are added only when there is a space. For example, a b becomes "a b", and ab
            // is unchanged.
            return value.IndexOf(' ') >= 0 ? "\"" + value + "\"" : value;
        }

        private static void AddOption(ArrayList args, string option, string value) {
            if (value.Length != 0) {
                args.Add(option);
                args.Add(Quote(value));
            }
        }

        private static void AddText(ArrayList args, string text) {
            // Whitespace-only text adds nothing, so no empty argument appears in the command line.
            if (text.Trim().Length != 0) {
                args.Add(text.Trim());
            }
        }

        /// <summary>
        /// Arguments are joined with single spaces, each quoted by Quote. An empty list gives an
        /// empty string.
        /// </summary>
        private static string JoinQuoted(IList args) {
            StringBuilder text = new StringBuilder();
            foreach (string arg in args) {
                if (text.Length != 0) {
                    text.Append(' ');
                }
                text.Append(Quote(arg));
            }
            return text.ToString();
        }

        #endregion
    }
}
