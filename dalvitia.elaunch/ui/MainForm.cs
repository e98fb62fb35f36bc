/*
 * Main window of a launcher that keeps a list of stored launch configurations and lets the user
 * create, duplicate, edit, remove, launch and copy them, and move them to and from files and shell
 * shortcuts. Before any window is built, command-line switches are parsed into fields, and these
 * can register or unregister the assembly with COM or launch a named configuration and then end
 * the process. After that, the list box is bound to the shared LaunchConfigMgr, and its
 * ConfigsChanged event rebuilds the list and the enabled state of the commands that need a
 * selection. Buttons, main menu items and context menu items share handlers, and those handlers
 * read the current selection through SelectedConfigName and SelectedConfig. New, duplicated and
 * imported configurations all pass through AddConfig, which reopens the edit dialog until the
 * configuration is stored or the user cancels.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Reflection;
using dalvitia.elaunch.model;
using dalvitia.ncommons.utils;
using dalvitia.elaunch.shell;
using dalvitia.elaunch.utils;


namespace dalvitia.elaunch.ui
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	[ComVisible(false)]
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Compared with EndsWith in ImportShortcut, OnListDragEnter and OnListDragDrop, so all
		/// three accept the same file names.
		/// </summary>
		private const string LNK_EXT = ".lnk";

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Button newButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.ListBox configList;
		private System.Windows.Forms.GroupBox configGroup;
		private System.Windows.Forms.Button launchButton;
		private System.Windows.Forms.MenuItem fileItem;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.MenuItem helpItem;
		private System.Windows.Forms.MenuItem launchItem;
		private System.Windows.Forms.MenuItem newItem;
		private System.Windows.Forms.MenuItem editItem;
		private System.Windows.Forms.MenuItem editConfigItem;
		private System.Windows.Forms.MenuItem removeItem;
		private System.Windows.Forms.Button dupButton;
		private System.Windows.Forms.MenuItem dupItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem prefsItem;
		private System.Windows.Forms.MenuItem exportShortcutItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ContextMenu cmdContext;
		private System.Windows.Forms.SaveFileDialog exportShortcutDialog;
		private System.Windows.Forms.MenuItem newContextItem;
		private System.Windows.Forms.MenuItem launchContextItem;
		private System.Windows.Forms.MenuItem dupContextItem;
		private System.Windows.Forms.MenuItem editContextItem;
		private System.Windows.Forms.MenuItem removeContextItem;
		private System.Windows.Forms.MenuItem importShortcutItem;
		private System.Windows.Forms.OpenFileDialog importShortcutDialog;
		private System.Windows.Forms.MenuItem copyItem;
		private System.Windows.Forms.ToolTip listTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem importConfigsItem;
		private System.Windows.Forms.MenuItem exportConfigsItem;
		private System.Windows.Forms.MenuItem menuItem4;
		/// <summary>
		/// Built in the constructor rather than in InitializeComponent, so it exists only once
		/// construction has run to the end.
		/// </summary>
		private ConfigExportDialog configExportDialog;
		/// <summary>
		/// Filled by the switch properties during ProcessArgs and read by the constructor right
		/// afterwards.
		/// </summary>
		private bool register;
		private bool unregister;
		/// <summary>
		/// Stays null when no "c" switch is given, and the constructor then passes null to
		/// configMgr.Contains.
		/// </summary>
		private string cmdConfigName;
		private System.Windows.Forms.OpenFileDialog configImportDialog;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		/// <summary>
		/// Index of the list item whose Info the tooltip currently shows. -1 means none, so the
		/// next hover over any item sets the text.
		/// </summary>
		private int lastTipIndex;

		public MainForm()
		{
			// Command-line switches are handled before InitializeComponent, so register,
			// unregister or a named launch can end the process before any window is built.
			CmdLineArgs cmdLineArgs = new CmdLineArgs(this);
			// Messages that the parser raises while ProcessArgs runs are shown in a message box by
			// CmdLineMessages.
			cmdLineArgs.CmdLineArgsMessage += new EventHandler(CmdLineMessages);
			cmdLineArgs.ProcessArgs();

			// The same shared instance serves the command-line launch here and the list binding
			// further down.
			LaunchConfigMgr configMgr = LaunchConfigMgr.Instance;

			// Order matters: Exit here calls Environment.Exit, so register wins over unregister,
			// and either wins over launching a configuration.
			if (register)
			{
				RegisterApp();
				Exit();
			}
			if (unregister)
			{
				UnregisterApp();
				Exit();
			}
			// A name not among the stored configurations falls through and the form opens
			// normally.
			if (configMgr.Contains(cmdConfigName))
			{
				// The static overload launches without validating the configuration and without
				// opening a dialog.
				Launch(cmdConfigName);
				Exit();
			}

			InitializeComponent();

			// The help menu handlers read this path back through helpProvider.HelpNamespace.
			helpProvider.HelpNamespace = ProgramInfo.HelpPathname;
			lastTipIndex = -1;
			// Keeps the preference in step with the actual shell registration, which may have been
			// changed from the command line.
			Preferences.Instance.AddShellMenu = dalvitia.elaunch.shell.Menu.IsRegistered();

			ResetConfigList();
			// Subscribed after the first fill. Every change rebuilds the list and the enabled
			// state.
			configMgr.ConfigsChanged += new EventHandler(OnConfigChanged);

			// Both shortcut dialogs open on the user's desktop folder.
			importShortcutDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			exportShortcutDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

			configExportDialog = new ConfigExportDialog();
		}

		#region Command Line Switches

		[CmdSwitch("r", "Register the program")]
		public bool CmdLineRegister
		{
			get { return register; }
			set { register = value; }
		}
		[CmdSwitch("u", "Unregister the program")]
		public bool CmdLineUnregister
		{
			get { return unregister; }
			set { unregister = value; }
		}
		/// <summary>
		/// The switch properties are read only in the constructor, right after ProcessArgs.
		/// </summary>
		[CmdSwitch("c", "Launch the specified configuration")]
		public string CmdLineConfigName
		{
			get { return cmdConfigName; }
			set { cmdConfigName = value; }
		}

		/// <summary>
		/// The event arguments are cast to CmdLineEventArgs, whose Message becomes the body. The
		/// caption comes from "usageTitle" in the Messages resources.
		/// </summary>
		private void CmdLineMessages(object sender, EventArgs args)
		{
			ResourceManager rm = new ResourceManager("dalvitia.elaunch.Messages", Assembly.GetExecutingAssembly());
			CmdLineEventArgs cmdLineArgs = (CmdLineEventArgs)args;
			MessageBox.Show(cmdLineArgs.Message, rm.GetString("usageTitle"), MessageBoxButtons.OK,
							MessageBoxIcon.None, MessageBoxDefaultButton.Button1, GetMessageBoxOptions(sender));
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns listTip, the one component created with it in InitializeComponent.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OnConfigChanged(object sender, EventArgs e)
		{
			// Indexes shift after a change, so the cached tooltip index is dropped and the next
			// hover sets the tip again.
			lastTipIndex = -1;
			// The list is rebuilt before UpdateEnabledState runs, so the enabled commands match
			// the new selection.
			ResetConfigList();
			UpdateEnabledState();
		}

		private void ResetConfigList()
		{
			// Clearing first forces a rebind. Assigning the same collection again would not
			// refresh the list.
			configList.DataSource = null;
			configList.DataSource = LaunchConfigMgr.Instance.Configs;
			// OnNew and OnDup select by SelectedValue = Name, which depends on ValueMember being
			// "Name".
			configList.DisplayMember = "Name";
			configList.ValueMember = "Name";
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.fileItem = new System.Windows.Forms.MenuItem();
			this.newItem = new System.Windows.Forms.MenuItem();
			this.launchItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.importConfigsItem = new System.Windows.Forms.MenuItem();
			this.exportConfigsItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.importShortcutItem = new System.Windows.Forms.MenuItem();
			this.exportShortcutItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.editItem = new System.Windows.Forms.MenuItem();
			this.copyItem = new System.Windows.Forms.MenuItem();
			this.editConfigItem = new System.Windows.Forms.MenuItem();
			this.removeItem = new System.Windows.Forms.MenuItem();
			this.dupItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.prefsItem = new System.Windows.Forms.MenuItem();
			this.helpItem = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.configList = new System.Windows.Forms.ListBox();
			this.cmdContext = new System.Windows.Forms.ContextMenu();
			this.launchContextItem = new System.Windows.Forms.MenuItem();
			this.newContextItem = new System.Windows.Forms.MenuItem();
			this.dupContextItem = new System.Windows.Forms.MenuItem();
			this.editContextItem = new System.Windows.Forms.MenuItem();
			this.removeContextItem = new System.Windows.Forms.MenuItem();
			this.newButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.configGroup = new System.Windows.Forms.GroupBox();
			this.dupButton = new System.Windows.Forms.Button();
			this.launchButton = new System.Windows.Forms.Button();
			this.exportShortcutDialog = new System.Windows.Forms.SaveFileDialog();
			this.importShortcutDialog = new System.Windows.Forms.OpenFileDialog();
			this.listTip = new System.Windows.Forms.ToolTip(this.components);
			this.configImportDialog = new System.Windows.Forms.OpenFileDialog();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.configGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileItem,
            this.editItem,
            this.helpItem});
			this.mainMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainMenu.RightToLeft")));
			// 
			// fileItem
			// 
			this.fileItem.Enabled = ((bool)(resources.GetObject("fileItem.Enabled")));
			this.fileItem.Index = 0;
			this.fileItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.newItem,
            this.launchItem,
            this.menuItem4,
            this.importConfigsItem,
            this.exportConfigsItem,
            this.menuItem3,
            this.importShortcutItem,
            this.exportShortcutItem,
            this.menuItem1,
            this.exitItem});
			this.fileItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("fileItem.Shortcut")));
			this.fileItem.ShowShortcut = ((bool)(resources.GetObject("fileItem.ShowShortcut")));
			this.fileItem.Text = resources.GetString("fileItem.Text");
			this.fileItem.Visible = ((bool)(resources.GetObject("fileItem.Visible")));
			// 
			// newItem
			// 
			this.newItem.Enabled = ((bool)(resources.GetObject("newItem.Enabled")));
			this.newItem.Index = 0;
			this.newItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("newItem.Shortcut")));
			this.newItem.ShowShortcut = ((bool)(resources.GetObject("newItem.ShowShortcut")));
			this.newItem.Text = resources.GetString("newItem.Text");
			this.newItem.Visible = ((bool)(resources.GetObject("newItem.Visible")));
			this.newItem.Click += new System.EventHandler(this.OnNew);
			// 
			// launchItem
			// 
			this.launchItem.Enabled = ((bool)(resources.GetObject("launchItem.Enabled")));
			this.launchItem.Index = 1;
			this.launchItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("launchItem.Shortcut")));
			this.launchItem.ShowShortcut = ((bool)(resources.GetObject("launchItem.ShowShortcut")));
			this.launchItem.Text = resources.GetString("launchItem.Text");
			this.launchItem.Visible = ((bool)(resources.GetObject("launchItem.Visible")));
			this.launchItem.Click += new System.EventHandler(this.OnLaunch);
			// 
			// menuItem4
			// 
			this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
			this.menuItem4.Index = 2;
			this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
			this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
			this.menuItem4.Text = resources.GetString("menuItem4.Text");
			this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
			// 
			// importConfigsItem
			// 
			this.importConfigsItem.Enabled = ((bool)(resources.GetObject("importConfigsItem.Enabled")));
			this.importConfigsItem.Index = 3;
			this.importConfigsItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("importConfigsItem.Shortcut")));
			this.importConfigsItem.ShowShortcut = ((bool)(resources.GetObject("importConfigsItem.ShowShortcut")));
			this.importConfigsItem.Text = resources.GetString("importConfigsItem.Text");
			this.importConfigsItem.Visible = ((bool)(resources.GetObject("importConfigsItem.Visible")));
			this.importConfigsItem.Click += new System.EventHandler(this.OnImportConfigs);
			// 
			// exportConfigsItem
			// 
			this.exportConfigsItem.Enabled = ((bool)(resources.GetObject("exportConfigsItem.Enabled")));
			this.exportConfigsItem.Index = 4;
			this.exportConfigsItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("exportConfigsItem.Shortcut")));
			this.exportConfigsItem.ShowShortcut = ((bool)(resources.GetObject("exportConfigsItem.ShowShortcut")));
			this.exportConfigsItem.Text = resources.GetString("exportConfigsItem.Text");
			this.exportConfigsItem.Visible = ((bool)(resources.GetObject("exportConfigsItem.Visible")));
			this.exportConfigsItem.Click += new System.EventHandler(this.OnExportConfigs);
			// 
			// menuItem3
			// 
			this.menuItem3.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
			this.menuItem3.Index = 5;
			this.menuItem3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
			this.menuItem3.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
			this.menuItem3.Text = resources.GetString("menuItem3.Text");
			this.menuItem3.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
			// 
			// importShortcutItem
			// 
			this.importShortcutItem.Enabled = ((bool)(resources.GetObject("importShortcutItem.Enabled")));
			this.importShortcutItem.Index = 6;
			this.importShortcutItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("importShortcutItem.Shortcut")));
			this.importShortcutItem.ShowShortcut = ((bool)(resources.GetObject("importShortcutItem.ShowShortcut")));
			this.importShortcutItem.Text = resources.GetString("importShortcutItem.Text");
			this.importShortcutItem.Visible = ((bool)(resources.GetObject("importShortcutItem.Visible")));
			this.importShortcutItem.Click += new System.EventHandler(this.OnImportShortcut);
			// 
			// exportShortcutItem
			// 
			this.exportShortcutItem.Enabled = ((bool)(resources.GetObject("exportShortcutItem.Enabled")));
			this.exportShortcutItem.Index = 7;
			this.exportShortcutItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("exportShortcutItem.Shortcut")));
			this.exportShortcutItem.ShowShortcut = ((bool)(resources.GetObject("exportShortcutItem.ShowShortcut")));
			this.exportShortcutItem.Text = resources.GetString("exportShortcutItem.Text");
			this.exportShortcutItem.Visible = ((bool)(resources.GetObject("exportShortcutItem.Visible")));
			this.exportShortcutItem.Click += new System.EventHandler(this.OnExportShortcut);
			// 
			// menuItem1
			// 
			this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
			this.menuItem1.Index = 8;
			this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
			this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
			this.menuItem1.Text = resources.GetString("menuItem1.Text");
			this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
			// 
			// exitItem
			// 
			this.exitItem.Enabled = ((bool)(resources.GetObject("exitItem.Enabled")));
			this.exitItem.Index = 9;
			this.exitItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("exitItem.Shortcut")));
			this.exitItem.ShowShortcut = ((bool)(resources.GetObject("exitItem.ShowShortcut")));
			this.exitItem.Text = resources.GetString("exitItem.Text");
			this.exitItem.Visible = ((bool)(resources.GetObject("exitItem.Visible")));
			this.exitItem.Click += new System.EventHandler(this.OnExit);
			// 
			// editItem
			// 
			this.editItem.Enabled = ((bool)(resources.GetObject("editItem.Enabled")));
			this.editItem.Index = 1;
			this.editItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.copyItem,
            this.editConfigItem,
            this.removeItem,
            this.dupItem,
            this.menuItem2,
            this.prefsItem});
			this.editItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("editItem.Shortcut")));
			this.editItem.ShowShortcut = ((bool)(resources.GetObject("editItem.ShowShortcut")));
			this.editItem.Text = resources.GetString("editItem.Text");
			this.editItem.Visible = ((bool)(resources.GetObject("editItem.Visible")));
			// 
			// copyItem
			// 
			this.copyItem.Enabled = ((bool)(resources.GetObject("copyItem.Enabled")));
			this.copyItem.Index = 0;
			this.copyItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("copyItem.Shortcut")));
			this.copyItem.ShowShortcut = ((bool)(resources.GetObject("copyItem.ShowShortcut")));
			this.copyItem.Text = resources.GetString("copyItem.Text");
			this.copyItem.Visible = ((bool)(resources.GetObject("copyItem.Visible")));
			this.copyItem.Click += new System.EventHandler(this.OnCopy);
			// 
			// editConfigItem
			// 
			this.editConfigItem.Enabled = ((bool)(resources.GetObject("editConfigItem.Enabled")));
			this.editConfigItem.Index = 1;
			this.editConfigItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("editConfigItem.Shortcut")));
			this.editConfigItem.ShowShortcut = ((bool)(resources.GetObject("editConfigItem.ShowShortcut")));
			this.editConfigItem.Text = resources.GetString("editConfigItem.Text");
			this.editConfigItem.Visible = ((bool)(resources.GetObject("editConfigItem.Visible")));
			this.editConfigItem.Click += new System.EventHandler(this.OnEdit);
			// 
			// removeItem
			// 
			this.removeItem.Enabled = ((bool)(resources.GetObject("removeItem.Enabled")));
			this.removeItem.Index = 2;
			this.removeItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("removeItem.Shortcut")));
			this.removeItem.ShowShortcut = ((bool)(resources.GetObject("removeItem.ShowShortcut")));
			this.removeItem.Text = resources.GetString("removeItem.Text");
			this.removeItem.Visible = ((bool)(resources.GetObject("removeItem.Visible")));
			this.removeItem.Click += new System.EventHandler(this.OnRemove);
			// 
			// dupItem
			// 
			this.dupItem.Enabled = ((bool)(resources.GetObject("dupItem.Enabled")));
			this.dupItem.Index = 3;
			this.dupItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("dupItem.Shortcut")));
			this.dupItem.ShowShortcut = ((bool)(resources.GetObject("dupItem.ShowShortcut")));
			this.dupItem.Text = resources.GetString("dupItem.Text");
			this.dupItem.Visible = ((bool)(resources.GetObject("dupItem.Visible")));
			this.dupItem.Click += new System.EventHandler(this.OnDup);
			// 
			// menuItem2
			// 
			this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
			this.menuItem2.Index = 4;
			this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
			this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
			this.menuItem2.Text = resources.GetString("menuItem2.Text");
			this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
			// 
			// prefsItem
			// 
			this.prefsItem.Enabled = ((bool)(resources.GetObject("prefsItem.Enabled")));
			this.prefsItem.Index = 5;
			this.prefsItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("prefsItem.Shortcut")));
			this.prefsItem.ShowShortcut = ((bool)(resources.GetObject("prefsItem.ShowShortcut")));
			this.prefsItem.Text = resources.GetString("prefsItem.Text");
			this.prefsItem.Visible = ((bool)(resources.GetObject("prefsItem.Visible")));
			this.prefsItem.Click += new System.EventHandler(this.OnPreferences);
			// 
			// helpItem
			// 
			this.helpItem.Enabled = ((bool)(resources.GetObject("helpItem.Enabled")));
			this.helpItem.Index = 2;
			this.helpItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7,
            this.menuItem8,
            this.menuItem9,
            this.menuItem10,
            this.menuItem14,
            this.menuItem11,
            this.menuItem12,
            this.menuItem13,
            this.menuItem6,
            this.menuItem5});
			this.helpItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("helpItem.Shortcut")));
			this.helpItem.ShowShortcut = ((bool)(resources.GetObject("helpItem.ShowShortcut")));
			this.helpItem.Text = resources.GetString("helpItem.Text");
			this.helpItem.Visible = ((bool)(resources.GetObject("helpItem.Visible")));
			// 
			// menuItem7
			// 
			this.menuItem7.Enabled = ((bool)(resources.GetObject("menuItem7.Enabled")));
			this.menuItem7.Index = 0;
			this.menuItem7.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem7.Shortcut")));
			this.menuItem7.ShowShortcut = ((bool)(resources.GetObject("menuItem7.ShowShortcut")));
			this.menuItem7.Text = resources.GetString("menuItem7.Text");
			this.menuItem7.Visible = ((bool)(resources.GetObject("menuItem7.Visible")));
			this.menuItem7.Click += new System.EventHandler(this.OnHelpContents);
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = ((bool)(resources.GetObject("menuItem8.Enabled")));
			this.menuItem8.Index = 1;
			this.menuItem8.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem8.Shortcut")));
			this.menuItem8.ShowShortcut = ((bool)(resources.GetObject("menuItem8.ShowShortcut")));
			this.menuItem8.Text = resources.GetString("menuItem8.Text");
			this.menuItem8.Visible = ((bool)(resources.GetObject("menuItem8.Visible")));
			this.menuItem8.Click += new System.EventHandler(this.OnHelpSearch);
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = ((bool)(resources.GetObject("menuItem9.Enabled")));
			this.menuItem9.Index = 2;
			this.menuItem9.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem9.Shortcut")));
			this.menuItem9.ShowShortcut = ((bool)(resources.GetObject("menuItem9.ShowShortcut")));
			this.menuItem9.Text = resources.GetString("menuItem9.Text");
			this.menuItem9.Visible = ((bool)(resources.GetObject("menuItem9.Visible")));
			this.menuItem9.Click += new System.EventHandler(this.OnHelpIndex);
			// 
			// menuItem10
			// 
			this.menuItem10.Enabled = ((bool)(resources.GetObject("menuItem10.Enabled")));
			this.menuItem10.Index = 3;
			this.menuItem10.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem10.Shortcut")));
			this.menuItem10.ShowShortcut = ((bool)(resources.GetObject("menuItem10.ShowShortcut")));
			this.menuItem10.Text = resources.GetString("menuItem10.Text");
			this.menuItem10.Visible = ((bool)(resources.GetObject("menuItem10.Visible")));
			this.menuItem10.Click += new System.EventHandler(this.OnWhatsThis);
			// 
			// menuItem14
			// 
			this.menuItem14.Enabled = ((bool)(resources.GetObject("menuItem14.Enabled")));
			this.menuItem14.Index = 4;
			this.menuItem14.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem14.Shortcut")));
			this.menuItem14.ShowShortcut = ((bool)(resources.GetObject("menuItem14.ShowShortcut")));
			this.menuItem14.Text = resources.GetString("menuItem14.Text");
			this.menuItem14.Visible = ((bool)(resources.GetObject("menuItem14.Visible")));
			// 
			// menuItem11
			// 
			this.menuItem11.Enabled = ((bool)(resources.GetObject("menuItem11.Enabled")));
			this.menuItem11.Index = 5;
			this.menuItem11.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem11.Shortcut")));
			this.menuItem11.ShowShortcut = ((bool)(resources.GetObject("menuItem11.ShowShortcut")));
			this.menuItem11.Text = resources.GetString("menuItem11.Text");
			this.menuItem11.Visible = ((bool)(resources.GetObject("menuItem11.Visible")));
			this.menuItem11.Click += new System.EventHandler(this.OnElaunchSite);
			// 
			// menuItem12
			// 
			this.menuItem12.Enabled = ((bool)(resources.GetObject("menuItem12.Enabled")));
			this.menuItem12.Index = 6;
			this.menuItem12.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem12.Shortcut")));
			this.menuItem12.ShowShortcut = ((bool)(resources.GetObject("menuItem12.ShowShortcut")));
			this.menuItem12.Text = resources.GetString("menuItem12.Text");
			this.menuItem12.Visible = ((bool)(resources.GetObject("menuItem12.Visible")));
			this.menuItem12.Click += new System.EventHandler(this.OnEclipseSite);
			// 
			// menuItem13
			// 
			this.menuItem13.Enabled = ((bool)(resources.GetObject("menuItem13.Enabled")));
			this.menuItem13.Index = 7;
			this.menuItem13.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem13.Shortcut")));
			this.menuItem13.ShowShortcut = ((bool)(resources.GetObject("menuItem13.ShowShortcut")));
			this.menuItem13.Text = resources.GetString("menuItem13.Text");
			this.menuItem13.Visible = ((bool)(resources.GetObject("menuItem13.Visible")));
			this.menuItem13.Click += new System.EventHandler(this.OnSunSite);
			// 
			// menuItem6
			// 
			this.menuItem6.Enabled = ((bool)(resources.GetObject("menuItem6.Enabled")));
			this.menuItem6.Index = 8;
			this.menuItem6.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem6.Shortcut")));
			this.menuItem6.ShowShortcut = ((bool)(resources.GetObject("menuItem6.ShowShortcut")));
			this.menuItem6.Text = resources.GetString("menuItem6.Text");
			this.menuItem6.Visible = ((bool)(resources.GetObject("menuItem6.Visible")));
			// 
			// menuItem5
			// 
			this.menuItem5.Enabled = ((bool)(resources.GetObject("menuItem5.Enabled")));
			this.menuItem5.Index = 9;
			this.menuItem5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem5.Shortcut")));
			this.menuItem5.ShowShortcut = ((bool)(resources.GetObject("menuItem5.ShowShortcut")));
			this.menuItem5.Text = resources.GetString("menuItem5.Text");
			this.menuItem5.Visible = ((bool)(resources.GetObject("menuItem5.Visible")));
			this.menuItem5.Click += new System.EventHandler(this.OnAbout);
			// 
			// configList
			// 
			this.configList.AccessibleDescription = resources.GetString("configList.AccessibleDescription");
			this.configList.AccessibleName = resources.GetString("configList.AccessibleName");
			this.configList.AllowDrop = true;
			this.configList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("configList.Anchor")));
			this.configList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("configList.BackgroundImage")));
			this.configList.ColumnWidth = ((int)(resources.GetObject("configList.ColumnWidth")));
			this.configList.ContextMenu = this.cmdContext;
			this.configList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("configList.Dock")));
			this.configList.Enabled = ((bool)(resources.GetObject("configList.Enabled")));
			this.configList.Font = ((System.Drawing.Font)(resources.GetObject("configList.Font")));
			this.helpProvider.SetHelpKeyword(this.configList, resources.GetString("configList.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.configList, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("configList.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.configList, resources.GetString("configList.HelpString"));
			this.configList.HorizontalExtent = ((int)(resources.GetObject("configList.HorizontalExtent")));
			this.configList.HorizontalScrollbar = ((bool)(resources.GetObject("configList.HorizontalScrollbar")));
			this.configList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("configList.ImeMode")));
			this.configList.IntegralHeight = ((bool)(resources.GetObject("configList.IntegralHeight")));
			this.configList.ItemHeight = ((int)(resources.GetObject("configList.ItemHeight")));
			this.configList.Location = ((System.Drawing.Point)(resources.GetObject("configList.Location")));
			this.configList.Name = "configList";
			this.configList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("configList.RightToLeft")));
			this.configList.ScrollAlwaysVisible = ((bool)(resources.GetObject("configList.ScrollAlwaysVisible")));
			this.helpProvider.SetShowHelp(this.configList, ((bool)(resources.GetObject("configList.ShowHelp"))));
			this.configList.Size = ((System.Drawing.Size)(resources.GetObject("configList.Size")));
			this.configList.TabIndex = ((int)(resources.GetObject("configList.TabIndex")));
			this.listTip.SetToolTip(this.configList, resources.GetString("configList.ToolTip"));
			this.configList.Visible = ((bool)(resources.GetObject("configList.Visible")));
			this.configList.DoubleClick += new System.EventHandler(this.OnListDblClick);
			this.configList.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnListDragDrop);
			this.configList.SelectedValueChanged += new System.EventHandler(this.OnSelectionChange);
			this.configList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnListMouseMove);
			this.configList.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnListDragEnter);
			// 
			// cmdContext
			// 
			this.cmdContext.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.launchContextItem,
            this.newContextItem,
            this.dupContextItem,
            this.editContextItem,
            this.removeContextItem});
			this.cmdContext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmdContext.RightToLeft")));
			// 
			// launchContextItem
			// 
			this.launchContextItem.Enabled = ((bool)(resources.GetObject("launchContextItem.Enabled")));
			this.launchContextItem.Index = 0;
			this.launchContextItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("launchContextItem.Shortcut")));
			this.launchContextItem.ShowShortcut = ((bool)(resources.GetObject("launchContextItem.ShowShortcut")));
			this.launchContextItem.Text = resources.GetString("launchContextItem.Text");
			this.launchContextItem.Visible = ((bool)(resources.GetObject("launchContextItem.Visible")));
			this.launchContextItem.Click += new System.EventHandler(this.OnLaunch);
			// 
			// newContextItem
			// 
			this.newContextItem.Enabled = ((bool)(resources.GetObject("newContextItem.Enabled")));
			this.newContextItem.Index = 1;
			this.newContextItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("newContextItem.Shortcut")));
			this.newContextItem.ShowShortcut = ((bool)(resources.GetObject("newContextItem.ShowShortcut")));
			this.newContextItem.Text = resources.GetString("newContextItem.Text");
			this.newContextItem.Visible = ((bool)(resources.GetObject("newContextItem.Visible")));
			this.newContextItem.Click += new System.EventHandler(this.OnNew);
			// 
			// dupContextItem
			// 
			this.dupContextItem.Enabled = ((bool)(resources.GetObject("dupContextItem.Enabled")));
			this.dupContextItem.Index = 2;
			this.dupContextItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("dupContextItem.Shortcut")));
			this.dupContextItem.ShowShortcut = ((bool)(resources.GetObject("dupContextItem.ShowShortcut")));
			this.dupContextItem.Text = resources.GetString("dupContextItem.Text");
			this.dupContextItem.Visible = ((bool)(resources.GetObject("dupContextItem.Visible")));
			this.dupContextItem.Click += new System.EventHandler(this.OnDup);
			// 
			// editContextItem
			// 
			this.editContextItem.Enabled = ((bool)(resources.GetObject("editContextItem.Enabled")));
			this.editContextItem.Index = 3;
			this.editContextItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("editContextItem.Shortcut")));
			this.editContextItem.ShowShortcut = ((bool)(resources.GetObject("editContextItem.ShowShortcut")));
			this.editContextItem.Text = resources.GetString("editContextItem.Text");
			this.editContextItem.Visible = ((bool)(resources.GetObject("editContextItem.Visible")));
			this.editContextItem.Click += new System.EventHandler(this.OnEdit);
			// 
			// removeContextItem
			// 
			this.removeContextItem.Enabled = ((bool)(resources.GetObject("removeContextItem.Enabled")));
			this.removeContextItem.Index = 4;
			this.removeContextItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("removeContextItem.Shortcut")));
			this.removeContextItem.ShowShortcut = ((bool)(resources.GetObject("removeContextItem.ShowShortcut")));
			this.removeContextItem.Text = resources.GetString("removeContextItem.Text");
			this.removeContextItem.Visible = ((bool)(resources.GetObject("removeContextItem.Visible")));
			this.removeContextItem.Click += new System.EventHandler(this.OnRemove);
			// 
			// newButton
			// 
			this.newButton.AccessibleDescription = resources.GetString("newButton.AccessibleDescription");
			this.newButton.AccessibleName = resources.GetString("newButton.AccessibleName");
			this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("newButton.Anchor")));
			this.newButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("newButton.BackgroundImage")));
			this.newButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("newButton.Dock")));
			this.newButton.Enabled = ((bool)(resources.GetObject("newButton.Enabled")));
			this.newButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("newButton.FlatStyle")));
			this.newButton.Font = ((System.Drawing.Font)(resources.GetObject("newButton.Font")));
			this.helpProvider.SetHelpKeyword(this.newButton, resources.GetString("newButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.newButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("newButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.newButton, resources.GetString("newButton.HelpString"));
			this.newButton.Image = ((System.Drawing.Image)(resources.GetObject("newButton.Image")));
			this.newButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("newButton.ImageAlign")));
			this.newButton.ImageIndex = ((int)(resources.GetObject("newButton.ImageIndex")));
			this.newButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("newButton.ImeMode")));
			this.newButton.Location = ((System.Drawing.Point)(resources.GetObject("newButton.Location")));
			this.newButton.Name = "newButton";
			this.newButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("newButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.newButton, ((bool)(resources.GetObject("newButton.ShowHelp"))));
			this.newButton.Size = ((System.Drawing.Size)(resources.GetObject("newButton.Size")));
			this.newButton.TabIndex = ((int)(resources.GetObject("newButton.TabIndex")));
			this.newButton.Text = resources.GetString("newButton.Text");
			this.newButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("newButton.TextAlign")));
			this.listTip.SetToolTip(this.newButton, resources.GetString("newButton.ToolTip"));
			this.newButton.Visible = ((bool)(resources.GetObject("newButton.Visible")));
			this.newButton.Click += new System.EventHandler(this.OnNew);
			// 
			// editButton
			// 
			this.editButton.AccessibleDescription = resources.GetString("editButton.AccessibleDescription");
			this.editButton.AccessibleName = resources.GetString("editButton.AccessibleName");
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editButton.Anchor")));
			this.editButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editButton.BackgroundImage")));
			this.editButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editButton.Dock")));
			this.editButton.Enabled = ((bool)(resources.GetObject("editButton.Enabled")));
			this.editButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("editButton.FlatStyle")));
			this.editButton.Font = ((System.Drawing.Font)(resources.GetObject("editButton.Font")));
			this.helpProvider.SetHelpKeyword(this.editButton, resources.GetString("editButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.editButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("editButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.editButton, resources.GetString("editButton.HelpString"));
			this.editButton.Image = ((System.Drawing.Image)(resources.GetObject("editButton.Image")));
			this.editButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editButton.ImageAlign")));
			this.editButton.ImageIndex = ((int)(resources.GetObject("editButton.ImageIndex")));
			this.editButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editButton.ImeMode")));
			this.editButton.Location = ((System.Drawing.Point)(resources.GetObject("editButton.Location")));
			this.editButton.Name = "editButton";
			this.editButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.editButton, ((bool)(resources.GetObject("editButton.ShowHelp"))));
			this.editButton.Size = ((System.Drawing.Size)(resources.GetObject("editButton.Size")));
			this.editButton.TabIndex = ((int)(resources.GetObject("editButton.TabIndex")));
			this.editButton.Text = resources.GetString("editButton.Text");
			this.editButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editButton.TextAlign")));
			this.listTip.SetToolTip(this.editButton, resources.GetString("editButton.ToolTip"));
			this.editButton.Visible = ((bool)(resources.GetObject("editButton.Visible")));
			this.editButton.Click += new System.EventHandler(this.OnEdit);
			// 
			// removeButton
			// 
			this.removeButton.AccessibleDescription = resources.GetString("removeButton.AccessibleDescription");
			this.removeButton.AccessibleName = resources.GetString("removeButton.AccessibleName");
			this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("removeButton.Anchor")));
			this.removeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("removeButton.BackgroundImage")));
			this.removeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("removeButton.Dock")));
			this.removeButton.Enabled = ((bool)(resources.GetObject("removeButton.Enabled")));
			this.removeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("removeButton.FlatStyle")));
			this.removeButton.Font = ((System.Drawing.Font)(resources.GetObject("removeButton.Font")));
			this.helpProvider.SetHelpKeyword(this.removeButton, resources.GetString("removeButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.removeButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("removeButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.removeButton, resources.GetString("removeButton.HelpString"));
			this.removeButton.Image = ((System.Drawing.Image)(resources.GetObject("removeButton.Image")));
			this.removeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("removeButton.ImageAlign")));
			this.removeButton.ImageIndex = ((int)(resources.GetObject("removeButton.ImageIndex")));
			this.removeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("removeButton.ImeMode")));
			this.removeButton.Location = ((System.Drawing.Point)(resources.GetObject("removeButton.Location")));
			this.removeButton.Name = "removeButton";
			this.removeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("removeButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.removeButton, ((bool)(resources.GetObject("removeButton.ShowHelp"))));
			this.removeButton.Size = ((System.Drawing.Size)(resources.GetObject("removeButton.Size")));
			this.removeButton.TabIndex = ((int)(resources.GetObject("removeButton.TabIndex")));
			this.removeButton.Text = resources.GetString("removeButton.Text");
			this.removeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("removeButton.TextAlign")));
			this.listTip.SetToolTip(this.removeButton, resources.GetString("removeButton.ToolTip"));
			this.removeButton.Visible = ((bool)(resources.GetObject("removeButton.Visible")));
			this.removeButton.Click += new System.EventHandler(this.OnRemove);
			// 
			// configGroup
			// 
			this.configGroup.AccessibleDescription = resources.GetString("configGroup.AccessibleDescription");
			this.configGroup.AccessibleName = resources.GetString("configGroup.AccessibleName");
			this.configGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("configGroup.Anchor")));
			this.configGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("configGroup.BackgroundImage")));
			this.configGroup.Controls.Add(this.dupButton);
			this.configGroup.Controls.Add(this.launchButton);
			this.configGroup.Controls.Add(this.configList);
			this.configGroup.Controls.Add(this.removeButton);
			this.configGroup.Controls.Add(this.editButton);
			this.configGroup.Controls.Add(this.newButton);
			this.configGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("configGroup.Dock")));
			this.configGroup.Enabled = ((bool)(resources.GetObject("configGroup.Enabled")));
			this.configGroup.Font = ((System.Drawing.Font)(resources.GetObject("configGroup.Font")));
			this.helpProvider.SetHelpKeyword(this.configGroup, resources.GetString("configGroup.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.configGroup, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("configGroup.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.configGroup, resources.GetString("configGroup.HelpString"));
			this.configGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("configGroup.ImeMode")));
			this.configGroup.Location = ((System.Drawing.Point)(resources.GetObject("configGroup.Location")));
			this.configGroup.Name = "configGroup";
			this.configGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("configGroup.RightToLeft")));
			this.helpProvider.SetShowHelp(this.configGroup, ((bool)(resources.GetObject("configGroup.ShowHelp"))));
			this.configGroup.Size = ((System.Drawing.Size)(resources.GetObject("configGroup.Size")));
			this.configGroup.TabIndex = ((int)(resources.GetObject("configGroup.TabIndex")));
			this.configGroup.TabStop = false;
			this.configGroup.Text = resources.GetString("configGroup.Text");
			this.listTip.SetToolTip(this.configGroup, resources.GetString("configGroup.ToolTip"));
			this.configGroup.Visible = ((bool)(resources.GetObject("configGroup.Visible")));
			// 
			// dupButton
			// 
			this.dupButton.AccessibleDescription = resources.GetString("dupButton.AccessibleDescription");
			this.dupButton.AccessibleName = resources.GetString("dupButton.AccessibleName");
			this.dupButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dupButton.Anchor")));
			this.dupButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dupButton.BackgroundImage")));
			this.dupButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dupButton.Dock")));
			this.dupButton.Enabled = ((bool)(resources.GetObject("dupButton.Enabled")));
			this.dupButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("dupButton.FlatStyle")));
			this.dupButton.Font = ((System.Drawing.Font)(resources.GetObject("dupButton.Font")));
			this.helpProvider.SetHelpKeyword(this.dupButton, resources.GetString("dupButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.dupButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("dupButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.dupButton, resources.GetString("dupButton.HelpString"));
			this.dupButton.Image = ((System.Drawing.Image)(resources.GetObject("dupButton.Image")));
			this.dupButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("dupButton.ImageAlign")));
			this.dupButton.ImageIndex = ((int)(resources.GetObject("dupButton.ImageIndex")));
			this.dupButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dupButton.ImeMode")));
			this.dupButton.Location = ((System.Drawing.Point)(resources.GetObject("dupButton.Location")));
			this.dupButton.Name = "dupButton";
			this.dupButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dupButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.dupButton, ((bool)(resources.GetObject("dupButton.ShowHelp"))));
			this.dupButton.Size = ((System.Drawing.Size)(resources.GetObject("dupButton.Size")));
			this.dupButton.TabIndex = ((int)(resources.GetObject("dupButton.TabIndex")));
			this.dupButton.Text = resources.GetString("dupButton.Text");
			this.dupButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("dupButton.TextAlign")));
			this.listTip.SetToolTip(this.dupButton, resources.GetString("dupButton.ToolTip"));
			this.dupButton.Visible = ((bool)(resources.GetObject("dupButton.Visible")));
			this.dupButton.Click += new System.EventHandler(this.OnDup);
			// 
			// launchButton
			// 
			this.launchButton.AccessibleDescription = resources.GetString("launchButton.AccessibleDescription");
			this.launchButton.AccessibleName = resources.GetString("launchButton.AccessibleName");
			this.launchButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("launchButton.Anchor")));
			this.launchButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("launchButton.BackgroundImage")));
			this.launchButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("launchButton.Dock")));
			this.launchButton.Enabled = ((bool)(resources.GetObject("launchButton.Enabled")));
			this.launchButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("launchButton.FlatStyle")));
			this.launchButton.Font = ((System.Drawing.Font)(resources.GetObject("launchButton.Font")));
			this.helpProvider.SetHelpKeyword(this.launchButton, resources.GetString("launchButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.launchButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("launchButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.launchButton, resources.GetString("launchButton.HelpString"));
			this.launchButton.Image = ((System.Drawing.Image)(resources.GetObject("launchButton.Image")));
			this.launchButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("launchButton.ImageAlign")));
			this.launchButton.ImageIndex = ((int)(resources.GetObject("launchButton.ImageIndex")));
			this.launchButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("launchButton.ImeMode")));
			this.launchButton.Location = ((System.Drawing.Point)(resources.GetObject("launchButton.Location")));
			this.launchButton.Name = "launchButton";
			this.launchButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("launchButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.launchButton, ((bool)(resources.GetObject("launchButton.ShowHelp"))));
			this.launchButton.Size = ((System.Drawing.Size)(resources.GetObject("launchButton.Size")));
			this.launchButton.TabIndex = ((int)(resources.GetObject("launchButton.TabIndex")));
			this.launchButton.Text = resources.GetString("launchButton.Text");
			this.launchButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("launchButton.TextAlign")));
			this.listTip.SetToolTip(this.launchButton, resources.GetString("launchButton.ToolTip"));
			this.launchButton.Visible = ((bool)(resources.GetObject("launchButton.Visible")));
			this.launchButton.Click += new System.EventHandler(this.OnLaunch);
			// 
			// exportShortcutDialog
			// 
			this.exportShortcutDialog.DefaultExt = "lnk";
			this.exportShortcutDialog.DereferenceLinks = false;
			this.exportShortcutDialog.Filter = resources.GetString("exportShortcutDialog.Filter");
			this.exportShortcutDialog.Title = resources.GetString("exportShortcutDialog.Title");
			// 
			// importShortcutDialog
			// 
			this.importShortcutDialog.DefaultExt = "lnk";
			this.importShortcutDialog.DereferenceLinks = false;
			this.importShortcutDialog.Filter = resources.GetString("importShortcutDialog.Filter");
			this.importShortcutDialog.Title = resources.GetString("importShortcutDialog.Title");
			// 
			// listTip
			// 
			this.listTip.ShowAlways = true;
			// 
			// configImportDialog
			// 
			this.configImportDialog.Filter = resources.GetString("configImportDialog.Filter");
			this.configImportDialog.Title = resources.GetString("configImportDialog.Title");
			// 
			// MainForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.configGroup);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.Menu = this.mainMenu;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "MainForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.listTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.configGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// STAThread is required for the clipboard, drag-and-drop and common dialogs.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Validation failures in Launch also route here, so this is the one place where an
		/// existing configuration is edited.
		/// </summary>
		private void Edit()
		{
			LaunchConfig config = SelectedConfig;
			// The name is taken before the dialog, so Replace finds the entry under its old name
			// even if the dialog renames the configuration.
			string configName = SelectedConfigName;

			if (config != null)
			{
				ConfigDialog editDlg = new ConfigDialog(config);
				if (editDlg.ShowDialog() == DialogResult.OK)
				{
					// Replace is called only when the dialog returns OK. It receives the same
					// config object that was handed to the dialog.
					LaunchConfigMgr.Instance.Replace(configName, config);
				}
			}
		}

		/// <summary>
		/// Reached from the constructor's switch paths, from the Exit menu item, and from Launch
		/// when CloseOnLaunch is set.
		/// </summary>
		private void Exit()
		{
			// Before Application.Run, as in the constructor, there is no message loop and Close
			// would not end the process, so it is ended directly.
			if (Application.MessageLoop)
			{
				Close();
			}
			else
			{
				Environment.Exit(0);
			}
		}

		private void Launch()
		{
			// SelectedConfig is null when nothing is selected, and the method then does nothing.
			LaunchConfig config = SelectedConfig;

			if (config != null)
			{
				// An invalid configuration opens the editor instead of launching.
				if (config.Validate())
				{
					LaunchConfigMgr.Launch(config);
					// The launcher closes only after LaunchConfigMgr.Launch has returned.
					if (Preferences.Instance.CloseOnLaunch)
					{
						Exit();
					}
				}
				else
				{
					// After editing, nothing is launched. The user has to launch again.
					Edit();
				}
			}
		}

		/// <summary>
		/// Command-line path: no validation and no dialog. An unknown name does nothing.
		/// </summary>
		private static void Launch(string configName)
		{
			// The manager's indexer looks the configuration up by name.
			LaunchConfig config = LaunchConfigMgr.Instance[configName];
			if (config != null)
			{
				LaunchConfigMgr.Launch(config);
			}
		}

		/// <summary>
		/// Shows the dialog until the user cancels, adds a new name, or agrees to overwrite an
		/// existing one. Declining the overwrite reopens the dialog. Returns true only if the
		/// configuration was stored.
		/// </summary>
		private static bool AddConfig(LaunchConfig config)
		{
			// updated is the return value and is set only where configMgr.Add is called. done ends
			// the loop.
			bool updated = false;
			bool done = false;
			if (config != null)
			{
				while (!done)
				{
					// A new dialog is made on each pass over the same config object, and
					// config.Name is read after OK. A declined overwrite therefore shows the
					// entered values again.
					ConfigDialog dlg = new ConfigDialog(config);
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						LaunchConfigMgr configMgr = LaunchConfigMgr.Instance;
						if (configMgr.Contains(config.Name))
						{
							ResourceManager rm = new ResourceManager("dalvitia.elaunch.Messages",
																	 Assembly.GetExecutingAssembly());

							// The default button is No (Button2), so pressing Enter declines the
							// overwrite. For example, entering an existing name and answering No
							// goes round the loop again, while Yes stores the configuration and
							// ends the loop.
							if (MessageBox.Show(rm.GetString("existingConfig"),
												rm.GetString("existingTitle"), MessageBoxButtons.YesNo,
												MessageBoxIcon.Question, MessageBoxDefaultButton.Button2,
												GetMessageBoxOptions(dlg)) == DialogResult.Yes)
							{
								// Update existing configuration
								configMgr.Add(config);
								updated = true;
								done = true;
							}
						}
						else
						{
							// Add new configuration
							configMgr.Add(config);
							updated = true;
							done = true;
						}
					}
					else
					{
						// Cancel ends the loop at once, and updated stays false.
						done = true;
					}
				}
			}

			return updated;
		}

		private void ImportShortcut(string lnkName)
		{
			// The match is case-sensitive, so only names ending in exactly ".lnk" are imported.
			// Others are ignored silently.
			if (lnkName.EndsWith(LNK_EXT))
			{
				// Reads the target path and arguments of the .lnk file.
				MSjogren.Samples.ShellLink.ShellShortcut shortcut = new MSjogren.Samples.ShellLink.ShellShortcut(lnkName);

				// The new configuration is only passed on to AddConfig, which decides whether it
				// is stored. Its return value is ignored here.
				LaunchConfig newConfig = LaunchConfigMgr.Instance.New();
				// For example, "C:\Users\me\Desktop\Work.lnk" becomes the name "Work". The
				// shortcut's target becomes EclipseLoc and its arguments are parsed into the
				// configuration.
				newConfig.Name = Path.GetFileNameWithoutExtension(lnkName);
				newConfig.EclipseLoc = shortcut.Path;
				newConfig.Parse(shortcut.Arguments);
				AddConfig(newConfig);
			}
		}

		private void OnSelectionChange(object sender, EventArgs e)
		{
			UpdateEnabledState();
		}

		/// <summary>
		/// The New commands are not listed here because they never depend on a selection.
		/// </summary>
		private void UpdateEnabledState()
		{
			// SelectedIndex is -1 both when the list is empty and when no item is selected.
			bool isSelected = configList.SelectedIndex != -1;

			// The same flag drives the buttons, the main menu items and the context menu items, so
			// the three ways to reach a command stay in step.
			launchButton.Enabled = isSelected;
			editButton.Enabled = isSelected;
			removeButton.Enabled = isSelected;
			dupButton.Enabled = isSelected;
			launchItem.Enabled = isSelected;
			editConfigItem.Enabled = isSelected;
			removeItem.Enabled = isSelected;
			dupItem.Enabled = isSelected;
			exportShortcutItem.Enabled = isSelected;
			launchContextItem.Enabled = isSelected;
			editContextItem.Enabled = isSelected;
			removeContextItem.Enabled = isSelected;
			dupContextItem.Enabled = isSelected;
			copyItem.Enabled = isSelected;
		}

		private void OnExit(object sender, EventArgs e)
		{
			Exit();
		}

		private void OnLaunch(object sender, EventArgs e)
		{
			Launch();
		}

		private void OnNew(object sender, EventArgs e)
		{
			// The selection is set only when AddConfig reports the configuration as stored.
			LaunchConfig newConfig = LaunchConfigMgr.Instance.New();
			if (AddConfig(newConfig))
			{
				configList.SelectedValue = newConfig.Name;
			}
		}

		private void OnDup(object sender, EventArgs e)
		{
			string configName = SelectedConfigName;
			if (configName != null)
			{
				// If the user keeps the copy's name and that name already exists, AddConfig asks
				// before overwriting.
				LaunchConfig dupConfig = LaunchConfigMgr.Instance.Dup(configName);
				if (AddConfig(dupConfig))
				{
					configList.SelectedValue = dupConfig.Name;
				}
			}
		}

		private void OnRemove(object sender, EventArgs e)
		{
			string configName = SelectedConfigName;
			if (configName != null)
			{
				// The configuration is removed without asking for confirmation.
				LaunchConfigMgr.Instance.Remove(configName);
			}
		}

		private void OnEdit(object sender, EventArgs e)
		{
			Edit();
		}

		private void OnPreferences(object sender, EventArgs e)
		{
			PrefsDialog prefsDlg = new PrefsDialog();
			// Registration is changed only when the dialog returns OK.
			if (prefsDlg.ShowDialog() == DialogResult.OK)
			{
				// The preferences dialog sets AddShellMenu, and the registration is brought in
				// line with it.
				if (Preferences.Instance.AddShellMenu)
				{
					RegisterApp();
				}
				else
				{
					UnregisterApp();
				}
			}
		}

		private static void RegisterApp()
		{
			Assembly assem = Assembly.GetExecutingAssembly();
			// Registers the executing assembly's types with COM.
			RegistrationServices regServ = new RegistrationServices();
			// SetCodeBase records the assembly's location with the COM registration.
			regServ.RegisterAssembly(assem, AssemblyRegistrationFlags.SetCodeBase);
		}

		private static void UnregisterApp()
		{
			Assembly assem = Assembly.GetExecutingAssembly();
			RegistrationServices regServ = new RegistrationServices();
			// Removes the COM registration made by RegisterApp.
			regServ.UnregisterAssembly(assem);
		}

		private void OnListDblClick(object sender, EventArgs e)
		{
			// The user's preference decides whether a double click launches or edits.
			Behavior action = Preferences.Instance.DblClickBehavior;
			switch (action)
			{
				case Behavior.Run:
					Launch();
					break;

				case Behavior.Edit:
					Edit();
					break;

				default:
					// Any Behavior value other than Run or Edit throws.
					throw new InvalidOperationException(action.ToString());
			}
		}

		private void OnExportConfigs(object sender, EventArgs e)
		{
			if (configExportDialog.ShowDialog() == DialogResult.OK)
			{
				// The wait cursor stays on while the file is written.
				Cursor = Cursors.WaitCursor;

				string pathname = configExportDialog.FileName;
				// The set of configurations chosen in the export dialog, which is saved instead of
				// the whole list.
				ICollection configs = configExportDialog.Configs;
				FileStream outFile = null;

				try
				{
					// FileMode.Create overwrites an existing file. The stream is closed and the
					// cursor restored in finally, even when Save throws.
					outFile = new FileStream(pathname, FileMode.Create);
					LaunchConfigMgr.Save(outFile, configs);
				}
				catch (Exception ex)
				{
					// The sender here is a MenuItem, not a Control, so GetMessageBoxOptions
					// returns no options.
					ErrorMessage(sender, "exportConfigsError", "exportConfigsErrorTitle", ex);
				}
				finally
				{
					if (outFile != null)
					{
						outFile.Close();
					}
					Cursor = Cursors.Default;
				}
			}
		}

		private void OnImportConfigs(object sender, EventArgs e)
		{
			if (configImportDialog.ShowDialog() == DialogResult.OK)
			{
				Cursor = Cursors.WaitCursor;

				FileStream inFile = null;
				string pathname = configImportDialog.FileName;

				if (File.Exists(pathname))
				{
					try
					{
						inFile = new FileStream(pathname, FileMode.Open, FileAccess.Read);
						// Reads configurations from the stream into the shared manager. A failure
						// is shown with the "importConfigsError" resource texts.
						LaunchConfigMgr.Instance.Import(inFile);
					}
					catch (Exception ex)
					{
						ErrorMessage(sender, "importConfigsError", "importConfigsErrorTitle", ex);
					}
					finally
					{
						if (inFile != null)
						{
							inFile.Close();
						}
						Cursor = Cursors.Default;
					}
				}
			}
		}

		private void OnExportShortcut(object sender, EventArgs e)
		{
			LaunchConfig config = SelectedConfig;
			if (config != null)
			{
				// The name used for the shortcut file is chosen from the configuration's
				// TaskbarName.
				string taskbarName = config.TaskbarName;
				// The default shortcut file name is the taskbar name, or the configuration name
				// when the taskbar name is empty.
				exportShortcutDialog.FileName = taskbarName.Length == 0 ? SelectedConfigName : taskbarName;
				if (exportShortcutDialog.ShowDialog() == DialogResult.OK)
				{
					// The dialog's DefaultExt of "lnk" appends the extension when the user types a
					// name without one.
					config.ExportShortcut(exportShortcutDialog.FileName);
				}
			}
		}

		private void OnImportShortcut(object sender, EventArgs e)
		{
			if (importShortcutDialog.ShowDialog() == DialogResult.OK)
			{
				// ImportShortcut ignores the chosen file unless its name ends in ".lnk".
				ImportShortcut(importShortcutDialog.FileName);
			}
		}

		private void OnListDragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// FileDrop data is an array of full paths to the dropped files.
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Only the first dropped file decides the effect. Any further files are ignored.
				e.Effect = files[0].EndsWith(LNK_EXT) ? DragDropEffects.All : DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Matches ImportShortcut's signature so that BeginInvoke can call it later.
		/// </summary>
		private delegate void DragDropDelegate(string filename);

		private void OnListDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				string file = files[0];
				// This check repeats the one in OnListDragEnter, so the drop handler alone also
				// refuses files that are not shortcuts.
				if (file.EndsWith(LNK_EXT))
				{
					// Deferred with BeginInvoke so the drop completes and the drag source is
					// released before the modal ConfigDialog opens.
					BeginInvoke(new DragDropDelegate(ImportShortcut), new object[] { file });
				}
			}
		}

		private void OnCopy(object sender, EventArgs e)
		{
			LaunchConfig config = SelectedConfig;
			if (config != null)
			{
				// true keeps the command line on the clipboard after this program exits.
				Clipboard.SetDataObject(config.CmdLine, true);
			}
		}

		private void OnListMouseMove(object sender, MouseEventArgs e)
		{
			// IndexFromPoint returns -1 below the last item or over an empty list, and the tip is
			// then left as it is.
			int index = configList.IndexFromPoint(e.X, e.Y);
			if (index != -1)
			{
				// The tip is updated only when the pointer moves onto a different item. Toggling
				// Active forces the new text to show.
				if ((listTip != null) && (lastTipIndex != index))
				{
					lastTipIndex = index;
					listTip.Active = false;
					// Items holds LaunchConfig objects because DataSource is the manager's Configs
					// collection.
					LaunchConfig config = (LaunchConfig)configList.Items[index];
					listTip.SetToolTip(configList, config.Info);
					listTip.Active = true;
				}
			}
		}

		private string SelectedConfigName
		{
			get
			{
				// Null when nothing is selected. SelectedConfig then passes null to the indexer.
				return configList.SelectedIndex == -1 ? null : configList.SelectedItem.ToString();
			}
		}

		private LaunchConfig SelectedConfig
		{
			// The manager's indexer is called with the selected item's text as the name.
			get { return LaunchConfigMgr.Instance[SelectedConfigName]; }
		}

		private static void ErrorMessage(object sender, string bodyId, string captionId, Exception ex)
		{
			ResourceManager rm = new ResourceManager("dalvitia.elaunch.Messages", Assembly.GetExecutingAssembly());

			// The message is the localized body, then a newline, then the exception text:
			// "<body>\n<ex.Message>".
			StringBuilder message = new StringBuilder(rm.GetString(bodyId));
			message.Append("\n");
			message.Append(ex.Message);

			MessageBox.Show(message.ToString(), rm.GetString(captionId), MessageBoxButtons.OK, MessageBoxIcon.Error,
							MessageBoxDefaultButton.Button1, GetMessageBoxOptions(sender));
		}

		/// <summary>
		/// A sender that is not a Control, such as a MenuItem, gets no options and shows
		/// left-to-right. Otherwise the parent chain is walked until a RightToLeft value other than
		/// Inherit is found.
		/// </summary>
		private static MessageBoxOptions GetMessageBoxOptions(object sender)
		{
			// 0 means no MessageBoxOptions flags, which gives default left-to-right text.
			MessageBoxOptions options = 0;
			Control control = sender as Control;
			if (control != null)
			{
				RightToLeft layout = control.RightToLeft;
				Control c;
				// The walk starts at the control itself. For example, a button set to Inherit
				// inside a group set to Inherit inside a form set to Yes resolves to Yes. If every
				// level is Inherit up to a null Parent, layout stays Inherit and no options are
				// set.
				for (c = control; (layout == RightToLeft.Inherit) && (c != null); c = c.Parent)
				{
					layout = c.RightToLeft;
				}
				if (layout == RightToLeft.Yes)
				{
					// RightAlign and RtlReading together lay the message box out right to left.
					options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
				}
			}
			return options;
		}

		private void OnAbout(object sender, EventArgs e)
		{
			AboutBox about = new AboutBox();
			about.ShowDialog();
		}

		private void OnHelpContents(object sender, EventArgs e)
		{
			// All three help handlers use the path set in the constructor from
			// ProgramInfo.HelpPathname.
			Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TableOfContents);
		}

		private void OnHelpSearch(object sender, EventArgs e)
		{
			// The empty search keyword opens the search page with no term filled in.
			Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.Find, "");
		}

		private void OnHelpIndex(object sender, EventArgs e)
		{
			Help.ShowHelpIndex(this, helpProvider.HelpNamespace);
		}

		private void OnWhatsThis(object sender, EventArgs e)
		{
			// Posting SC.CONTEXTHELP enters the same help mode as the caption's help button, where
			// the next click shows that control's help string.
			Message msg = Message.Create(Handle, (int)WM.SYSCOMMAND, new IntPtr((int)SC.CONTEXTHELP), IntPtr.Zero);
			// The message is posted rather than sent, so it is handled after the menu click has
			// returned.
			NativeMethods.PostMessage(msg);
		}

		private void OnElaunchSite(object sender, EventArgs e)
		{
			// Each site handler passes a fixed URL to ShowSite.
			ShowSite("http://www.dalvitia.example/");
		}

		private void OnEclipseSite(object sender, EventArgs e)
		{
			ShowSite("http://www.eclipse.org/");
		}

		private void OnSunSite(object sender, EventArgs e)
		{
			ShowSite("http://java.sun.com/");
		}

		private void ShowSite(string url)
		{
			// Process.Start with a URL opens it through the shell in the default browser.
			Process.Start(url);
		}
	}
}
