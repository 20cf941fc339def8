using System;

using System.Collections;
using System.Windows.Forms;

namespace IxmeVik
{
	/// <summary>
	/// Adds a list of items to the tooltip, and its enumerator lets the list serve as a data
	/// source.
	/// </summary>
	public class OBContentsTooltip: OBTooltip, IEnumerable
	{

		private ArrayList contents;
		private TooltipContentItem defaultSelection;

		#region Constructors
		public OBContentsTooltip(Control targetControl):this(targetControl,true)
		{
			contents = new ArrayList();
		}

		public OBContentsTooltip(Control targetControl, bool autoShow):base(targetControl)
		{
			contents = new ArrayList();

			// With autoShow false, a Delay of -1 stops hover from ever showing it, so ShowTooltip
			// must be called directly.
			if (!autoShow)
			{
				this.Delay = -1;
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Items are appended in call order, and duplicates are kept.
		/// </summary>
		public TooltipContentItem AddContentItem(string name, string description, string note)
		{
			TooltipContentItem tci = new TooltipContentItem(name, description, note);
			contents.Add(tci);
			return tci;
		}
		#endregion

		#region Enumeration Method
		// Implementing the GetEnumerator method allows us to set the control's data source to this collection class.
		public IEnumerator GetEnumerator()
		{
				return contents.GetEnumerator();
		}
		#endregion

		#region Public Properties
		public ArrayList Contents
		{
			get
			{
				return contents;
			}
			set
			{
				contents = value;
			}
		}
		public TooltipContentItem DefaultSelection
		{
			get
			{
				return defaultSelection;
			}
			set
			{
				defaultSelection = value;
			}
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Mirrors the base logic but builds the contents form. It also shows when only items
		/// exist.
		/// </summary>
		public override void ShowTooltip()
		{
			//set this on show so that that last one to show is using the new info
			CloseTimer.Stop();

			// so we don't have two tooltips lingering
			if (FrmTooltip != null)
			{
				FrmTooltip.Close();
			}

			//logic for if there should be a tooltip or not
			if (this.Header.Length > 0 || this.Description.Length > 0 || this.ThumbnailImage != null || contents.Count > 0)
			{
				FrmTooltip = new OBContentsTooltipForm(this);
				FrmTooltip.ShowTooltip(ShowRight);
				FrmTooltip.MouseEnter += new EventHandler(frmTooltip_MouseEnter);
				FrmTooltip.MouseTrulyLeft += new EventHandler(frmTooltip_MouseLeave);
			}

		}
		#endregion

		#region Overriden Properties
		/// <summary>
		/// The base field must hold an OBContentsTooltipForm or this cast throws.
		/// </summary>
		protected new OBContentsTooltipForm FrmTooltip
		{
			get
			{
				return (OBContentsTooltipForm)(base.FrmTooltip);
			}
			set
			{
				base.FrmTooltip = value;
			}
		}
		#endregion

	}
}
