using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace dalvitia.ncommons.ui
{
	/// <summary>
	/// Control that provides a combo box for the management of a list of items
	/// along with a dialog that may be used to locate an item to be added to
	/// the list of managed items
	/// </summary>
	[ComVisible(false)]
	public class BrowseCombo : BrowseBase
	{
		/// <summary>
		/// Required designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The combo box
		/// </summary>
		private RequiredComboBox combo;



		#region Constructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		public BrowseCombo() : base( new RequiredComboBox() )
		{
			// The cast relies on baseControl holding the RequiredComboBox passed to the base
			// constructor; any other control there would throw InvalidCastException.
			combo = (RequiredComboBox) baseControl;
			// combo must be assigned before this call, which configures it. The call also sets
			// Required to false, overriding the true default of RequiredComboBox, which is why
			// Required here declares DefaultValue(false).
			InitializeComponent();
		}
		#endregion



		#region Public Member Variables and Properties

		/// <summary>
		/// Data source for the combo box
		/// </summary>
		[Category ("Data"), Description ("Data source for the combo box")]
		public object DataSource
		{
			get { return combo.DataSource; }
			set { combo.DataSource = value; }
		}

		/// <summary>
		/// Display member for the combo box
		/// </summary>
		[Category ("Data"), Description ("Display member for the combo box")]
		public string DisplayMember
		{
			get { return combo.DisplayMember; }
			set { combo.DisplayMember = value; }
		}

		/// <summary>
		/// Drop down style for the combo box
		/// </summary>
		[Category ("Appearance"), DefaultValue ( ComboBoxStyle.DropDown ),
		Description ("Drop down style for the combo box")]
		public ComboBoxStyle DropDownStyle
		{
			get { return combo.DropDownStyle; }
			set { combo.DropDownStyle = value; }
		}

		/// <summary>
		/// Drop down state of the combo box
		/// </summary>
		[Category ("Appearance"), DefaultValue( false ),
		Description ("Sets the drop down state of the combo box")]
		public bool DroppedDown
		{
			get { return combo.DroppedDown; }
			set { combo.DroppedDown = value; }
		}

		/// <summary>
		/// Items in the combo box
		/// </summary>
		[Category ("Behavior"), Description ("Items in the combo box")]
		public ComboBox.ObjectCollection Items
		{
			// This returns the combo's live collection, so adding or removing through it changes
			// the list at once. Adding items directly fails while DataSource is set.
			get { return combo.Items; }
		}

		/// <summary>
		/// Maximum number of drop down items to display
		/// </summary>
		[Category ("Appearance"),
		Description ("Maximum number of drop down items to display")]
		public int MaxDropDownItems
		{
			get { return combo.MaxDropDownItems; }
			set { combo.MaxDropDownItems = value; }
		}

		/// <summary>
		/// Maximum length of text in the combo box text field
		/// </summary>
		[Category ("Behavior"), DefaultValue ( 32767 ),
		Description ("Specifies the maximum number of characters that can be entered into the combo box's text field")]
		public int MaxLength
		{
			get { return combo.MaxLength; }
			set { combo.MaxLength = value; }
		}

		/// <summary>
		/// Indicates if the combo box represents a required value.
		/// </summary>
		[Category ("Behavior"), DefaultValue( false ),
		Description( "Indicates if the combo box represents a required value." )]
		public bool Required
		{
			// This starts as false because InitializeComponent turns it off, although a bare
			// RequiredComboBox starts as true.
			get { return combo.Required; }
			set { combo.Required = value; }
		}

		/// <summary>
		/// Color to indicate that the combo box is required.
		/// </summary>
		[Category ("Appearance"), DefaultValue( typeof( Color ), "LightPink" ),
		Description( "Color to indicate that the combo box is required." )]
		public Color RequiredBackColor
		{
			// The tint only appears while Required is true and the combo's text is empty.
			get { return combo.RequiredBackColor; }
			set { combo.RequiredBackColor = value; }
		}

		/// <summary>
		/// Selected item in the combo box
		/// </summary>
		[Category ("Appearance"), Description ("Selected item in the combo box")]
		public int SelectedIndex
		{
			// -1 clears the selection; any other value outside 0 to Items.Count - 1 throws
			// ArgumentOutOfRangeException.
			get { return combo.SelectedIndex; }
			set { combo.SelectedIndex = value; }
		}

		/// <summary>
		/// Selected item in the combo box
		/// </summary>
		[Category ("Appearance"), Description ("Selected item in the combo box")]
		public object SelectedItem
		{
			get { return combo.SelectedItem; }
			set { combo.SelectedItem = value; }
		}

		/// <summary>
		/// Currently selected text.
		/// </summary>
		[Category ("Appearance"), DefaultValue( "" ), Browsable( false ),
		Description( "Currently selected text." )]
		public string SelectedText
		{
			// With DropDownStyle set to DropDownList there is no editable text, so this reads as
			// empty.
			get { return combo.SelectedText; }
			set { combo.SelectedText = value; }
		}

		/// <summary>
		/// Selected value in the combo box
		/// </summary>
		[Category ("Appearance"), Description ("Selected value in the combo box")]
		public object SelectedValue
		{
			get { return combo.SelectedValue; }
			// Setting this needs ValueMember to be set. With an empty ValueMember the combo throws
			// InvalidOperationException.
			set { combo.SelectedValue = value; }
		}

		/// <summary>
		/// Length of the currently selected text.
		/// </summary>
		[Category ("Appearance"), Browsable( false ),
		Description( "Length of the currently selected text." )]
		public int SelectionLength
		{
			get { return combo.SelectionLength; }
			set { combo.SelectionLength = value; }
		}

		/// <summary>
		/// Start position of the currently selected text.
		/// </summary>
		[Category ("Appearance"), DefaultValue( 0 ), Browsable( false ),
		Description( "Start position of the currently selected text." )]
		public int SelectionStart
		{
			get { return combo.SelectionStart; }
			set { combo.SelectionStart = value; }
		}

		/// <summary>
		/// Sorts the combo box items
		/// </summary>
		[Category ("Appearance"), DefaultValue( false ),
		Description ("Sorts the combo box items")]
		public bool Sorted
		{
			get { return combo.Sorted; }
			// Sorting is refused while DataSource is set, so bound lists have to arrive already
			// ordered.
			set { combo.Sorted = value; }
		}

		/// <summary>
		/// Number of characters in the combo box's text field.
		/// </summary>
		[Category ("Behavior"), DefaultValue( 0 ), Browsable( false ),
		Description( "Number of characters in the combo box's text field." )]
		public int TextLength
		{ get { return combo.Text.Length; } }

		/// <summary>
		/// Data binding value member
		/// </summary>
		[Category ("Behavior"), DefaultValue( "" ), Description ("Data binding value member")]
		public string ValueMember
		{
			get { return combo.ValueMember; }
			set { combo.ValueMember = value; }
		}
		#endregion



		#region Public Methods
		/// <summary>
		/// Finds item in combo box that begins with a particular prefix.
		/// </summary>
		/// <param name="s">Prefix to look for</param>
		/// <returns>Index of found item</returns>
		public int FindString( string s )
		{ return combo.FindString( s ); }

		/// <summary>
		/// Finds item in combo box that matches a particular string.
		/// </summary>
		/// <param name="s">String to look for</param>
		/// <returns>Index of found item</returns>
		public int FindStringExact( string s )
		{ return combo.FindStringExact( s ); }

		/// <summary>
		/// Finds item in combo box that matches a particular string.
		/// </summary>
		/// <param name="s">String to look for</param>
		/// <param name="startIndex">Index of the item to begin the search</param>
		/// <returns>Index of found item</returns>
		public int FindStringExact( string s, int startIndex )
		{ return combo.FindStringExact( s, startIndex ); }

		/// <summary>
		/// Retrieves the text representation of an item at a particular index
		/// </summary>
		/// <param name="item">Object to retrieve text for</param>
		public string GetItemText( object item )
		{ return combo.GetItemText( item ); }

		/// <summary>
		/// Selects a range of text in the combo box.
		/// </summary>
		/// <param name="start">Start position (0 based)</param>
		/// <param name="length">Number of characters to select</param>
		public void Select( int start, int length )
		{ combo.Select( start, length ); }

		/// <summary>
		/// Selects all the text in the combo box.
		/// </summary>
		public void SelectAll()
		{ combo.SelectAll(); }
		#endregion



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never created in this class, so the null check keeps Dispose from
			// throwing.
			if ( disposing && components != null )
			{
				components.Dispose();
			}

			// This runs whether or not disposing is true, so the base always releases its own
			// resources, including the child combo it holds.
			base.Dispose( disposing );
		}



		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.combo.AllowDrop = true;
			this.combo.Anchor = ( ( AnchorStyles.Top | AnchorStyles.Left )
						  | AnchorStyles.Right );
			this.combo.BackColor = System.Drawing.SystemColors.Window;
			this.combo.Location = new System.Drawing.Point( 0, 2 );
			this.combo.Name = "combo";
			this.combo.Required = false;
			this.combo.Size = new System.Drawing.Size( 246, 20 );
			this.combo.TabIndex = 0;
			this.combo.Text = "";
			this.combo.LostFocus += new System.EventHandler(this.OnFieldLostFocus);
			this.combo.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnFieldDragDrop);
			this.combo.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnFieldDragEnter);
			this.combo.TextChanged += new System.EventHandler(this.OnFieldTextChanged);
			this.Controls.Add( this.combo );

			this.Name = "browseCombo";
			this.Size = new System.Drawing.Size( 327, 25 );
			this.ResumeLayout( false );
		}
		#endregion
	}
}
