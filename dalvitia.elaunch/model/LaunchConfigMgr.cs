using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Schema;
using System.Text;
using dalvitia.elaunch.shell;
using dalvitia.elaunch.utils;


namespace dalvitia.elaunch.model {

    /// <summary>
    /// Manages the storage and retrieval of LaunchConfig instances.
    /// </summary>
    public sealed class LaunchConfigMgr {

        public const string CONFIGS_FILE   = "LaunchConfigs.xml";
        public const string CONFIGS_VERSION = "1.0";

        // XML configuration 
        public const string NS             = "http://www.dalvitia.com/elaunch";
        public const string SCHEMA         = "elaunch.xsd";
        public const string PREFIX         = "";
        public const string ELT_LAUNCH_CONFIGS = "LaunchConfigs";
        public const string ATT_VERSION    = "version";


        /// <summary>
        /// Created on first access to Instance, and the constructor reads the configurations file
        /// at that point.
        /// </summary>
        private static LaunchConfigMgr instance;

        public event EventHandler ConfigsChanged;

        private int nameCounter;
        private Hashtable configs;
        /// <summary>
        /// Sync reloads only when the file's write time is later than this. Save rewrites the file
        /// without updating it, so the next Sync reads back what was just written.
        /// </summary>
        private DateTime lastMod;        // Last modified time of config file


        /// <summary>
        /// The table must exist before Sync, because Sync clears and refills it.
        /// </summary>
        private LaunchConfigMgr () {
            configs = new Hashtable();
            Sync();
        }

        /// <summary>
        /// Returns the singleton instance of this class.
        /// </summary>
        public static LaunchConfigMgr Instance {
            get {
                if (instance == null) {
                    instance = new LaunchConfigMgr();
                }

                return instance;
            }
        }


        /// <summary>
        /// Gets the number of configurations being managed by this instance.
        /// </summary>
        public int Count { 
            // Every read goes through Sync so that edits made to the file outside the program are
            // picked up.
            get { 
                Sync();
                return configs.Count; 
            } 
        }

        /// <summary>
        /// Gets whether there are any configurations being managed by this instance.
        /// </summary>
        public bool HaveConfigs {
            get {
                Sync();
                return configs.Count > 0;
            }
        }


        /// <summary>
        /// Create a new configuration. A default configuration will be created and returned.
        /// </summary>
        public LaunchConfig New() {
            // The returned configuration is not added to the collection. Each call advances the
            // name counter, so default names are not handed out twice by one instance.
            return new LaunchConfig(MakeName());
        }


        /// <summary>
        /// Returns a copy, so changes only take effect through Add or Replace. An unknown name
        /// gives null, and a null name throws from Hashtable.
        /// </summary>
        public LaunchConfig this[string name] {

            get {
                Sync();

                LaunchConfig config = (LaunchConfig) configs[name];
                if (config != null) {
                    config = new LaunchConfig(config);
                }

                return config;
            }
        }


        /// <summary>
        /// Creates a copy of a LaunchConfig instance.
        /// </summary>
        /// <param name="name">The configuration to copy</param>
        /// <returns>The newly created copy. This configuration has not beent
        /// added to the LaunchConfigMgr.</returns>
        public LaunchConfig Dup(string name) {

            // The indexer already returns a copy. Dup gives it a fresh default name, or returns
            // null when the name is unknown.
            LaunchConfig config = this[name];
            if (config != null) {
                config = new LaunchConfig(config);
                config.Name = MakeName();
            }

            return config;
        }

        /// <summary>
        /// Returns a list of LaunchConfigs sorted alphabetically by name.
        /// Note that the LaunchConfig objects in this list are (deep) copies
        /// of the original configurations.
        /// </summary>
        public IList Configs {
            get { 
                Sync();
                LaunchConfig[] allConfigs = new LaunchConfig[configs.Count];
                configs.Values.CopyTo(allConfigs, 0);
                // Array.Sort needs LaunchConfig to implement IComparable, and the order comes from
                // that comparison.
                Array.Sort(allConfigs);
                return allConfigs;
            }
        }


        /// <summary>
        /// Returns a list of sorted LaunchConfig names.
        /// </summary>
        public IList Names {
            get {
                Sync();
                string[] allNames = new string[configs.Count];
                configs.Keys.CopyTo(allNames, 0);
                // Uses the default culture-sensitive string comparison.
                Array.Sort(allNames);
                return allNames;
            }
        }


        /// <summary>
        /// This method is called to indicate that changes have been made to the collection
        /// of configurations.
        /// </summary>
        private void OnConfigsChanged() {
            // Saving before raising the event means listeners that call back in read the new file
            // contents.
            Save(); 

            if (ConfigsChanged != null) {
                ConfigsChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Adds a new configuration.
        /// </summary>
        /// <param name="config">The new configuration</param>
        /// <exception cref="System.ArgumentNullException">If <code>config</code> is null</exception>
        public void Add(LaunchConfig config) {
            if (config == null) {
                throw new ArgumentNullException("config");
            }
            Sync();

	        // Stores a copy so later changes to the caller's object don't alter the managed set.
	        // An existing entry with the same name is overwritten.
	        configs[config.Name] = new LaunchConfig(config);
            AddStartMenuEntry(config);    // Allow dbl clicking in start menu
	        OnConfigsChanged();
        }


        /// <summary>
        /// Removes the configuration with the specified name.
        /// </summary>
        /// <param name="name">The configuration name</param>
        public void Remove(string name) {
            // A null or unknown name does nothing.
            if (Contains(name)) {
                Sync();

		        // The shortcut name is built from the stored configuration, so this must run
		        // before the entry leaves the table.
		        RemoveStartMenuEntry((LaunchConfig) configs[name]);
                configs.Remove(name);
                OnConfigsChanged();
	        }
        }


        /// <summary>
        /// Removes the specified configuration.
        /// </summary>
        /// <param name="config">The configuration to remove</param>
        /// <exception cref="System.ArgumentNullException">If <code>config</code> is null</exception>
        public void Remove(LaunchConfig config) {
            if (config == null) {
                throw new ArgumentNullException("config");
            }

	        Remove(config.Name);
        }


        /// <summary>
        /// Replaces a configuration with the specified name with the new configuration.
        /// </summary>
        /// <param name="existingName">The name of the configuration to replace</param>
        /// <param name="newConfig">The new configuration</param>
        public void Replace(string existingName, LaunchConfig newConfig) { 
	        // If existingName is absent this is just an Add. If newConfig is null, the old entry
	        // is already gone when Add throws.
	        Remove(existingName);
	        Add(newConfig);
        }


        /// <summary>
        /// Determines whether the specified configuration name has been loaded.
        /// </summary>
        /// <param name="name">The configuration name</param>
        /// <returns>True if the configuration has been loaded; false otherwise</returns>
        public bool Contains(string name) {
            Sync();
            // A null name returns false instead of throwing.
            return name != null && configs.Contains(name);
        }


        /// <summary>
        /// Determines whether the specified configuration has been loaded.
        /// </summary>
        /// <param name="config">The configuration</param>
        /// <returns>True if the configuration has been loaded; false otherwise</returns>
        /// <exception cref="System.ArgumentNullException">If <code>config</code> is null</exception>
        public bool Contains(LaunchConfig config) {
            if (config == null) {
                throw new ArgumentNullException("config");
            }

	        return Contains(config.Name);
        }


        /// <summary>
        /// Launches an Eclipse instance using the specified configuration name.
        /// </summary>
        /// <param name="name">The configuration name to start</param>
        public void Launch(string name) {
            Sync();
            // An unknown name passes null, which the static Launch ignores.
            Launch((LaunchConfig) configs[name]);
        }


        /// <summary>
        /// Launches an Eclipse instance using the specified configuration.
        /// </summary>
        /// <param name="config">The configuration to start</param>
        public static void Launch(LaunchConfig config) { 
            // A null configuration launches nothing.
            if (config != null) {
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName  = config.EclipseLoc;
                info.Arguments = config.Arguments;
                Process.Start(info);
            }
        }


        /// <summary>
        /// Save the current launch configurations in storage.
        /// </summary>
        private void Save() {
            FileStream stream = null;

            try {
                string file = Path.Combine(ProgramStorage.AppDataPath, CONFIGS_FILE);
                // FileMode.Create truncates any existing file. The AppDataPath folder must already
                // exist.
                stream = new FileStream(file, FileMode.Create);
                // Hashtable order, so the order of configurations in the file is not fixed.
                Save(stream, configs.Values);
            }
            finally {
                if (stream != null) {
                    stream.Close();
                }
            }
        }


        /// <summary>
        /// Write configurations to an output stream.
        /// </summary>
        /// <param name="outStream">The stream to encode the configurations</param>
        /// <param name="configs">The configurations to write</param>
        public static void Save(Stream outStream, ICollection configs) { 
            if (outStream == null) {
                throw new ArgumentNullException("outStream");
            }

            if (configs == null) {
                throw new ArgumentNullException("configs");
            }

            XmlTextWriter writer = null;
            try {
                writer = new XmlTextWriter(outStream, Encoding.UTF8);
                writer.Namespaces = true;
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                writer.WriteStartDocument(true);
                
                // With an empty prefix, NS becomes the default namespace declared on the root
                // element.
                writer.WriteStartElement(PREFIX, ELT_LAUNCH_CONFIGS, NS);
                writer.WriteAttributeString(ATT_VERSION, CONFIGS_VERSION);

                foreach (LaunchConfig config in configs) {
                    config.Save(writer);
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            finally {
                if (writer != null) {
                    // Closing the XmlTextWriter also closes outStream.
                    writer.Close();
                }
            }
        }


        /// <summary>
        /// Imports launch configurations from the specified input stream.
        /// </summary>
        /// <param name="inStream">The input stream to read</param>
        public void Import(FileStream inStream) {
            // The stored set is read first, as in Add, so a stored file that fails to load is not
            // saved over. Load merges into the current set, and same-named entries from the file
            // replace existing ones. Save then writes the merged set.
            Sync();
            Load(inStream);
            Save();
        }


        /// <summary>
        /// Load launch configurations from an input stream. The launch configurations
        /// are added to any configurations that are already being managed.
        /// </summary>
        /// <param name="inStream">The input stream to read</param>
        private void Load(FileStream inStream) {

            XmlValidatingReader reader = null;
            try { 
                XmlTextReader textReader = new XmlTextReader(inStream);
                textReader.Namespaces = true;
                textReader.WhitespaceHandling = WhitespaceHandling.None;
                // A DOCTYPE in the file makes the reader throw XmlException.
                textReader.DtdProcessing = DtdProcessing.Prohibit;
                // The schema is read from the executable's folder, not the data folder, so it must
                // be deployed alongside the assembly.
                string assemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string schemaPath = Path.Combine(assemblyDir, SCHEMA);

                // Create a vaildating XML reader for the configuration file
                reader = new XmlValidatingReader(textReader);
                reader.Schemas.Add(NS, schemaPath);
                // The handler throws, so the first schema error stops the load. Configurations
                // read before that point stay in the table with their shortcuts.
                reader.ValidationEventHandler += new ValidationEventHandler(OnValidationError);

                while (reader.Read()) {
                    if ((reader.NodeType == XmlNodeType.Element) &&
                        (reader.Name == LaunchConfig.ELT_CONFIG)) {

                        LaunchConfig config = New();

                        // Throws: ValidationException
                        config.Load(reader);

                        // Keyed by the name as loaded, so a later element with the same name
                        // overwrites an earlier one.
                        configs[config.Name] = config;
                        AddStartMenuEntry(config);    // Allow dbl clicking in start menu
                    }
                }

                // Raised without saving. When called from Import, listeners run before Import's
                // Save.
                if (ConfigsChanged != null) {
                    ConfigsChanged(this, EventArgs.Empty);
                }
            }
            finally {
                if (reader != null) {
                    // Closing the reader also closes inStream.
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// Keeps the configurations being managed in sync with the configuration file.
        /// </summary>
        private void Sync() { 
            FileStream stream = null;

            // The user may have edited the configurations file
            string file = Path.Combine(ProgramStorage.AppDataPath, CONFIGS_FILE);
            // A missing file leaves the in-memory set unchanged.
            if (File.Exists(file)) {
                try {
                    DateTime configmod = File.GetLastWriteTime(file);
                    // lastMod is updated before loading, so listeners of ConfigsChanged that call
                    // back in do not load again. Clearing first drops entries that were deleted
                    // from the file.
                    if ((lastMod == null) || (configmod > lastMod)) {
                        lastMod = configmod;
                        configs.Clear();
                        stream = new FileStream(file, FileMode.Open);
                        Load(stream);
                    }
                }
                catch {
                    // A file that fails validation is read again, and fails again, at each call
                    // until it is mended, so the partly loaded set is never saved over it.
                    lastMod = DateTime.MinValue;
                    throw;
                }
                finally {
                    if (stream != null) {
                        stream.Close();
                    }
                }
            }
        }


        /// <summary>
        /// Callback for handling validation errors while loading configurations.
        /// </summary>
        /// <param name="sender">The reader that raised the error</param>
        /// <param name="e">Information about the validation error</param>
        private void OnValidationError(object sender, ValidationEventArgs e) { 
            // Turns a schema warning or error into an exception so Load stops at the first one.
            throw new ValidationException(e.Message);
        }


        /// <summary>
        /// Adds an entry to the shell menu. This allows a configuration to be 
        /// launched by double clicking on its name in the start menu.
        /// </summary>
        /// <param name="config">The configuration to launch</param>
        private static void AddStartMenuEntry(LaunchConfig config) {
            string path = Path.Combine(ProgramStorage.StartMenuPath, MakeStartMenuName(config));
            config.ExportShortcut(path);  // Throws: IOException
            SH.Refresh();
        }


        /// <summary>
        /// Removes the entry from the shell menu to launch the specified configuration.
        /// </summary>
        /// <param name="config">The configuration to remove</param>
        private static void RemoveStartMenuEntry(LaunchConfig config) {
            string path = Path.Combine(ProgramStorage.StartMenuPath, MakeStartMenuName(config));
            // File.Delete does not throw when the shortcut is already missing.
            File.Delete(path);    // Throws: IOException
            SH.Refresh();
        }


        /// <summary>
        /// Constructs a name to use with the start menu entry from the specified configuration.
        /// Start menu items cannot contain certain characters, so these will be replaced with
        /// underscores, and a new extension will be added.
        /// </summary>
        /// <param name="config">The configuration to process</param>
        private static string MakeStartMenuName(LaunchConfig config) { 
            // Make valid Windows filename
            System.Text.StringBuilder buf = new System.Text.StringBuilder(config.Name);
            // Replaces the nine characters Windows forbids in file names, e.g. "a/b:c" becomes
            // "a_b_c.lnk". Names that differ only in these characters share one shortcut.
            buf.Replace('\\', '_');
            buf.Replace('/', '_');
            buf.Replace(':', '_');
            buf.Replace('*', '_');
            buf.Replace('?', '_');
            buf.Replace('\"', '_');
            buf.Replace('<', '_');
            buf.Replace('>', '_');
            buf.Replace('|', '_');
            buf.Append(".lnk");
            return buf.ToString();
        }


        /// <summary>
        /// Constructs a default name for a configuration. 
        /// </summary>
        private string MakeName() {
            // The counter only grows and skips names in use. With Config1 and Config2 loaded and
            // the counter at 0, this returns Config3.
            string name;
            do {
                name = "Config" + ++nameCounter;
            } while (configs.Contains(name));
            return name;
        }

    }
}
