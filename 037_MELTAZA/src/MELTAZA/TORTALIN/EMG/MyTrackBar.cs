/*
 * A tool strip that records the track bar and scroll bar added to it and lays them out side by
 * side. The track bar sits on the right, taking a third of the width up to 320, and the scroll bar
 * fills the rest. The nested track bar shows its value in seconds as a tooltip while hovered or
 * dragged. Initialise resets positions, and ResizeMe reruns the size layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.TORTALIN.ArchiveData;

namespace MELTAZA.TORTALIN.EMG
{
	/// <summary>
	/// Summary description for MyTrackBar.
	/// </summary>
	public class MyToolBox : System.Windows.Forms.UserControl
	{
		#region TrackBar Class
		public class MyTrackBar : System.Windows.Forms.TrackBar
		{
			#region members
			/// <summary>
			/// One static tooltip is shared by all track bars.
			/// </summary>
			protected static ToolTip toolTip = new ToolTip();
			/// <summary>
			/// Stays true from mouse down to mouse up, so the tooltip survives the pointer leaving
			/// during a drag.
			/// </summary>
			bool _capture = false;
			#endregion
			#region Constructor
			public MyTrackBar()
			{
				MouseCaptureChanged += new EventHandler(MyTrackBar_MouseCaptureChanged);
			}
			#endregion

			#region Event Handling
			private void MyTrackBar_MouseCaptureChanged(object sender, System.EventArgs e)
			{
				toolTip.SetToolTip (this, null);
			}
			protected override void OnValueChanged(System.EventArgs e)
			{
				toolTip.SetToolTip (this, Value + "[s]");
				base.OnValueChanged (e);
			}
			protected override void OnMouseEnter (EventArgs e)
			{
				toolTip.SetToolTip (this, Value + "[s]");
				base.OnMouseEnter (e);
			}
			protected override void OnMouseDown (System.Windows.Forms.MouseEventArgs e)
			{
				_capture = true;
				base.OnMouseDown (e);
			}
			protected override void OnMouseUp (System.Windows.Forms.MouseEventArgs e)
			{
				_capture = false;
				base.OnMouseUp (e);
			}
			protected override void OnMouseLeave (EventArgs e)
			{
				if (!_capture)
					toolTip.SetToolTip (this, null);
				base.OnMouseLeave (e);
			}
			#endregion


		}
	
		#endregion
		#region members
		MyTrackBar _TrackBar = null;
		ScrollBar _ScrollBar = null;
		#endregion

		#region Overlays
		protected override void OnControlAdded (ControlEventArgs e)
		{
			// If several controls of one kind are added, the last one added is the one kept.
			if (e.Control is MyTrackBar)
			{
				_TrackBar = e.Control as MyTrackBar;
				_TrackBar.Top = -2;
				_TrackBar.Width = 320;
			}
			else if (e.Control is ScrollBar)
			{
				_ScrollBar = e.Control as ScrollBar;
				_ScrollBar.Height = 24;
			}
			base.OnControlAdded (e);
		}

		protected override void OnSizeChanged (EventArgs e)
		{			
			if (_ScrollBar != null)
			{
				if (_TrackBar == null)
					_ScrollBar.Width = ClientSize.Width;
				else
				{
					Size size = ClientSize;
					// Layout changes only when the client is wider than the current track bar plus
					// 32; otherwise both bars keep their widths.
					if (size.Width> 

						_TrackBar.Width + 32)
					{
						// Example: width 600 gives a 200 track at left 400 and a 384 scroll bar.
						// Width 1200 caps the track at 320, at left 880, and gives the scroll bar
						// 864.
						_TrackBar.Width = ClientSize.Width/3;
						if (_TrackBar.Width > 320)
							_TrackBar.Width = 320;
						_ScrollBar.Width = ClientSize.Width- _TrackBar.Width - 16;

						_TrackBar.Height = ClientSize.Height + 2;
						_TrackBar.Left = ClientSize.Width- _TrackBar.Width;
					}
				}
			}
			base.OnSizeChanged (e);
		}
		#endregion
		#region Generic Methods
		public void Initialise(ArchiveType t)
		{
			// Every case, including the default, makes the strip visible.
			switch (t)
			{
				case ArchiveType.ForSave:
					Visible = true;
					break;
				case ArchiveType.ForOpen:
					Visible = true;
					break;
				case ArchiveType.ForPrint:					
					Visible = true;
					break;
				default:
					Visible = true;
					break;
			}
			if (_TrackBar != null)
			{
				_TrackBar.Top = -2;
				_TrackBar.Width = 320;
			}
			if (_ScrollBar != null)
				_ScrollBar.Left = _ScrollBar.Top = 0;
		}
		public void ResizeMe()
		{
			// Passes null as the event args, which then reach base.OnSizeChanged.
			OnSizeChanged (null);		
		}
		#endregion
	}
}
