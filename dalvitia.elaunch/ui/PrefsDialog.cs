/*
 * Edits the shared Preferences.Instance. The constructor copies the double-click behaviour,
 * close-on-launch flag and shell-menu flag into the controls, and OnOK writes them back, saves and
 * closes the dialog with OK. Cancel closes the dialog through its own DialogResult and never
 * writes to the preferences.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using dalvitia.elaunch.model;


namespace dalvitia.elaunch.ui
{
	/// <summary>
	/// Dialog for editing the user preferences.
	/// </summary>
	[ComVisible(false)]
	public class PrefsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox dblClickGroup;
		private System.Windows.Forms.RadioButton runRadio;
		private System.Windows.Forms.RadioButton editRadio;
		private System.Windows.Forms.CheckBox closeOnLaunchCheck;
		private System.Windows.Forms.CheckBox shellMenuCheck;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PrefsDialog()
		{
			InitializeComponent();

			Preferences prefs = Preferences.Instance;
			// If the stored behaviour is neither Run nor Edit, both radios stay unchecked, and
			// OnOK then stores Run because it only tests editRadio.
			runRadio.Checked = prefs.DblClickBehavior == Behavior.Run;
			editRadio.Checked = prefs.DblClickBehavior == Behavior.Edit;
			closeOnLaunchCheck.Checked = prefs.CloseOnLaunch;
			shellMenuCheck.Checked = prefs.AddShellMenu;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dblClickGroup = new System.Windows.Forms.GroupBox();
			this.runRadio = new System.Windows.Forms.RadioButton();
			this.editRadio = new System.Windows.Forms.RadioButton();
			this.closeOnLaunchCheck = new System.Windows.Forms.CheckBox();
			this.shellMenuCheck = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.dblClickGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// dblClickGroup
			// 
			this.dblClickGroup.Controls.Add(this.runRadio);
			this.dblClickGroup.Controls.Add(this.editRadio);
			this.dblClickGroup.Location = new System.Drawing.Point(8, 8);
			this.dblClickGroup.Name = "dblClickGroup";
			this.dblClickGroup.Size = new System.Drawing.Size(364, 72);
			this.dblClickGroup.TabIndex = 0;
			this.dblClickGroup.TabStop = false;
			this.dblClickGroup.Text = "Double-clicking a configuration";
			// 
			// runRadio
			// 
			this.runRadio.Location = new System.Drawing.Point(16, 20);
			this.runRadio.Name = "runRadio";
			this.runRadio.Size = new System.Drawing.Size(332, 20);
			this.runRadio.TabIndex = 0;
			this.runRadio.Text = "&Launches it";
			// 
			// editRadio
			// 
			this.editRadio.Location = new System.Drawing.Point(16, 44);
			this.editRadio.Name = "editRadio";
			this.editRadio.Size = new System.Drawing.Size(332, 20);
			this.editRadio.TabIndex = 1;
			this.editRadio.Text = "&Opens it for editing";
			// 
			// closeOnLaunchCheck
			// 
			this.closeOnLaunchCheck.Location = new System.Drawing.Point(16, 88);
			this.closeOnLaunchCheck.Name = "closeOnLaunchCheck";
			this.closeOnLaunchCheck.Size = new System.Drawing.Size(356, 20);
			this.closeOnLaunchCheck.TabIndex = 1;
			this.closeOnLaunchCheck.Text = "&Close this window when Eclipse is launched";
			// 
			// shellMenuCheck
			// 
			this.shellMenuCheck.Location = new System.Drawing.Point(16, 112);
			this.shellMenuCheck.Name = "shellMenuCheck";
			this.shellMenuCheck.Size = new System.Drawing.Size(356, 20);
			this.shellMenuCheck.TabIndex = 2;
			this.shellMenuCheck.Text = "Add the configurations to Explorer's folder &menu";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(212, 144);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.OnOK);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(297, 144);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			// 
			// PrefsDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(380, 176);
			this.Controls.Add(this.dblClickGroup);
			this.Controls.Add(this.closeOnLaunchCheck);
			this.Controls.Add(this.shellMenuCheck);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrefsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.dblClickGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Stores the choices in the preferences, saves them and closes the dialog.
		/// </summary>
		private void OnOK(object sender, EventArgs e)
		{
			Preferences prefs = Preferences.Instance;
			prefs.DblClickBehavior = editRadio.Checked ? Behavior.Edit : Behavior.Run;
			prefs.CloseOnLaunch = closeOnLaunchCheck.Checked;
			prefs.AddShellMenu = shellMenuCheck.Checked;
			// Save runs before DialogResult is set, so if Save throws, the exception propagates
			// and the dialog stays open.
			prefs.Save();
			// Setting DialogResult closes the modal dialog. okButton has no DialogResult of its
			// own, so OK closes the dialog only here, after the save.
			DialogResult = DialogResult.OK;
		}
	}
}
