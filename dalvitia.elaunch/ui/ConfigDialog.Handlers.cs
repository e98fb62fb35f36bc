using System;
using System.Management;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using dalvitia.elaunch.model;
using dalvitia.ncommons.ui;
using dalvitia.ncommons.utils;


namespace dalvitia.elaunch.ui {
    /// <summary>
    /// Dialog for editing a launch configuration.
    /// </summary>
    public partial class ConfigDialog : Form {

        /// <summary>
        /// <para>Resets the launch configuration to application defaults.</para>
        /// </summary>
        /// <param name="sender"><code>Button</code> control that generated the event.</param>
        /// <param name="e">Arguments associated with the event.</param>
        private void OnDefaults(object sender, EventArgs e) {
            // Pending edits are pushed into config before Reset so a half-typed value cannot be
            // written back over the defaults afterwards.
            BindingContext[config].EndCurrentEdit();   // Flush any bindings
            config.Reset();
            // Reset does not validate, so stale error icons from an earlier OK would otherwise
            // stay on fields that now hold defaults.
            ClearErrorProviders();
        }


        /// <summary>
        /// <para>Validates the configuration and closes the dialog.</para>
        /// </summary>
        /// <param name="sender"><code>Button</code> control that generated the event.</param>
        /// <param name="e">Arguments associated with the event.</param>
        private void OnOK(object sender, EventArgs e) {
            BindingContext[config].EndCurrentEdit();   // Flush any bindings
            ClearErrorProviders();

            // Validate reports each faulty field through the ValidationError event, so the error
            // icons are set while this call runs. The providers are cleared just before it so that
            // only the current faults stay marked.
            if (config.Validate()) {
                // The handler is detached only once validation succeeds, so after a failed OK the
                // dialog still marks faults on the next attempt.
                config.ValidationError -= validationHandler;
                DialogResult = DialogResult.OK;
            }
        }


        /// <summary>
        /// <para>Clears the error provider displays.</para>
        /// </summary>
        private void ClearErrorProviders() {
            nameErrorProvider.SetError(configNameField, "");
            eclipseErrorProvider.SetError(eclipseField, "");
            workspaceErrorProvider.SetError(workspaceField, "");
            vmErrorProvider.SetError(vmField, "");
            xmsErrorProvider.SetError(xmsCombo, "");
            xmxErrorProvider.SetError(xmxCombo, "");
        }


        /// <summary>
        /// <para>Handles a validation error in the launch configuration.</para>
        /// </summary>
        /// <param name="sender">Object that generated the event.</param>
        /// <param name="e">Arguments associated with the event.</param>
        private void OnValidationError(object sender, EventArgs e) {
            // The cast assumes the config raises this event only with
            // LaunchConfigValidationEventArgs; any other args type throws InvalidCastException.
            var args = (LaunchConfigValidationEventArgs)e;

            ResourceManager messages = new ResourceManager("dalvitia.elaunch.Messages", Assembly.GetExecutingAssembly());
            string message;
            switch (args.Error) {
            case ValidationErrorType.MissingRequired:
                message = messages.GetString("validationMessage.MissingRequired");
                break;

            case ValidationErrorType.FileNotFound:
                message = messages.GetString("validationMessage.FileNotFound");
                break;

            case ValidationErrorType.DirectoryNotFound:
                message = messages.GetString("validationMessage.DirectoryNotFound");
                break;

            case ValidationErrorType.LoLimit:
                // The lower limit has separate messages for Xms and Xmx; any other property falls
                // through to the Xmx wording.
                message = messages.GetString(args.Property == "Xms" ?
                                         "validationMessage.XmsLoLimit" :
                                         "validationMessage.XmxLoLimit");
                break;

            case ValidationErrorType.HiLimit:
                message = messages.GetString("validationMessage.HiLimit");
                break;

            case ValidationErrorType.XmsAboveXmx:
                message = messages.GetString("validationMessage.XmsAboveXmx");
                break;

            default:
                message = messages.GetString("validationMessage.General");
                break;
            }

            // An unknown property name matches no case, so its message is silently dropped.
            switch (args.Property) {
            case "Name":
                nameErrorProvider.SetError(configNameField, message);
                break;

            case "EclipseLoc":
                eclipseErrorProvider.SetError(eclipseField, message);
                break;

            case "WorkspaceLoc":
                workspaceErrorProvider.SetError(workspaceField, message);
                break;

            case "VMLoc":
                vmErrorProvider.SetError(vmField, message);
                break;

            case "Xms":
                xmsErrorProvider.SetError(xmsCombo, message);
                break;

            case "Xmx":
                xmxErrorProvider.SetError(xmxCombo, message);
                break;
            }
        }


        /// <summary>
        /// <para>Sends a help request for this page.</para>
        /// </summary>
        /// <param name="sender">Object that generated the event.</param>
        /// <param name="e">Arguments associated with the event.</param>
        private void OnHelp(object sender, EventArgs e) {
            // The keyword comes from the help provider's setting for this form and opens the
            // keyword index of the help file.
            Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.KeywordIndex, helpProvider.GetHelpKeyword(this));
        }
    }
}
