using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using dalvitia.ncommons.ui;


namespace dalvitia.elaunch.ui
{
	/// <summary>
	/// Shows the program's name, version and copyright.
	/// </summary>
	[ComVisible(false)]
	public class AboutBox : System.Windows.Forms.Form
	{
		private dalvitia.ncommons.ui.TransPictureBox logoBox;
		private System.Windows.Forms.Label productLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Button okButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutBox()
		{
			InitializeComponent();

			Assembly assembly = Assembly.GetExecutingAssembly();
			productLabel.Text = ((AssemblyProductAttribute) Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
			versionLabel.Text = "Version " + assembly.GetName().Version;
			copyrightLabel.Text = ((AssemblyCopyrightAttribute) Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
			// This must come after the product label is filled, because the title is built from
			// its text.
			Text = "About " + productLabel.Text;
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
			this.logoBox = new dalvitia.ncommons.ui.TransPictureBox();
			this.productLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// logoBox
			// 
			// The logo art is missing: a blank image of its size stands in for it.
			this.logoBox.Image = new System.Drawing.Bitmap(48, 48);
			this.logoBox.Location = new System.Drawing.Point(12, 12);
			this.logoBox.Name = "logoBox";
			this.logoBox.Size = new System.Drawing.Size(48, 48);
			this.logoBox.TabIndex = 0;
			this.logoBox.TabStop = false;
			// 
			// productLabel
			// 
			this.productLabel.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont, System.Drawing.FontStyle.Bold);
			this.productLabel.Location = new System.Drawing.Point(72, 12);
			this.productLabel.Name = "productLabel";
			this.productLabel.Size = new System.Drawing.Size(232, 20);
			this.productLabel.TabIndex = 1;
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(72, 36);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(232, 20);
			this.versionLabel.TabIndex = 2;
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Location = new System.Drawing.Point(72, 60);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(232, 20);
			this.copyrightLabel.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(229, 92);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(316, 126);
			this.Controls.Add(this.logoBox);
			this.Controls.Add(this.productLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
