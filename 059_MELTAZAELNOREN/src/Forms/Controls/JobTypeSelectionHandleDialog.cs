using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// The handle of one job type on the job type selection screen: the job type's ID, and the
	/// picture it points at (AssociatedPictureBox, shown with SelectionImage while the mouse is
	/// on the handle, and joined to the handle by a line from AssociatedPictureBoxAnchorPoint
	/// when AssociatedPictureBoxAnchorLinerShow is set).
	/// </summary>
	public class JobTypeSelectionHandleDialog : InterrogatorHandleDialog
	{
		private string jobTypeID = "";
		private PictureBox associatedPictureBox;
		private bool associatedPictureBoxAnchorLinerShow;
		private Point associatedPictureBoxAnchorPoint;
		private Image selectionImage;

		public string JobTypeID
		{
			get { return jobTypeID; }
			set { jobTypeID = value ?? ""; }
		}

		[DefaultValue(null)]
		public PictureBox AssociatedPictureBox
		{
			get { return associatedPictureBox; }
			set { associatedPictureBox = value; }
		}

		public bool AssociatedPictureBoxAnchorLinerShow
		{
			get { return associatedPictureBoxAnchorLinerShow; }
			set { associatedPictureBoxAnchorLinerShow = value; }
		}

		/// <summary>
		/// The point the line starts from, relative to the picture box.
		/// </summary>
		public Point AssociatedPictureBoxAnchorPoint
		{
			get { return associatedPictureBoxAnchorPoint; }
			set { associatedPictureBoxAnchorPoint = value; }
		}

		[DefaultValue(null)]
		public Image SelectionImage
		{
			get { return selectionImage; }
			set { selectionImage = value; }
		}
	}
}
