/*
 * Lets the user check configurations from the manager's list and give an XML file path, which
 * callers read through Configs and FileName once the dialog closes. The list is bound to
 * LaunchConfigMgr.Instance.Configs at construction and bound again each time the manager raises
 * ConfigsChanged.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using dalvitia.elaunch.model;
using dalvitia.ncommons.ui;


namespace dalvitia.elaunch.ui
{
	/// <summary>
	/// Dialog for choosing the configurations to export and the file to write them to. It is
	/// made once and shown again each time, keeping the choices made the last time.
	/// </summary>
	[ComVisible(false)]
	public class ConfigExportDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label configsLabel;
		private dalvitia.ncommons.ui.CheckedListBox2 configList;
		private System.Windows.Forms.Label fileLabel;
		private dalvitia.ncommons.ui.BrowseField fileField;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConfigExportDialog()
		{
			InitializeComponent();

			ResetConfigList();
			// While subscribed, the manager holds a reference to this dialog through this handler.
			LaunchConfigMgr.Instance.ConfigsChanged += new EventHandler(OnConfigsChanged);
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

		/// <summary>
		/// Gets the pathname of the file to write.
		/// </summary>
		public string FileName
		{
			get { return fileField.Text; }
		}

		/// <summary>
		/// Gets the configurations that are checked.
		/// </summary>
		public ICollection Configs
		{
			// The checked items are copied into a new ArrayList, so the returned collection does
			// not follow checks made after the call.
			get { return new ArrayList(configList.CheckedItems); }
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.configsLabel = new System.Windows.Forms.Label();
			this.configList = new dalvitia.ncommons.ui.CheckedListBox2();
			this.fileLabel = new System.Windows.Forms.Label();
			this.fileField = new dalvitia.ncommons.ui.BrowseField();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// configsLabel
			// 
			this.configsLabel.Location = new System.Drawing.Point(8, 8);
			this.configsLabel.Name = "configsLabel";
			this.configsLabel.Size = new System.Drawing.Size(328, 16);
			this.configsLabel.TabIndex = 0;
			this.configsLabel.Text = "&Configurations to export:";
			// 
			// configList
			// 
			this.configList.CheckOnClick = true;
			this.configList.IntegralHeight = false;
			this.configList.Location = new System.Drawing.Point(8, 28);
			this.configList.Name = "configList";
			this.configList.Size = new System.Drawing.Size(328, 160);
			this.configList.TabIndex = 1;
			// 
			// fileLabel
			// 
			this.fileLabel.Location = new System.Drawing.Point(8, 200);
			this.fileLabel.Name = "fileLabel";
			this.fileLabel.Size = new System.Drawing.Size(328, 16);
			this.fileLabel.TabIndex = 2;
			this.fileLabel.Text = "Export &file:";
			// 
			// fileField
			// 
			this.fileField.FileDialogCheckFileExists = false;
			this.fileField.FileDialogDefaultExt = "xml";
			this.fileField.FileDialogFilter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
			this.fileField.FileDialogTitle = "Export Configurations";
			this.fileField.Location = new System.Drawing.Point(8, 218);
			this.fileField.Name = "fileField";
			this.fileField.Required = true;
			this.fileField.Size = new System.Drawing.Size(328, 25);
			this.fileField.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(180, 256);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(261, 256);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			// 
			// ConfigExportDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(344, 288);
			this.Controls.Add(this.configsLabel);
			this.Controls.Add(this.configList);
			this.Controls.Add(this.fileLabel);
			this.Controls.Add(this.fileField);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigExportDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Configurations";
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Lists the current configurations.
		/// </summary>
		private void ResetConfigList()
		{
			configList.DataSource = LaunchConfigMgr.Instance.Configs;
			// Each configuration is shown by its Name, while CheckedItems still yields the
			// configuration objects themselves.
			configList.DisplayMember = "Name";
		}

		private void OnConfigsChanged(object sender, EventArgs e)
		{
			ResetConfigList();
		}
	}
}
