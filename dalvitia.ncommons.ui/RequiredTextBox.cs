using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace dalvitia.ncommons.ui
{
	/// <summary>
	/// Provides a text field the can be flagged as being required.  When required,
	/// the background color of the field changes to the <code>RequiredBackColor</code>
	/// if the field doesn't contain text.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class RequiredTextBox : TextBox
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
		public RequiredTextBox() : base()
		{
			// The designer setup runs before the field defaults are assigned.
			InitializeComponent();

			// A bare RequiredTextBox is required by default. BrowseField switches this off during
			// its setup.
			required = true;
			requiredBackColor = Color.LightPink;
			// The text is still empty here, so a new text box starts out tinted LightPink.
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
		/// Gets or sets whether this text field is considered required.  When
		/// required, the background color of the text field will be changed
		/// to the value of the <code>RequiredBackColor</code> property when the
		/// text field contains no text.
		/// </summary>
		/// <value><code>True</code> to indicate that the text field is required.</value>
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
				// Assigning the value it already holds is ignored, so RequiredChanged fires only
				// on a real change.
				if ( required != value ) {
					required = value;
					// The colour is refreshed before RequiredChanged is raised, so handlers see
					// the updated background.
					UpdateColor();
					OnRequiredChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color used to indicate that the text field is required.
		/// </summary>
		/// <value>Color of the text field background when required.</value>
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
				// Color comparison includes the name, so Color.Red and FromArgb(255, 0, 0) count
				// as a change here even though they look the same.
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
			base.OnTextChanged( e );
			// The background is retinted after TextChanged subscribers have run. Clearing the text
			// of a required field turns it back to the tint colour.
			UpdateColor();
		}
		#endregion



		#region Private Methods
		/// <summary>
		/// Updates the background color of this text field.
		/// </summary>
		private void UpdateColor()
		{
			// The tint applies only to a required, empty field. Every other case gets the plain
			// window colour.
			BackColor = ( required && Text.Length == 0 )
				? requiredBackColor
				: SystemColors.Window;
			// Requests a repaint so that the colour change shows immediately.
			Invalidate();
		}
		#endregion
	}
}
