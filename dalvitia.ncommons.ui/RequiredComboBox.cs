using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace dalvitia.ncommons.ui
{
	/// <summary>
	/// Provides a combo box the can be flagged as being required.  When required,
	/// the background color of the field changes to the <code>RequiredBackColor</code>
	/// if the field doesn't contain text.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class RequiredComboBox : ComboBox
	{
		#region Instance Variables

		/// <summary>
		/// Holds value of property required.
		/// </summary>
		private bool required;

		/// <summary>
		/// Holds value of property requiredBackColor.
		/// </summary>
		private Color requiredBackColor;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion



		#region Events
		/// <summary>
		/// Occurs when the value of the <code>Required</code> property changes.
		/// </summary>
		public event EventHandler RequiredChanged;

		/// <summary>
		/// Occurs when the value of the <code>RequiredBackColor</code> property
		/// changes.
		/// </summary>
		public event EventHandler RequiredBackColorChanged;
		#endregion



		#region Constructors/Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public RequiredComboBox() : base()
		{
			// The field defaults are assigned after the designer setup.
			InitializeComponent();

			// A bare RequiredComboBox is required by default. The Browse wrappers switch this off
			// in their own setup.
			required = true;
			requiredBackColor = Color.LightPink;
			// The text is empty at this point, so the combo starts out tinted LightPink.
			UpdateColor();
		}

		/// <summary>
		/// Disposes of the object.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion



		#region Private Methods
		/// <summary>
		/// Updates the background color of this combo box.
		/// </summary>
		private void UpdateColor()
		{
			// The field shows the plain window colour whenever it is not required or holds text.
			// Only an empty, required field is tinted.
			BackColor = ( required && Text.Length == 0 )
				? requiredBackColor
				: SystemColors.Window;
			// Requests a repaint so that the new background appears at once.
			Invalidate();
		}
		#endregion



		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion



		#region Protected/Public Methods
		/// <summary>
		/// Raises the <code>RequiredChanged</code> event.
		/// </summary>
		protected virtual void OnRequiredChanged()
		{
			if ( RequiredChanged != null ) {
				RequiredChanged( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raises the <code>RequiredBackColorChanged</code> event.
		/// </summary>
		protected virtual void OnRequiredBackColorChanged()
		{
			if ( RequiredBackColorChanged != null ) {
				RequiredBackColorChanged( this, System.EventArgs.Empty );
			}
		}
		#endregion



		#region Public Member Variables and Properties
		/// <summary>
		/// Gets or sets whether this combo box is considered required.  When
		/// required, the background color of the combo box will be changed
		/// to the value of the <code>RequiredBackColor</code> property when the
		/// combo box contains no text.
		/// </summary>
		/// <value><code>True</code> to indicate that the combo box is required.</value>
		[
		DefaultValue( true ),
		Bindable( true ),
		Category( "Behavior" ),
		Description( "Indicates if the field represents a required value." )
		]
		public bool Required
		{
			get { return required; }
			set
			{
				// Assigning the current value does nothing, so RequiredChanged fires only on a
				// real change.
				if ( required != value ) {
					required = value;
					// The colour is updated before the event is raised, so handlers already see
					// the new background.
					UpdateColor();
					OnRequiredChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color used to indicate that the combo box is required.
		/// </summary>
		/// <value>Color of the combo box background when required.</value>
		[
		DefaultValue( typeof( Color ), "LightPink" ),
		Bindable( true ),
		Category( "Appearance" ),
		Description( "Color to indicate that the field is required." )
		]
		public Color RequiredBackColor
		{
			get { return requiredBackColor; }
			set
			{
				// Color equality also compares the colour name. A named colour and the same ARGB
				// built with FromArgb count as different, so the event fires for that assignment.
				if ( requiredBackColor != value ) {
					requiredBackColor = value;
					UpdateColor();
					OnRequiredBackColorChanged();
				}
			}
		}
		#endregion



		#region Overriden Methods

		/// <summary>
		/// Invoked when the text property has changed.
		/// </summary>
		/// <param name="e">Ignored</param>
		protected override void OnTextChanged( EventArgs e )
		{
			// The base raises TextChanged first, so handlers run before the background is retinted
			// for the new text.
			base.OnTextChanged( e );
			UpdateColor();
		}
		#endregion
	}
}
