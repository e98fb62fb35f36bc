using System;
using System.Windows.Forms;


namespace dalvitia.ncommons.ui
{
	/// <summary>
	/// This specialization of the CheckedListBox prevents the current selections
	/// from being cleared when the control is hidden
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CheckedListBox2 : CheckedListBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// State of items in the list
		/// </summary>
		private bool[] isItemChecked;



		/// <summary>
		/// Constructor
		/// </summary>
		public CheckedListBox2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		/// <summary>
		/// Invoked when the data source has changed.
		/// </summary>
		/// <param name="e">Ignored</param>
		protected override void OnDataSourceChanged( EventArgs e )
		{
			// The base runs first so that Items already reflects the new data source before the
			// snapshot is taken.
			base.OnDataSourceChanged( e );

			// Reallocate the array of checked items
			int count = Items.Count;
			// The snapshot is sized to the item count at this moment. An empty source gives an
			// empty array, and the restore loop then does nothing.
			isItemChecked = new bool[ count ];
			for ( int i=0; i<count; i++ ) {
				isItemChecked[ i ] = GetItemChecked( i );
			}
		}

		/// <summary>
		/// Invoked when an individual item in the list has been checked or unchecked.
		/// </summary>
		/// <param name="ice">Contains the value of the new state</param>
		protected override void OnItemCheck( ItemCheckEventArgs ice )
		{
			// ItemCheck fires before the state changes, so the new state has to come from
			// ice.NewValue rather than GetItemChecked.
			base.OnItemCheck( ice );

			// Any change in list data will not fire this event
			// If the change didn't occur, the itemsChecked array was set before
			// the data change. This code then updates that array with the new data.
			if ( isItemChecked != null && ice.Index < isItemChecked.Length )
				isItemChecked[ ice.Index ] = ( ice.NewValue == CheckState.Checked );
		}

		/// <summary>
		/// Invoked when the Visible property has changed.
		/// </summary>
		/// <param name="e">Ignored</param>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );

			// This causes the old data to be restored when the
			// owning dialog is hidden and is showing NEW data.
			if ( Visible && isItemChecked != null ) {
				for ( int i=0; i<Items.Count && i<isItemChecked.Length; i++ ) {
					// Items added after the data source was set have no saved state and are left
					// as they are. Each SetItemChecked raises ItemCheck, and that writes the same
					// value back into the array.
					SetItemChecked( i, isItemChecked[ i ] );
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
