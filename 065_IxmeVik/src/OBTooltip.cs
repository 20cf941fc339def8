/*
 * Hover tooltip for a control: its MouseHover starts a show timer and its MouseLeave starts a 150
 * ms close timer, whose ticks open or close a tooltip form that is given this object. Entering the
 * form stops the close timer and leaving it restarts it, so the pointer can move from the control
 * onto the form without the form closing. Only one form is kept at a time, and a Delay of -1 turns
 * automatic showing off, leaving ShowTooltip to be called directly.
 */
using System;
using System.Windows.Forms;


namespace IxmeVik
{
	public class OBTooltip: IDisposable
	{
		
		// these are the items that should be publicly accessible to our control so that they can decide what should be shown in the tooltip
		private Control targetControl;
		private Control positionBaseControl;
		private string headerText;
		private string descriptionText;
		private System.Drawing.Image thumbnailImage;
		private OBTooltipForm frmTooltip;
		private bool showRight;
		private string notesHeaderText;
		private string notesText;
		private string warningText;

		private Timer closeTimer;
		private Timer showTimer;
		private int delay;

		/// <summary>
		/// Kept in fields so UninitControl removes the same delegate instances that InitControl
		/// added.
		/// </summary>
		private  EventHandler mouseHover;
		private  EventHandler mouseLeave;

		public OBTooltip(Control targetControl):this(targetControl, "", "", null)
		{

		}

		public OBTooltip(Control targetControl, string header, string description):this(targetControl, header, description, null)
		{

		}

		public OBTooltip(Control targetControl, string header, string description, System.Drawing.Image thumbnail)
		{
			this.targetControl = targetControl;
			this.headerText = header;
			this.descriptionText = description;
			this.thumbnailImage = thumbnail;
			this.showRight = false;
			this.positionBaseControl = targetControl;

			// Set on the field rather than through Delay, because showTimer does not exist yet;
			// the show timer takes its interval from it just below.
			this.delay = 2000;

			notesHeaderText = "Notes";
			notesText = "";

			closeTimer = new Timer();
			closeTimer.Interval = 150;
			closeTimer.Tick += new EventHandler(closeTimer_Tick);

			showTimer = new Timer();
			showTimer.Interval = delay;
			showTimer.Tick += new EventHandler(showTimer_Tick);
			
			mouseLeave = new System.EventHandler(this.targetControl_MouseLeave);
			mouseHover = new System.EventHandler(this.targetControl_MouseHover);

			InitControl();

		}


		protected virtual void UninitControl()
		{
			if (targetControl != null)
			{
				targetControl.MouseHover -= mouseHover;
				targetControl.MouseLeave -= mouseLeave;
			}
		}

		protected virtual void InitControl()
		{
			if (targetControl != null)
			{
				targetControl.MouseHover += mouseHover;
				targetControl.MouseLeave += mouseLeave;
			}
		}


		/// <summary>
		/// The close timer is stopped before a new form opens so a pending tick cannot close it,
		/// and any earlier form is closed first. A new form is made only when there is header text,
		/// description text or a thumbnail.
		/// </summary>
		public virtual void ShowTooltip()
		{
			//set this on show so that that last one to show is using the new info
			closeTimer.Stop();

			// so we don't have two tooltips lingering
			if (frmTooltip != null)
			{
				frmTooltip.Close();
			}

			//logic for if there should be a tooltip or not
			if (this.headerText.Length > 0 || this.descriptionText.Length > 0 || this.ThumbnailImage != null)
			{
				frmTooltip = new OBTooltipForm(this);
				frmTooltip.ShowTooltip(showRight);
				frmTooltip.MouseEnter += new EventHandler(frmTooltip_MouseEnter);
				frmTooltip.MouseTrulyLeft += new EventHandler(frmTooltip_MouseLeave);
			}

		}

		private void targetControl_MouseHover(object sender, EventArgs e)
		{
			if (delay > -1)
			{
				showTimer.Start();
			}
		}

		public Control TargetControl
		{
			get
			{
				return targetControl;
			}
			set
			{
				// Handlers come off the old control before the new one is stored, so the old
				// control stops triggering this tooltip.
				UninitControl();
				targetControl = value;
				InitControl();
			}
		}

		public Control PositionBaseControl
		{
			get
			{
				return this.positionBaseControl;
			}
			set
			{
				this.positionBaseControl = value;
			}
		}

		public string Header
		{
			get
			{
				return headerText;
			}
			set
			{
				headerText = value;
			}
		}

		public string Description
		{
			get
			{
				return descriptionText;
			}
			set
			{
				descriptionText = value;
			}
		}

		public string NotesHeaderText
		{
			get
			{
				return notesHeaderText;
			}
			set
			{
				notesHeaderText = value;
			}
		}
		public string NotesText
		{
			get
			{
				return notesText;
			}
			set
			{
				notesText = value;
			}
		}


		public string WarningText
		{
			get
			{
				return warningText;
			}
			set
			{
				warningText = value;
			}
		}

		public System.Drawing.Image ThumbnailImage
		{
			get
			{
				return thumbnailImage;
			}
			set
			{
				thumbnailImage = value;
			}
		}


		/// <summary>
		/// Leaving cancels a pending show and starts the close countdown instead of closing at
		/// once, which gives the pointer 150 ms to reach the form.
		/// </summary>
		private void targetControl_MouseLeave(object sender, EventArgs e)
		{
			showTimer.Stop();
			closeTimer.Start();
		}

		public bool ShowRight
		{
			get
			{
				return this.showRight;
			}
			set
			{
				this.showRight = value;
			}
		}

		public int Delay
		{
			get
			{
				return delay;
			}
			set
			{
				delay = value;
				// A value of -1 or less only switches automatic showing off and leaves the
				// interval as it is; 0 is raised to 1 ms because a Timer interval must be
				// positive.
				if (showTimer != null && value > -1)
				{
					showTimer.Interval = Math.Max(1, delay);
				}
			}
		}

		private void closeTimer_Tick(object sender, EventArgs e)
		{
			if (frmTooltip != null)
			{
				frmTooltip.Close();
			}
		}

		private void showTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so the tooltip is shown once per hover instead of again every Delay
			// milliseconds.
			showTimer.Stop();
			ShowTooltip();
		}


		protected void frmTooltip_MouseEnter(object sender, EventArgs e)
		{
			closeTimer.Stop();
		}


		protected void frmTooltip_MouseLeave(object sender, EventArgs e)
		{
			closeTimer.Start();
		}


		protected Timer CloseTimer
		{
			get
			{
				return closeTimer;
			}
			set
			{
				closeTimer = value;
			}
		}

		protected OBTooltipForm FrmTooltip
		{
			get
			{
				return frmTooltip;
			}
			set
			{
				frmTooltip = value;
			}
		}



		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		public virtual void Dispose(bool disposing) 
		{
			if (disposing)
			{
				// Handlers are removed while targetControl is still set, because UninitControl
				// needs it; the form and both timers are disposed afterwards.
				UninitControl();

				// Use the following code to release managed resources.
				if (frmTooltip != null)
				{
					frmTooltip.Dispose();
				}
				if (closeTimer != null)
				{
					closeTimer.Stop();
					closeTimer.Dispose();
				}
				if (showTimer != null)
				{
					showTimer.Stop();
					showTimer.Dispose();
				}

				mouseLeave = null;
				mouseHover = null;
				targetControl = null;
			}
		}
		#endregion

	}
}
