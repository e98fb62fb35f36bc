using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace dalvitia.ncommons.ui
{
	/// <summary>
	/// PictureBox with the solid color in the underlying image set
	/// as a transparent color during rendering.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class TransPictureBox : PictureBox
	{
		#region Public Interface
		#region Instance Variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds value of property transColor.
		/// </summary>
		private Color transColor;
		#endregion



		#region Constructors/Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public TransPictureBox()
		{
			// White matches the DefaultValue declared on TranparentColor.
			transColor = Color.White;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Disposes of the picture box.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion



		#region Public Properties/Variables
		/// <summary>
		/// Gets or sets the color of the underlying picture box image that is
		/// to be rendered as transparent.
		/// </summary>
		/// <value>The transparent picture box color</value>
		[
		DefaultValue( typeof( Color ), "White" ),
		Bindable( true ),
		Category( "Appearance" ),
		Description( "Tranparent color." )
		]
		public Color TranparentColor
		{
			// A new colour is used from the next paint. This setter does not request one.
			set { transColor = value; }
			get { return transColor; }
		}
		#endregion
		#endregion



		#region Private/Protected Members
		#region Overrides
		/// <summary>
		/// Invoked when the picture image it to be painted
		/// </summary>
		/// <param name="pe">Paint event parameters</param>
		protected override void OnPaint( System.Windows.Forms.PaintEventArgs pe )
		{
			// base.OnPaint is never called, so the image is drawn only here and handlers attached
			// to Paint are not invoked. With no image, nothing is drawn.
			if ( Image != null )
			{
				ImageAttributes attrs = new ImageAttributes();
				// Low and high keys are equal, so only pixels of exactly this colour become
				// transparent.
				attrs.SetColorKey( transColor, transColor );

				// Get the location and size of the image within the
				// picture box
				Rectangle dest;
				switch ( SizeMode )
				{
					case PictureBoxSizeMode.Normal:
					case PictureBoxSizeMode.AutoSize:
						// The image is drawn at its natural size from the top-left corner.
						dest = new Rectangle( this.ClientRectangle.Location, Image.Size );
						break;

					case PictureBoxSizeMode.StretchImage:
						// The image is scaled to fill the whole client area, ignoring its aspect
						// ratio.
						dest = this.ClientRectangle;
						break;

					case PictureBoxSizeMode.CenterImage:
						// For example, a client width of 100 and an image width of 40 gives (100 -
						// 40) / 2 = 30. A wider image gives a negative offset, so it overhangs
						// both sides equally.
						int destX = (this.ClientRectangle.Width - Image.Width) / 2
										  + this.ClientRectangle.Left;
						int destY = (this.ClientRectangle.Height - Image.Height) / 2
										  + this.ClientRectangle.Top;
						dest = new Rectangle( new Point( destX, destY ), Image.Size );
						break;

					case PictureBoxSizeMode.Zoom:
						// The image is scaled to fit the client area, keeping its aspect ratio, and
						// centred in it.
						float scale = Math.Min( (float) this.ClientRectangle.Width / Image.Width,
											   (float) this.ClientRectangle.Height / Image.Height );
						Size size = new Size( (int) (Image.Width * scale), (int) (Image.Height * scale) );
						dest = new Rectangle( new Point( (this.ClientRectangle.Width - size.Width) / 2 + this.ClientRectangle.Left,
											   (this.ClientRectangle.Height - size.Height) / 2 + this.ClientRectangle.Top ), size );
						break;

					default:
						// Any other mode throws while painting.
						throw new InvalidOperationException();
				}

				// Perform the actual painting with transparency
				pe.Graphics.DrawImage( Image, dest, 0, 0, Image.Width,
											  Image.Height, GraphicsUnit.Pixel, attrs );
				attrs.Dispose();
			}
		}
		#endregion



		#region Composite generated component methods

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion
	}
}
