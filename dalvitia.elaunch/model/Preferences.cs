/*
 * Keeps the user's preferences as one shared instance, saved to an XML file under the application
 * data folder. On first use, reflection finds each public property marked with a Preference
 * attribute and wraps it in a Pref, which reads and writes the property through its accessors. The
 * constructor resets every preference to its attribute default and then loads the file over those
 * defaults. Save writes one Pref element per preference, and each property setter raises that
 * property's change event.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Reflection;
using dalvitia.elaunch.utils;


namespace dalvitia.elaunch.model {

    /// <summary>
    /// Manages user preferences.
    /// </summary>
    public sealed class Preferences {

        /// <summary>
        /// Binds one preference property to its attribute. Value goes through the property's public
        /// accessors, so setting it runs the real setter and raises that property's change event.
        /// </summary>
        private class Pref {

            private Preferences prefs;
            private PropertyInfo prop;
            private PreferenceAttribute attr;
            private MethodInfo setMethod;
            private MethodInfo getMethod;

            public Pref(Preferences prefs, PropertyInfo property, PreferenceAttribute attribute) {
                this.prefs = prefs;
                this.prop = property;
                this.attr = attribute;
                // GetSetMethod and GetGetMethod return only public accessors, so a marked property
                // needs a public get and set or these stay null.
                this.setMethod = property.GetSetMethod();
                this.getMethod = property.GetGetMethod();
            }

            public string Name {
                get { 
                    return prop.Name;
                }
            }

            public object Value {
                get {
                    return getMethod.Invoke(prefs, null);
                }

                set {
                    setMethod.Invoke(prefs, new object[] { value });
                }
            }

            public void Reset() {
                setMethod.Invoke(prefs, new object[] { attr.DefaultValue });
            }

            /// <summary>
            /// Writes only the name and value attributes; the caller opens and closes the element.
            /// XmlConvert writes bools as lowercase "true" or "false", which Load reads back with
            /// XmlConvert.ToBoolean.
            /// </summary>
            public void Save(XmlTextWriter writer) {
                object value = Value;

                writer.WriteAttributeString(ATT_NAME, Name);
                if (value is bool) {
                    writer.WriteAttributeString(ATT_VALUE, XmlConvert.ToString((bool) value));
                }
                else {
                    writer.WriteAttributeString(ATT_VALUE, value.ToString());
                }
            }

            /// <summary>
            /// Chooses the parser by the runtime type of the current value, which Reset has already
            /// set from the default. If the value attribute is missing, the preference keeps its
            /// current value. Any type other than bool or Behavior gets the raw string.
            /// </summary>
            public void Load(XmlTextReader reader) {
                string str = reader.GetAttribute(ATT_VALUE);
                if (str != null) { 
                    object value = Value;

                    if (value is bool) {
                        Value = XmlConvert.ToBoolean(str);
                    }
                    else if (value is Behavior) {
                        // Enum.Parse throws ArgumentException for a name that is not a Behavior
                        // member. Only FileNotFoundException is caught in Preferences.Load, so
                        // that error reaches the caller.
                        Value = Enum.Parse(typeof(Behavior), str);
                    }
                    else {
                        Value = str;
                    }
                }
            }
        }


        private const string PREFS_FILE    = "Preferences.xml";
        private const string PREFS_VERSION = "1.0";

        // XML configuration 
        private const string NS            = "http://www.dalvitia.com/elaunch";
        private const string PREFIX        = "";
        private const string ELT_PREFS     = "Prefs";
        private const string ELT_PREF      = "Pref";
        private const string ATT_VERSION   = "version";
        private const string ATT_NAME      = "name";
        private const string ATT_VALUE     = "value";


        public event EventHandler DblClickBehaviorChanged;
        public event EventHandler CloseOnLaunchChanged;
        public event EventHandler AddShellMenuChanged;


        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static Preferences instance;
        /// <summary>
        /// Maps each preference property name to its Pref; names are unique because they are
        /// property names.
        /// </summary>
        private Hashtable preferences;


        //
        // Preferences
        //


        private Behavior dblClickBehavior;
        private bool closeOnLaunch;
        private bool addShellMenu;


        /// <summary>
        /// Builds a collection of user preferences and loads them into storage.
        /// </summary>
        private Preferences() {    

            preferences = new Hashtable();

            // Only public properties are scanned. Of the Preference attributes on a property, only
            // the first is used.
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo prop in properties) {
                object[] attrs = prop.GetCustomAttributes(typeof(PreferenceAttribute), false);
                if (attrs.Length > 0) { 
                    Pref pref = new Pref(this, prop, (PreferenceAttribute) attrs[0]);
                    preferences.Add(pref.Name, pref);
                }
            }

            // Reset runs before Load, so a preference absent from the file, or a missing file,
            // keeps its attribute default. It also gives each Pref a typed value that Pref.Load
            // needs.
            Reset();
            Load();
        }

        /// <summary>
        /// Returns the singleton instance of this class.
        /// </summary>
        public static Preferences Instance {
            get {
                if (instance == null) {
                    instance = new Preferences();
                }

                return instance;
            }
        }


        /// <summary>
        /// Resets the preferences to their default values.
        /// </summary>
        public void Reset() { 
            foreach (Pref pref in preferences.Values) {
                pref.Reset();
            }
        }


        /// <summary>
        /// Saves the current preferences.
        /// </summary>
        public void Save() {
            FileStream stream = null;
            XmlTextWriter writer = null;

            try {
                string file = Path.Combine(ProgramStorage.AppDataPath, PREFS_FILE);
                // FileMode.Create truncates any existing preferences file before writing.
                stream = new FileStream(file, FileMode.Create);

                writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Namespaces = true;
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                writer.WriteStartDocument(true);
                
                writer.WriteStartElement(PREFIX, ELT_PREFS, NS);
                writer.WriteAttributeString(ATT_VERSION, PREFS_VERSION);

                foreach (Pref pref in preferences.Values) {
                    // Produces elements such as <Pref name="CloseOnLaunch" value="true" />. They
                    // come out in Hashtable order, not in declaration order.
                    writer.WriteStartElement(ELT_PREF);
                    pref.Save(writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            finally {
                // Closing the writer also closes its stream. The stream is closed directly only
                // when the writer was never created.
                if (writer != null) {
                    writer.Close();
                }
                else if (stream != null) {
                    stream.Close();
                }
            }
        }


        /// <summary>
        /// Load any saved preferences.
        /// </summary>
        private void Load() { 
            FileStream stream = null;
            XmlTextReader reader = null;

            try {
                string file = Path.Combine(ProgramStorage.AppDataPath, PREFS_FILE);
                stream = new FileStream(file, FileMode.Open);

                reader = new XmlTextReader(stream);
                reader.Namespaces = true;
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.DtdProcessing = DtdProcessing.Prohibit;

                // Elements with no name, or with a name that matches no preference, are skipped. A
                // file written for a different set of preferences still loads the entries that
                // match.
                while (reader.Read()) {
                    if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == ELT_PREF)) {
                        string name = reader.GetAttribute(ATT_NAME);
                        if (name != null) { 
                            Pref pref = (Pref) preferences[name];
                            if (pref != null) { 
                                pref.Load(reader);
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException) {}  // No prefs file is okay
            finally {
                if (reader != null) {
                    reader.Close();
                }
                else if (stream != null) {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Reset applies this default through the setter.
        /// </summary>
        [ Preference(Behavior.Run) ] 
        public Behavior DblClickBehavior { 
            get {
                return dblClickBehavior;
            }

            // Every assignment raises the event, even when the value is unchanged. A later Reset
            // therefore notifies listeners of each preference.
            set {
                dblClickBehavior = value;

                if (DblClickBehaviorChanged != null) {
                    DblClickBehaviorChanged(this, EventArgs.Empty);
                }
            }
        }

        [ Preference(true) ] 
        public bool CloseOnLaunch { 
            get {
                return closeOnLaunch;
            }

            set {
                closeOnLaunch = value;

                if (CloseOnLaunchChanged != null) {
                    CloseOnLaunchChanged(this, EventArgs.Empty);
                }
            }
        }

        [ Preference(false) ] 
        public bool AddShellMenu { 
            get {
                return addShellMenu;
            }

            set {
                addShellMenu = value;

                if (AddShellMenuChanged != null) {
                    AddShellMenuChanged(this, EventArgs.Empty);
                }
            }
        }

    }



}
