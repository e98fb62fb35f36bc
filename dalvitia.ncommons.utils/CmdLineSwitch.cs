namespace dalvitia.ncommons.utils
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    ///  Attribute used to define the command line switch. This attribute
    ///  will be placed on a property belonging to a class. The property
    ///  represents the actions that will occur when the command line switch
    ///  is processed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CmdSwitchAttribute : Attribute
    {
        private string name;
        private string desc;

        /// <summary>
        /// Defines a command line switch that will invoke a specific action.
        /// The class that contains the property attributed with the CmdSwitch
        /// attribute should function as a simple value object. If the property
        /// has a type of <i>bool</i> then the associated command line switch 
        /// need not have a value. A <i>bool</i> property type means the switch
        /// is either on or off.
        /// </summary>
        /// <param name="name">
        /// The text that will be associated with a switch, e.g.,
        /// <i>/v</i>. If the property has a type of <i>bool</i>
        /// then there is no value associated with
        /// this command line switch. If the property has a type of
        /// <i>String</i> then the command
        /// line switch will have a form like <i>/v:one</i> (the space
        /// surrounding the colon is optional).
        /// </param>
        /// <param name="desc">
        /// A description of the command line switch.
        /// Used by the run time framework for usage display purposes.
        /// </param>
        public CmdSwitchAttribute(string name, string desc)
        {
            this.name = name;
            this.desc = desc;
        }

        /// <summary>
        /// The text name of the command line switch.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// A description of the command line switch.
        /// </summary>
        public string Desc
        {
            get { return desc; }
        }
    }

    /// <summary>
    /// Provides access to the a command line switch at run time. In order for a
    /// command line switch to be validated by the <c>CmdLineArgs</c>
    /// framework it must have a corresponding <c>CmdSwitch</c> object.
    /// This object captures the associated property which contains the
    /// and the corresponding attribute instance. This attribute instance
    /// holds the text and the run time information about the switch.
    /// </summary>
    public class CmdSwitch
    {
        private object      propOwner;
        private PropertyInfo    prop;
        private CmdSwitchAttribute  attr;
        private MethodInfo      setMethod;
        private MethodInfo      getMethod;
        private bool        requiresValue;

        /// <summary>
        /// Constructs a <c>CmdSwitch</c> instance. This sets up internal
        /// state including whether the switch will require a value
        /// (based on the type of the property) as well as the variable information
        /// about the switch.
        /// </summary>
        /// <param name="propertyOwner">
        /// The class containing the property (as an <c>object</c>).
        /// </param>
        /// <param name="property">
        /// The property itself.
        /// </param>
        /// <param name="attribute">
        /// The run time instance of the attribute attached to the property.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The property was a null value.
        /// </exception>
        /// <exception cref="Exception">
        /// An attempt was made to add support for a new property type without actually adding
        /// the support.
        /// </exception>
        public CmdSwitch(object propertyOwner, PropertyInfo property, CmdSwitchAttribute attribute)
        {
            if (property == null) {
            throw new ArgumentNullException("property");
            }
            propOwner = propertyOwner;
            prop = property;
            attr = attribute;

            // Get the get and set methods for the property.
            setMethod = property.GetSetMethod();
            getMethod = property.GetGetMethod();

            // Check the property's type.
            string propTypeName = property.PropertyType.FullName;
            switch (propTypeName) {
                case "System.Boolean":
                    requiresValue = false;
                    break;

                case "System.String":
                    requiresValue = true;
                    break;

                default:
                    // Only bool and string properties are handled. Any other property type throws
                    // when the CmdLineArgs is constructed, not later during parsing.
                    throw new Exception("Invalid command line property type: "
                    + property.PropertyType.FullName);
            }
        }

        /// <summary>
        /// Gets the actual command line switch name
        /// </summary>
        public string SwitchName
        {
            get { return attr.Name; }
        }

        /// <summary>
        /// Gets the switch description
        /// </summary>
        public string Desc
        {
            get { return attr.Desc; }
        }

        /// <summary>
        /// Gets the property name of the switch (which is the actual name
        /// of the property, not the name of the CmdSwitchAttribute).
        /// </summary>
        public string Name
        {
            get { return prop.Name; }
        }

        /// <summary>
        /// Gets/sets the value of the switch.
        /// </summary>
        public object Value
        {
            get { return getMethod.Invoke(propOwner, null); }
            // If a string value is assigned to a bool property or the reverse, the error shows up
            // here at reflection time. CmdLineArgs reports such switches instead of setting them.
            set { setMethod.Invoke(propOwner, new object[] { value }); }
        }

        /// <summary>
        /// True if the current switch requires a value, false otherwise.
        /// </summary>
        public bool RequiresValue
        {
            get { return requiresValue; }
        }
    }

    /// <summary>
    /// Event arguments for the <c>CmdLineArgs</c> event.
    /// This event is fired whenever there is a problem
    /// with the command line arguments. A call to the <c>Usage</c>
    /// method will produce a string which gives the
    /// command line usage instructions. This will typically be
    /// added as additional data to the <c>CmdLineEventArgs</c>
    /// event.
    /// </summary>
    public class CmdLineEventArgs : EventArgs
    {
        private string  msg;

        /// <summary>
        /// Creates a CmdLineEventArgs class with the given message.
        /// </summary>
        /// <param name="message">
        /// The event message.
        /// </param>
        public CmdLineEventArgs(string message)
        {
            msg = message;
        }

        /// <summary>
        /// Gets the event message.
        /// </summary>
        public string Message
        {
            get { return msg; }
        }
    }


    /// <summary>
    /// CmdLineArgs raises a <c>CmdLineEventArgs</c> event
    /// whenever it runs into a problem. Event clients attach an
    /// <c>EventHandler</c> delegate of signature
    /// <c>void (object sender, CmdLineEventArgs e);</c>.
    /// The information contained within the <c>CmdLineEventArgs</c>
    /// class should generally be sent to the standard out device.
    /// </summary>
    public class CmdLineArgs
    {
        /// <summary>
        /// Matches only a whole argument that is /?, -?, /h, -h or --help. It is tested before the
        /// other patterns, so a switch declared with the name "h" can never be reached through /h
        /// or -h.
        /// </summary>
        private static Regex    helpRegex =
            new Regex(@"(^[-/][\?h]$)|(^--help$)", RegexOptions.ExplicitCapture);
        /// <summary>
        /// A single-dash or slash switch takes exactly one letter or digit, and a double-dash
        /// switch takes a letter followed by at least one more character. So --v does not match
        /// here, while -v and --verbose do.
        /// </summary>
        private static Regex    boolRegex =
            new Regex(@"(^[-/](?<sname>[A-Za-z0-9])$)" 
                + @"|(^--(?<sname>[A-Za-z][A-Za-z0-9]+)$)", RegexOptions.ExplicitCapture);
        /// <summary>
        /// The value must begin with a letter and may then hold only letters, digits, underscores
        /// and whitespace. An argument such as /o:1 or /o:c:\x matches none of the patterns and is
        /// skipped without any notice. Unlike the bool pattern, a double-dash name here may be a
        /// single character, as in --v=x.
        /// </summary>
        private static Regex    valueRegex =
            new Regex(@"(^[-/](?<sname>[A-Za-z0-9]):(?<svalue>[A-Za-z][A-Za-z0-9_\s]*)$)"
            + @"|(^--(?<sname>[A-Za-z][A-Za-z0-9]*)=(?<svalue>[A-Za-z][A-Za-z0-9_\s]*)$)",
                RegexOptions.ExplicitCapture);

        private object      propOwner;
        private string      appName;
        private Hashtable   switches;   // Contains a list of valid switches
        public event EventHandler CmdLineArgsMessage;

        /// <summary>
        /// Constructs a <c>CmdLineArgs</c> instance. This object
        /// will parse a set of command line arguments, validate them
        /// against a class specification, and set the corresponding
        /// properties on that class according to the user's choices.
        /// </summary>
        /// <param name="propertyOwner">
        /// The object that will have properties set based on
        /// the parsed command line arguments. The properties in
        /// this class must have the <c>CmdSwitch</c>
        /// attribute in order to be considered during the
        /// parsing process. This class should not export
        /// any other public methods. The properties may have <c>bool</c>
        /// and <c>string</c> types.
        /// If a property is never accessed via
        /// the command line, it will be initialized to a reasonable
        /// default, as specified by the <c>CLR</c> default constructor.
        /// </param>
        public CmdLineArgs(object propertyOwner)
        {
            propOwner = propertyOwner;
            switches = new Hashtable();
            BuildSwitches();
        }


        /// <summary>
        /// Gets the application name.
        /// </summary>
        public string AppName
        {
            get { return appName; }
        }


        /// <summary>
        /// Uses reflection to build the command line switches. This
        /// involves examining all property attributes for the
        /// <c>CmdSwitch</c> attribute, and building a <c>CmdSwitch</c>
        /// instance for each.
        /// </summary>
        private void BuildSwitches()
        {
            PropertyInfo[]  propArray =
                this.propOwner.GetType().GetProperties();

            foreach (PropertyInfo pInfo in propArray) {
            // Inherited attributes are ignored, and only the first attribute on a property is
            // used.
            object[]  attrs = pInfo.GetCustomAttributes(typeof(CmdSwitchAttribute), false);
            if (attrs.Length > 0) {
                CmdSwitch cmdSwitch = new CmdSwitch(propOwner, pInfo, 
                    (CmdSwitchAttribute)attrs[0]);
                // Switch names are keys compared with case sensitivity. Declaring two properties
                // with the same switch name throws ArgumentException from Add.
                switches.Add(cmdSwitch.SwitchName, cmdSwitch);
            }
            }
        }


        /// <summary>
        /// Processes the command line with the default arguments from the host environment.
        /// </summary>
        public void ProcessArgs()
        {
            ProcessArgs(Environment.GetCommandLineArgs());
        }


        /// <summary>
        /// Processes the specified command line args.
        /// </summary>
        /// <param name="args">
        /// The command line as an array of strings
        /// </param>
        public void ProcessArgs(string[] args)
        {
            // A null args array throws here. An empty array does nothing at all, and AppName stays
            // null.
            int             numArgs = args.Length;

            if (numArgs > 0) {
            bool        error = false;
            string      errorSwitch = null;
            // args[0] is treated as the program path, in line with Environment.GetCommandLineArgs,
            // and it is never parsed as a switch. Callers passing the args from Main must put
            // something in that first slot.
            appName = Path.GetFileNameWithoutExtension(args[0]);

            for (int i = 1; i < numArgs; i++) {
                string  cmdArg = args[i];

                // First look for a help request
                if (helpRegex.IsMatch(cmdArg)) {
                // A help request raises the usage text but does not stop processing, so the
                // arguments after it are still applied.
                OnCmdLineArgsMessage(Usage());
                } else if (boolRegex.IsMatch(cmdArg)) {
                // Next for switches with no values.
                Match   m = boolRegex.Match(cmdArg);
                string  switchName = m.Groups["sname"].Value;
                CmdSwitch   cmdSw = (CmdSwitch)switches[switchName];
                // A string switch reached this way, as in /o with no value, is reported like an
                // unknown one.
                if (cmdSw == null || cmdSw.RequiresValue) {
                    error = true;
                    errorSwitch = switchName;
                } else {
                    // A bool switch is only ever set to true; nothing on the command line can turn
                    // it off.
                    cmdSw.Value = true;
                }
                } else if (valueRegex.IsMatch(cmdArg)) {
                // Finally, for switches that have values.
                Match   m = valueRegex.Match(cmdArg);
                string  switchName = m.Groups["sname"].Value;
                string  switchVal = m.Groups["svalue"].Value;
                CmdSwitch   cmdSw = (CmdSwitch)switches[switchName];
                // A bool switch given a value, as in /v:x, is reported like an unknown one.
                if (cmdSw == null || !cmdSw.RequiresValue) {
                    error = true;
                    errorSwitch = switchName;
                } else {
                    // The value keeps any trailing whitespace the pattern allowed. When the same
                    // switch appears more than once, the last value wins.
                    cmdSw.Value = switchVal;
                }
                }

                // Emit any usage errors.
                if (error) {
                StringBuilder   sb = new StringBuilder("Unrecognized command " +
                    "line switch: ");
                sb.Append(errorSwitch);
                sb.Append('\n');
                sb.Append(Usage());
                OnCmdLineArgsMessage(sb.ToString());
                // The flag is reset so that each unrecognized switch gives its own message and
                // later valid arguments are not reported.
                error = false;
                }
            } // for each command line argument
            }
        }


        /// <summary>
        /// Obtains the usage string for this particular command line
        /// class, based on the properties and the switch attributes.
        /// </summary>
        /// <returns>
        /// A string which gives the command line usage.
        /// </returns>
        public string Usage()
        {
            StringBuilder       sb = new StringBuilder("Usage: ");

            sb.Append(AppName);
            sb.Append('\n');

            // Hashtable order is not defined, so the switches in the listing can appear in any
            // order.
            IEnumerator switchVals = switches.Values.GetEnumerator();
            while (switchVals.MoveNext()) {
            CmdSwitch   cmdSwitch = (CmdSwitch)switchVals.Current;
            // Every switch is shown in slash form, even though the parser also accepts dashes, and
            // a value switch is listed as /x:value.
            sb.Append("\n/"); 
            sb.Append(cmdSwitch.SwitchName);
            if (cmdSwitch.RequiresValue) {
                sb.Append(":value");
            }
            sb.Append("\t ");
            sb.Append(cmdSwitch.Desc);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Invokes a <c>CmdLineArgsMessage</c> event.
        /// </summary>
        /// <param name="msg">
        /// The text of the event message.
        /// </param>
        protected virtual void OnCmdLineArgsMessage(string msg)
        {
            // When no handler is attached, both errors and help are silently dropped.
            if (CmdLineArgsMessage != null) {
            CmdLineArgsMessage(this, new CmdLineEventArgs(msg));
            }
        }              

    } // CmdLineArgs
}
