using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

using MSjogren.Samples.ShellLink;

namespace dalvitia.ncommons.ui {
    /// <summary>
    /// Base class for text boxes with a browse button. The browse button is used to invoke a file or folder search dialog.
    /// </summary>
    [ ComVisible( false ) ]
    public class BrowseBase : UserControl {
        /// <summary>Specifies what type of search to perform.</summary>
        public enum BrowseFor {
            File,                   // Browse for a file
            Folder                  // Browse for a folder
        }

        // Controls
        /// <summary>Base control.</summary>
        protected Control             baseControl           = null;

        /// <summary>Browse button.</summary>
        protected Button              browseButton          = null;

        /// <summary>File dialog to use when performing file searches.</summary>
        protected OpenFileDialog      openFileDialog        = null;

        /// <summary>Folder dialog to use when performing folder searches.</summary>
        protected FolderBrowserDialog folderBrowserDialog   = null;

        /// <summary>Searching type to perform.</summary>
        protected BrowseFor           type;

        /// <summary>Container for all the component controls.</summary>
        private   System.ComponentModel.Container components = null;



        //=============================
        // Constructors
        //=============================

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseBase"/> class.
        /// </summary>
        /// <param name="control">Control for on content.</param>
        protected BrowseBase( Control control ) {
            // Must not be null, because every Field property and Text dereference it. This class
            // never adds it to Controls, so the derived class places it.
            baseControl = control;
            // Matches the DefaultValue attribute on BrowseType, so the designer does not serialize
            // the default.
            type        = BrowseFor.File;

            InitializeComponent();
        }



        /// <summary>
        /// Releases the control and all its resources.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null )
                components.Dispose();
            
            // The base dispose releases child controls in Controls, including the browse button.
            base.Dispose(disposing);
        }



        /// <summary>
        /// Resolves the specified shortcut pathname into a file or folder pathname.
        /// </summary>
        /// <param name="pathname">Shortcut pathname to resolve.</param>
        /// <returns>Resolved pathname.</returns>
        protected string ResolveLnk(string pathname) {
            // Shortcut resolution follows the file dialog's DereferenceLinks setting even when
            // browsing for folders. The suffix match is case-sensitive, so a name ending in ".LNK"
            // is returned unchanged. A null pathname is returned as null.
            if (openFileDialog.DereferenceLinks && pathname != null && pathname.EndsWith(".lnk")) {
                ShellShortcut shortcut = new ShellShortcut(pathname);
                // Path is read before Dispose, because the shortcut object is released right
                // after.
                string result = shortcut.Path;
                shortcut.Dispose();

                return result;
            }

            return pathname;
        }



        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.browseButton        = new System.Windows.Forms.Button();
            this.openFileDialog      = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // browseButton
            // 
            this.browseButton.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.browseButton.Location = new System.Drawing.Point(250, 1);
            this.browseButton.Name = "button";
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new System.EventHandler(this.OnBrowse);

            // 
            // UserControl1
            // 
            this.Controls.Add(this.browseButton);
            this.ResumeLayout(false);
        }
        #endregion



        /// <summary>Searching type performed by the browse button.</summary>
        [ Category   ( "Behavior"  )]
        [ Description( "Specifies the type of search, file or folder." )]
        [ DefaultValue( BrowseFor.File )]
        public BrowseFor BrowseType {
            // A change takes effect on the next click of the browse button.
            get { return type; }
            set { type = value; }
        }
        


        #region Open File Dialog Properties
        /// <summary>Indicates whether a shortcut's target is displayed instead of the shortcut pathname.</summary>
        [Category("Behavior"), DefaultValue(true), Description("Indicates whether a shortcut's target is displayed instead of the shortcut pathname.")]
        public bool DereferenceLinks {
            // This also decides whether dropped shortcuts are resolved in ResolveLnk, in both file
            // and folder mode.
            get { return openFileDialog.DereferenceLinks; }
            set { openFileDialog.DereferenceLinks = value; }
        }
        #endregion



        #region Base Control Properties - Same as TextBox Properties 
        /// <summary>Background color for the field.</summary>
        [Category("Appearance"), Description("Background color for the field.")]
        public Color FieldBackColor {
            get { return baseControl.BackColor; }
            set { baseControl.BackColor = value; }
        }


        /// <summary>Menu to display on right-click over the control.</summary>
        [Category("Behavior"), Description("Menu to display on right-click over the control.")]
        public override ContextMenu ContextMenu {
            // Routed to the field only, so right-clicking the browse button shows no menu.
            get { return baseControl.ContextMenu; }
            set { baseControl.ContextMenu = value; }
        }


        /// <summary>Data bindings for the control</summary>
        [Category("Behavior"), Description("Data bindings for the control")]
        public ControlBindingsCollection FieldDataBindings {
            // Bindings attach to the field, not to this UserControl, so a bound "Text" tracks the
            // field contents.
            get { return baseControl.DataBindings; }
        }


        /// <summary>Determines if the control has the focus.</summary>
        [Browsable(false), Category("Focus"), DefaultValue(false), Description("Determines if the control has the focus.")]
        public override bool Focused {
            // Reports the field only. While the browse button has focus this returns false.
            get { return baseControl.Focused; }
        }


        /// <summary>Font for the field</summary>
        [Category("Appearance"), Description("Font for the field")]
        public Font FieldFont {
            get { return baseControl.Font; }
            set { baseControl.Font = value; }
        }


        /// <summary>Foreground color for the field.</summary>
        [ Category( "Appearance" ), Description( "Foreground color for the field." )]
        public Color FieldForeColor {
            get { return baseControl.ForeColor; }
            set { baseControl.ForeColor = value; }
        }


        /// <summary>Contents of the control's text field.</summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Contents of the control's text field.")]
        public override string Text {
            // The control's own Text is bypassed, so designer values and bindings on Text reach
            // the field.
            get { return baseControl.Text; }
            set { baseControl.Text = value; }
        }
        #endregion
        


        #region File Dialog Properties - Same as .NET Properties
        /// <summary>Sets the initial directory for the file or folder browser dialog.</summary>
        [Category("Behavior"), Description("Sets the initial directory for the file or folder browser dialog."), DefaultValue("")]
        public string InitialDirectory {
            // Only the file dialog's value is returned. The folder dialog's SelectedPath can
            // differ after a folder browse or an OnBrowse update.
            get { return openFileDialog.InitialDirectory; }
            set {
                // Both dialogs are set so that either search type starts from the same place.
                openFileDialog.InitialDirectory   = value;
                folderBrowserDialog.SelectedPath  = value;
            }
        }
        #endregion



        #region Folder Browser Dialog Properties - Same as .NET properties
        /// <summary>Description displayed above the tree in the folder dialog.</summary>
        [Category("Appearance"), Description("Description displayed above the tree in the folder dialog."), DefaultValue("")]
        public string FolderDialogDescription {
            get { return folderBrowserDialog.Description; }
            set { folderBrowserDialog.Description = value; }
        }


        /// <summary>Sets the folder where browsing begins.</summary>
        [Category("Behavior"), Description("Sets the folder where browsing begins.")]
        public Environment.SpecialFolder FolderDialogRootFolder {
            get { return folderBrowserDialog.RootFolder; }
            set { folderBrowserDialog.RootFolder = value; }
        }
        #endregion



        #region File Dialog Properties that no text box provides
        /// <summary>Indicates whether the dialog box automatically adds an extension to a file name if the user omits the extension.</summary>
        [Category("Behavior"), Description("Indicates whether the dialog box automatically adds an extension to a file name if the user omits the extension."), DefaultValue(true)]
        public bool FileDialogAddExtension {
            get { return openFileDialog.AddExtension; }
            set { openFileDialog.AddExtension = value; }
        }


        /// <summary>Indicates whether the dialog box displays a warning if the user specifies a file name that does not exist.</summary>
        [Category("Behavior"), Description("Indicates whether the dialog box displays a warning if the user specifies a file name that does not exist."), DefaultValue(true)]
        public bool FileDialogCheckFileExists {
            get { return openFileDialog.CheckFileExists; }
            set { openFileDialog.CheckFileExists = value; }
        }


        /// <summary>Indicates whether the dialog box displays a warning if the user specifies a path that does not exist.</summary>
        [Category("Behavior"), Description("Indicates whether the dialog box displays a warning if the user specifies a path that does not exist."), DefaultValue(true)]
        public bool FileDialogCheckPathExists {
            get { return openFileDialog.CheckPathExists; }
            set { openFileDialog.CheckPathExists = value; }
        }


        /// <summary>Specifies the default file name extension.</summary>
        [Category("Behavior"), Description("Specifies the default file name extension."), DefaultValue("")]
        public string FileDialogDefaultExt {
            get { return openFileDialog.DefaultExt; }
            set { openFileDialog.DefaultExt = value; }
        }


        /// <summary>Specifies the current file name filter string, which determines the choices that appear in the 'Save as file type' or 'Files of type' box in the dialog.</summary>
        [Category("Behavior"), Description("Specifies the current file name filter string, which determines the choices that appear in the 'Save as file type' or 'Files of type' box in the dialog."), DefaultValue("")]
        public string FileDialogFilter {
            // Uses the OpenFileDialog format of pairs separated by '|', such as "Text
            // files|*.txt|All files|*.*". A malformed string makes the dialog throw
            // ArgumentException.
            get { return openFileDialog.Filter; }
            set { openFileDialog.Filter = value; }
        }


        /// <summary>Specifies the index of the filter currently selected in the file dialog box.</summary>
        [Category("Behavior"), Description("Specifies the index of the filter currently selected in the file dialog box."), DefaultValue(1)]
        public int FileDialogFilterIndex {
            // One-based. 1 selects the first pair in FileDialogFilter.
            get { return openFileDialog.FilterIndex; }
            set { openFileDialog.FilterIndex = value; }
        }


        /// <summary>Specifies the file dialog title.</summary>
        [Category("Appearance"), Description("Specifies the file dialog title."), DefaultValue("")]
        public string FileDialogTitle {
            get { return openFileDialog.Title; }
            set { openFileDialog.Title = value; }
        }
        #endregion



        


        #region Managed Event Handlers 
        

        /// <summary>See base class for inherited documentation.</summary> 
        public override String ToString() {
            // Delegated so the field's description is shown instead of the UserControl's.
            return baseControl.ToString();
        }

 

        #region Field Event Handlers to Control UserControl Methods and Draw Events 
        /// <summary>
        /// Perform a drag/drop check on the base control. Only file drops are accepted.
        /// </summary>
        protected void OnFieldDragEnter(object sender, DragEventArgs e) {
            if (e == null)
                throw new ArgumentNullException("e");

            // Any drag carrying the FileDrop format is accepted, whatever the files are. Only
            // OnBrowse is attached in InitializeComponent, so a derived class must hook this
            // handler and the other field handlers to baseControl.
            e.Effect = (e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.All : DragDropEffects.None);
        }

        
        
        /// <summary>
        /// Perform a drag/drop on the control. The dropped pathname,
        /// with shortcuts resolved, is placed in the field.
        /// </summary>
        protected void OnFieldDragDrop(object sender, DragEventArgs e) {
            if( e == null )
                throw new ArgumentNullException("e");

            if( e.Data.GetDataPresent( DataFormats.FileDrop )) {
                string[] pathnames = (string[]) e.Data.GetData( DataFormats.FileDrop );
                // Each dropped path overwrites the field, so only the last one stays. For example,
                // dropping a.txt and b.txt leaves b.txt. An empty drop list leaves the text
                // unchanged.
                foreach( string path in pathnames )
                    baseControl.Text = ResolveLnk( path );                
            }
        }


        
        /// <summary>
        /// Invokes the file or folder search dialog to perform the search for the searching type given.
        /// </summary>
        protected void OnBrowse(object sender, EventArgs e) {
            if( type == BrowseFor.File ) {
                string pathname = baseControl.Text;
                // An empty field, or one holding characters that no path may hold, is skipped
                // because Path.GetDirectoryName rejects it.
                if( pathname.Length != 0 && pathname.IndexOfAny( Path.GetInvalidPathChars() ) == -1 ) {
                    // For example, "C:\data\a.txt" gives "C:\data". A root such as "C:\" gives
                    // null, and Directory.Exists then returns false, so the dialog keeps its
                    // configured start directory.
                    string dirname = Path.GetDirectoryName( pathname );
                    if( Directory.Exists( dirname ))
                        openFileDialog.InitialDirectory = dirname;
                }
                // The field changes only on OK. Cancel leaves the text as it was.
                if( openFileDialog.ShowDialog() == DialogResult.OK )
                    baseControl.Text = openFileDialog.FileName;
            } else {
                string pathname = baseControl.Text;
                // In folder mode the whole text is taken as the folder. If that folder does not
                // exist, the previous SelectedPath is kept.
                if( Directory.Exists( pathname ))
                    folderBrowserDialog.SelectedPath = pathname;
                if( folderBrowserDialog.ShowDialog() == DialogResult.OK )
                    baseControl.Text = folderBrowserDialog.SelectedPath;
            }
        }



        /// <summary>
        /// We need to reraise the OnTextChanged event because TextBox handles it internally 
        /// but does not reraise the event to the client.
        /// </summary>
        protected void OnFieldTextChanged(object sender, EventArgs e) {
            OnTextChanged(e);   // reraise event to client.
        }



        /// <summary>
        /// This needs to be reraised like the text change above.
        /// </summary>
        protected void OnFieldLostFocus(object sender, EventArgs e) {
            OnLostFocus(e);     // reraise event to client.
        }
        #endregion

        #endregion
    }
}
