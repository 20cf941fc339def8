/*
 * Plain holder for a named status image and its alignment within an item's picture. Items add and
 * remove these by instance or by Name, as ZenleViaItemGroup does.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IxmeVik
{
	public class StatusIcon
	{
		private System.Drawing.Image statusImage;
		private System.Drawing.ContentAlignment iconAlign;
		/// <summary>
		/// Not set by the constructor; stays null until assigned.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox;
		private string name;

		public StatusIcon(string name, Image image, ContentAlignment align)
		{
			statusImage = image;
			iconAlign = align;
			this.name = name;
		}

		public Image StatusImage
		{
			get
			{
				return statusImage;
			}
			set
			{
				statusImage = value;
			}
		}

		public ContentAlignment IconAlign
		{
			get
			{
				return iconAlign;
			}
			set
			{
				iconAlign = value;
			}
		}

		public PictureBox PictureBox
		{
			get
			{
				return pictureBox;
			}
			set
			{
				pictureBox = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
	}
}
