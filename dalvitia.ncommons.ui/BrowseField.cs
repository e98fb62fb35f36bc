using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace dalvitia.ncommons.ui
{
	/// <summary>
	/// Control that provides a text field for the management of a single value
	/// along with a dialog that may be used to locate the value for the text field.
	/// </summary>
	[ComVisible(false)]
	public class BrowseField : BrowseBase
	{
		/// <summary>
		/// Required designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Underlying text field
		/// </summary>
		private RequiredTextBox field;



		#region Constructor

		/// <summary>
		/// Constructor for browse field
		/// </summary>
		public BrowseField() : base( new RequiredTextBox())
		{
			// The cast relies on baseControl holding the RequiredTextBox passed to the base
			// constructor.
			field = (RequiredTextBox) baseControl;
			// field must be assigned before this call, which configures it. The call also sets
			// Required to false, overriding the true default of RequiredTextBox, to match the
			// DefaultValue(false) declared on Required here.
			InitializeComponent();
		}
		#endregion



		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null in this class, so only the base disposal does any work.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion



		#region Public Member Variables and Properties

		/// <summary>
		/// Border style for the text field
		/// </summary>
		[Category ("Appearance"), DefaultValue ( BorderStyle.Fixed3D ),
		Description ("Border style for the text field")]
		public BorderStyle BorderStyle
		{
			get { return field.BorderStyle; }
			set { field.BorderStyle = value; }
		}

		/// <summary>
		/// Indicates if the text field can undo the previous action.
		/// </summary>
		[Category ("Behavior"), DefaultValue( true ), Browsable( false ),
		Description( "Indicates if the text field can undo the previous action." )]
		public bool CanUndo
		{ get { return field.CanUndo; } }

		/// <summary>
		/// Indicates if the text field will change the case of the text it contains
		/// </summary>
		[Category ("Behavior"), DefaultValue (CharacterCasing.Normal),
		Description ("Indicates if the text field will change the case of the text it contains")]
		public CharacterCasing CharacterCasing
		{
			get { return field.CharacterCasing; }
			set { field.CharacterCasing = value; }
		}

		/// <summary>
		/// Indicates that the selection should be hidden when the text field
		/// loses focus.
		/// </summary>
		[Category( "Behavior" ),
		Description( "Indicates that the selection should be hidden when the text field loses focus." )]
		public bool HideSelection
		{
			get { return field.HideSelection; }
			set { field.HideSelection = value; }
		}

		/// <summary>
		/// Specifies the maximum number of characters that can be entered
		/// into the text field
		/// </summary>
		[Category( "Behavior" ), DefaultValue( 32767 ),
		Description( "Specifies the maximum number of characters that can be entered into the text field" )]
		public int MaxLength
		{
			get { return field.MaxLength; }
			// The limit applies to typing and pasting. Text assigned in code is not cut to this
			// length.
			set { field.MaxLength = value; }
		}

		/// <summary>
		/// Indicates if the text field has been modified by the user.
		/// </summary>
		[Category ("Behavior"), DefaultValue( false ), Browsable( false ),
		Description( "Indicates if the text field has been modified by the user." )]
		public bool Modified
		{
			get { return field.Modified; }
			// Setting this in code raises the text box's ModifiedChanged when the value actually
			// changes, and OnFieldModifiedChanged then forwards it.
			set { field.Modified = value; }
		}

		/// <summary>
		/// Indicates if the field represents a required value.
		/// </summary>
		[Category ("Behavior"), DefaultValue( false ),
		Description( "Indicates if the field represents a required value." )]
		public bool Required
		{
			get { return field.Required; }
			// This starts as false because InitializeComponent turns it off.
			set { field.Required = value; }
		}

		/// <summary>
		/// Color to indicate that the field is required.
		/// </summary>
		[Category ("Appearance"), DefaultValue( typeof( Color ), "LightPink" ),
		Description( "Color to indicate that the field is required." )]
		public Color RequiredBackColor
		{
			get { return field.RequiredBackColor; }
			set { field.RequiredBackColor = value; }
		}

		/// <summary>
		/// Determines whether the text field contents can be changed by the user.
		/// </summary>
		[Category ("Behavior"),
		Description( "Determines whether the text field contents can be changed by the user." )]
		public bool ReadOnly
		{
			get { return field.ReadOnly; }
			set { field.ReadOnly = value; }
		}

		/// <summary>
		/// Currently selected text.
		/// </summary>
		[Category ("Appearance"), DefaultValue( "" ), Browsable( false ),
		Description( "Currently selected text." )]
		public string SelectedText
		{
			get { return field.SelectedText; }
			set { field.SelectedText = value; }
		}

		/// <summary>
		/// Length of the currently selected text.
		/// </summary>
		[Category ("Appearance"), Browsable( false ),
		Description( "Length of the currently selected text." )]
		public int SelectionLength
		{
			get { return field.SelectionLength; }
			set { field.SelectionLength = value; }
		}

		/// <summary>
		/// Start position of the currently selected text.
		/// </summary>
		[Category ("Appearance"), DefaultValue( 0 ), Browsable( false ),
		Description( "Start position of the currently selected text." )]
		public int SelectionStart
		{
			get { return field.SelectionStart; }
			set { field.SelectionStart = value; }
		}

		/// <summary>
		/// Specifies the alignment of the text field contents.
		/// </summary>
		[Category ("Appearance"), DefaultValue( HorizontalAlignment.Left ),
		Description( "Specifies the alignment of the text field contents." )]
		public HorizontalAlignment TextAlign
		{
			get { return field.TextAlign; }
			set { field.TextAlign = value; }
		}

		/// <summary>
		/// Number of characters in the text field.
		/// </summary>
		[Category ("Behavior"), DefaultValue( 0 ), Browsable( false ),
		Description( "Number of characters in the text field." )]
		public int TextLength
		{ get { return field.TextLength; } }
		#endregion



		#region Public Methods

		/// <summary>
		/// Appends text to the end of the text field
		/// </summary>
		/// <param name="text">Text to append</param>
		public void AppendText( string text )
		{ field.AppendText( text ); }

		/// <summary>
		/// Clears all text from the text field, including the undo buffer
		/// </summary>
		public void Clear()
		{ field.Clear(); }

		/// <summary>
		/// Clears information about the most recent operation from the undo buffer
		/// </summary>
		public void ClearUndo()
		{ field.ClearUndo(); }

		/// <summary>
		/// Copies the selected text to the clipboard
		/// </summary>
		public void Copy()
		{ field.Copy(); }

		/// <summary>
		/// Copies the selected text to the clipboard, removing it from the text field
		/// </summary>
		public void Cut()
		{ field.Cut(); }

		/// <summary>
		/// Replaces the selected text with the contents of the clipboard
		/// </summary>
		public void Paste()
		{ field.Paste(); }

		/// <summary>
		/// Selects a range of text in the text box.
		/// </summary>
		/// <param name="start">Start position (0 based)</param>
		/// <param name="length">Number of characters to select</param>
		public void Select( int start, int length )
		{ field.Select( start, length ); }

		/// <summary>
		/// Selects all the text in the text field.
		/// </summary>
		public void SelectAll()
		{ field.SelectAll(); }

		/// <summary>
		/// Undoes the last meaningful operation performed on the text field
		/// </summary>
		public void Undo()
		{ field.Undo(); }
		#endregion



		#region Events

		/// <summary>
		/// Backing delegate for ModifiedChanged. It is null until someone subscribes.
		/// </summary>
		private event EventHandler modifiedChangedHandler;

		/// <summary>
		/// Event occuring when the Modified property value changes
		/// </summary>
		public event EventHandler ModifiedChanged
		{
			// Handlers go straight into the backing delegate, so the event can only be raised
			// through OnFieldModifiedChanged.
			add { modifiedChangedHandler += value; }
			remove { modifiedChangedHandler -= value; }
		}
		#endregion



		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.field.AllowDrop = true;
			this.field.Anchor = ( ( AnchorStyles.Top | AnchorStyles.Left )
						  | AnchorStyles.Right );
			this.field.BackColor = SystemColors.Window;
			this.field.Location = new Point( 0, 2 );
			this.field.Name = "field";
			this.field.Required = false;
			this.field.Size = new Size( 246, 20 );
			this.field.TabIndex = 0;
			this.field.Text = "";
			this.field.ModifiedChanged += new EventHandler( OnFieldModifiedChanged );
			this.field.LostFocus += new System.EventHandler(this.OnFieldLostFocus);
			this.field.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnFieldDragDrop);
			this.field.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnFieldDragEnter);
			this.field.TextChanged += new System.EventHandler(this.OnFieldTextChanged);
			this.Controls.Add( this.field );

			this.Name = "BrowseField";
			this.Size = new Size( 327, 25 );
			this.ResumeLayout( false );
		}
		#endregion



		/// <summary>
		/// Re-raises the inner text box's ModifiedChanged with this control as the sender, so
		/// subscribers never see the inner text box.
		/// </summary>
		private void OnFieldModifiedChanged( object sender, EventArgs e )
		{
			// The delegate is null when nobody has subscribed, and calling it then would throw
			// NullReferenceException.
			if ( modifiedChangedHandler != null ) {
				modifiedChangedHandler( this, e );
			}
		}
	}
}
