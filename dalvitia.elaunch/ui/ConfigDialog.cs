using System;
using System.Windows.Forms;
using dalvitia.elaunch.model;
using dalvitia.elaunch.utils;
using dalvitia.ncommons.ui;

namespace dalvitia.elaunch.ui
{

    /// <summary>
    /// Dialog for managing launch configurations. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ConfigDialog : Form
    {
        private System.Windows.Forms.CheckBox cleanCheck;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox xmsCombo;
        private System.Windows.Forms.ComboBox xmxCombo;
        private System.Windows.Forms.TextBox vmArgsField;
        private System.Windows.Forms.TextBox eclipseArgsField;
        private System.Windows.Forms.TextBox taskbarNameField;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private dalvitia.ncommons.ui.RequiredTextBox configNameField;
        private dalvitia.ncommons.ui.BrowseField workspaceField;
        private dalvitia.ncommons.ui.BrowseField eclipseField;
        private AMS.TextBox.IntegerTextBox xmsField;
        private AMS.TextBox.IntegerTextBox xmxField;
        private System.Windows.Forms.CheckBox splashCheck;
        private System.Windows.Forms.CheckBox refreshCheck;
        private System.Windows.Forms.Button defButton;
        private dalvitia.ncommons.ui.BrowseCombo vmField;
        private dalvitia.elaunch.model.LaunchConfig config;
        private EventHandler validationHandler;
        private ErrorProvider nameErrorProvider;
        private ErrorProvider eclipseErrorProvider;
        private ErrorProvider workspaceErrorProvider;
        private ErrorProvider vmErrorProvider;
        private ErrorProvider xmsErrorProvider;
        private ErrorProvider xmxErrorProvider;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox descriptionField;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="config">Configuration to edit.</param>
        public ConfigDialog(LaunchConfig config)
        {
            // Creates the controls, so it must run before the help provider or any binding is
            // touched.
            InitializeComponent();
            helpProvider.HelpNamespace = ProgramInfo.HelpPathname;

            // The config must be stored before SetBindings, which binds every field to
            // this.config.
            this.config = config;
            SetBindings();

            // While subscribed, the config holds a reference to this dialog through this handler.
            validationHandler = new EventHandler(OnValidationError);
            this.config.ValidationError += validationHandler;
        }


        /// <summary>
        /// Free any resources associated with this object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        
        /// <summary>
        /// Binds the launch configuration to the UI fields.
        /// </summary>
        private void SetBindings()
        {
            // The int fields may contain 0 and so we need to add a special handlers
            // that convert 0 to an empty string on display and an empty string to 0
            // when the user types it into the field.
            Binding xmsBinding = new Binding("Text", this.config, "Xms");
            // Parse and Format are attached before the bindings are added to the fields, so the
            // first value shown already goes through FormatXm.
            xmsBinding.Parse  += new ConvertEventHandler(ParseXm);
            xmsBinding.Format += new ConvertEventHandler(FormatXm);
            Binding xmxBinding = new Binding("Text", this.config, "Xmx");
            xmxBinding.Parse  += new ConvertEventHandler(ParseXm);
            xmxBinding.Format += new ConvertEventHandler(FormatXm);

            // Build bindings for the form fields.
            configNameField.DataBindings.Add("Text", config, "Name");
            taskbarNameField.DataBindings.Add("Text", config, "TaskbarName");
            descriptionField.DataBindings.Add("Text", config, "Description");
            eclipseField.FieldDataBindings.Add("Text", config, "EclipseLoc");
            workspaceField.FieldDataBindings.Add("Text", config, "WorkspaceLoc");
            cleanCheck.DataBindings.Add("Checked", config, "Clean");
            splashCheck.DataBindings.Add("Checked", config, "ShowSplash");
            refreshCheck.DataBindings.Add("Checked", config, "Refresh");
            eclipseArgsField.DataBindings.Add("Text", config, "EclipseArgs");
            vmField.FieldDataBindings.Add("Text", config, "VMLoc");
            // The VM list only supplies choices; the chosen path is bound separately through
            // VMLoc.
            vmField.DataSource = JavaInfo.VM;

            xmsField.DataBindings.Add(xmsBinding);
            // The list must be filled before SelectedItem is bound, so that the stored unit can be
            // found and selected.
            xmsCombo.DataSource = Enum.GetValues(typeof(Magnitude));
            xmsCombo.DataBindings.Add("SelectedItem", config, "XmsUnits");

            xmxField.DataBindings.Add(xmxBinding);
            xmxCombo.DataSource = Enum.GetValues(typeof(Magnitude));
            xmxCombo.DataBindings.Add("SelectedItem", config, "XmxUnits");
            
            vmArgsField.DataBindings.Add("Text", config, "VMArgs");
        }


        /// <summary>
        /// Parses the Xms or Xmx display value and converts it to the corresponding
        /// integer value stored by the underlying data source. The conversion converts
        /// an empty string to 0.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParseXm(Object sender, ConvertEventArgs e)
        {
            // Only conversions to the stored uint are handled; any other target type is left to
            // the default conversion.
            if (e.DesiredType == typeof(uint))
            {
                // Only empty text is replaced, so "" stores 0, while "512" is left unchanged for
                // the default conversion.
                if (e.Value.ToString().Length == 0)
                {
                    e.Value = (uint) 0;
                }
            }
        }


        /// <summary>
        /// Formats the Xms or Xmx underlying integer value and converts it to the corresponding
        /// string representation to display. The conversion converts 0 to the empty string.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormatXm(Object sender, ConvertEventArgs e)
        {
            // Applies only when a uint is being shown as text; every other value keeps the default
            // formatting.
            if ((e.DesiredType == typeof(string)) && (e.Value.GetType() == typeof(uint)))
            {
                if ((uint)e.Value == 0)
                {
                    // A stored 0 shows as a blank field, while 256 still shows as "256", matching
                    // the rule that empty means zero.
                    e.Value = String.Empty;
                }
            }
        }
    }
}
