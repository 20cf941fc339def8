using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A note with photos: the first tab holds the note text, each further tab one image of
	/// ImageList. "Add photo" loads an image file as a new image (Status Added); an image tab's
	/// context menu deletes (Status Deleted, or dropped when never stored), renames (a stored
	/// image as Deleted and a renamed copy Added) or exports the image. The user's changes set
	/// Modified.
	/// </summary>
	public class OBNote : UserControl
	{
		#region member variables
		protected TabControl tabControl1;
		protected TabPage tabPageNote;
		protected RichTextBox txtNote;
		protected Button buttonAddPhoto;
		protected ContextMenuStrip imageMenu;
		protected ToolStripMenuItem deleteImageToolStripMenuItem;
		protected ToolStripMenuItem renameImageToolStripMenuItem;
		protected ToolStripMenuItem showImageToolStripMenuItem;
		protected List<IImages> imageList;
		private string fileDialogFilter = "";
		private string fileDialogTitle = "";
		private string errorMessageWrongFileType = "";
		private bool modified;
		#endregion

		#region constructors
		public OBNote()
		{
			tabControl1 = new TabControl();
			tabPageNote = new TabPage();
			txtNote = new RichTextBox();
			buttonAddPhoto = new Button();
			imageMenu = new ContextMenuStrip();
			deleteImageToolStripMenuItem = new ToolStripMenuItem("delete image");
			renameImageToolStripMenuItem = new ToolStripMenuItem("rename image");
			showImageToolStripMenuItem = new ToolStripMenuItem("export image");
			SuspendLayout();
			Size = new Size(408, 320);
			tabPageNote.Name = "tabPageNote";
			tabPageNote.Text = "Notes";
			txtNote.Dock = DockStyle.Fill;
			txtNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
			txtNote.TextChanged += new EventHandler(txtNote_TextChanged);
			tabPageNote.Controls.Add(txtNote);
			tabControl1.Name = "tabControl1";
			tabControl1.Location = new Point(0, 0);
			tabControl1.Size = new Size(408, 286);
			tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabControl1.TabPages.Add(tabPageNote);
			buttonAddPhoto.Name = "buttonAddPhoto";
			buttonAddPhoto.Text = "add photo";
			buttonAddPhoto.Location = new Point(229, 292);
			buttonAddPhoto.Size = new Size(179, 23);
			buttonAddPhoto.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonAddPhoto.Click += new EventHandler(buttonAddPhoto_Click);
			deleteImageToolStripMenuItem.Click += new EventHandler(deleteImageToolStripMenuItem_Click);
			renameImageToolStripMenuItem.Click += new EventHandler(renameImageToolStripMenuItem_Click);
			showImageToolStripMenuItem.Click += new EventHandler(showImageToolStripMenuItem_Click);
			imageMenu.Items.AddRange(new ToolStripItem[] { deleteImageToolStripMenuItem, renameImageToolStripMenuItem, showImageToolStripMenuItem });
			Controls.Add(tabControl1);
			Controls.Add(buttonAddPhoto);
			ResumeLayout(false);
		}
		#endregion

		#region properties
		public string NoteText
		{
			get { return txtNote.Text; }
			set { txtNote.Text = value ?? ""; }
		}

		/// <summary>
		/// The images shown as tabs; setting it shows the given list.
		/// </summary>
		public List<IImages> ImageList
		{
			get { return imageList; }
			set
			{
				imageList = value;
				ShowDetails();
			}
		}

		public string FileDialogFilter
		{
			get { return fileDialogFilter; }
			set { fileDialogFilter = value ?? ""; }
		}

		public string FileDialogTitle
		{
			get { return fileDialogTitle; }
			set { fileDialogTitle = value ?? ""; }
		}

		public string ErrorMessageWrongFileType
		{
			get { return errorMessageWrongFileType; }
			set { errorMessageWrongFileType = value ?? ""; }
		}

		public string ButtonAddPhotoText
		{
			get { return buttonAddPhoto.Text; }
			set { buttonAddPhoto.Text = value; }
		}

		public bool ButtonAddPhotoVisible
		{
			get { return buttonAddPhoto.Visible; }
			set { buttonAddPhoto.Visible = value; }
		}

		public Font FontRichTextBox
		{
			get { return txtNote.Font; }
			set { txtNote.Font = value; }
		}

		/// <summary>
		/// Whether the user changed the note or its images since it was filled or cleared.
		/// </summary>
		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Empties the note and lets go of its images.
		/// </summary>
		public void Clear()
		{
			txtNote.Clear();
			imageList = null;
			ShowDetails();
			modified = false;
		}

		/// <summary>
		/// Shows the note text and puts the focus into it.
		/// </summary>
		public void Activate()
		{
			tabControl1.SelectedTab = tabPageNote;
			txtNote.Focus();
		}

		/// <summary>
		/// Shows one tab an image of ImageList (deleted ones aside) after the note tab.
		/// </summary>
		protected void ShowDetails()
		{
			for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
			{
				TabPage page = tabControl1.TabPages[i];
				if (page != tabPageNote)
				{
					tabControl1.TabPages.RemoveAt(i);
					page.Dispose();
				}
			}
			if (imageList != null && ImagesShown)
			{
				foreach (IImages image in imageList)
				{
					if (image.Status != ImageStatus.Deleted)
					{
						AddImageTab(image);
					}
				}
			}
		}

		private TabPage AddImageTab(IImages image)
		{
			TabPage page = new TabPage(image.Name);
			page.Tag = image;
			page.ContextMenuStrip = imageMenu;
			PictureBox picture = new PictureBox();
			picture.Dock = DockStyle.Fill;
			picture.SizeMode = PictureBoxSizeMode.Zoom;
			picture.Image = image.ImageBmp;
			picture.ContextMenuStrip = imageMenu;
			page.Controls.Add(picture);
			tabControl1.TabPages.Add(page);
			return page;
		}

		/// <summary>
		/// Adds the image in a file as a new image; a file that holds no image shows
		/// ErrorMessageWrongFileType. Returns whether an image was added.
		/// </summary>
		protected bool AddImageFile(string fileName)
		{
			Bitmap bitmap;
			try
			{
				using (Image fileImage = Image.FromFile(fileName))
				{
					bitmap = new Bitmap(fileImage);
				}
			}
			catch (Exception)
			{
				MessageBox.Show(this, errorMessageWrongFileType, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			Images image = new Images();
			image.OriginalFilename = fileName;
			image.Name = Path.GetFileNameWithoutExtension(fileName);
			image.ImageBmp = bitmap;
			image.Status = ImageStatus.Added;
			if (imageList == null)
			{
				imageList = new List<IImages>();
			}
			imageList.Add(image);
			tabControl1.SelectedTab = AddImageTab(image);
			OnImagesChanged();
			return true;
		}

		/// <summary>
		/// Whether ShowDetails shows the image tabs.
		/// </summary>
		protected virtual bool ImagesShown
		{
			get { return true; }
		}

		/// <summary>
		/// The new name of a renamed image tab; the note keeps the name as it is.
		/// </summary>
		protected virtual string RenameImage(string tabPageText)
		{
			return tabPageText;
		}

		/// <summary>
		/// Called after the user changed the note text.
		/// </summary>
		protected virtual void OnNoteChanged()
		{
			modified = true;
		}

		/// <summary>
		/// Called after the user added, deleted or renamed an image.
		/// </summary>
		protected virtual void OnImagesChanged()
		{
			OnNoteChanged();
		}

		private IImages SelectedImage()
		{
			TabPage page = tabControl1.SelectedTab;
			return page != null ? page.Tag as IImages : null;
		}

		private void txtNote_TextChanged(object sender, EventArgs e)
		{
			// Only typing counts as a change; filling the note from code does not.
			if (txtNote.Focused)
			{
				OnNoteChanged();
			}
		}

		private void buttonAddPhoto_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = fileDialogFilter;
				dialog.Title = fileDialogTitle;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					AddImageFile(dialog.FileName);
				}
			}
		}

		private void deleteImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			IImages image = SelectedImage();
			if (image != null)
			{
				if (image.ImageID >= 0)
				{
					image.Status = ImageStatus.Deleted;
				}
				else
				{
					imageList.Remove(image);
				}
				tabControl1.TabPages.Remove(tabControl1.SelectedTab);
				OnImagesChanged();
			}
		}

		private void renameImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			IImages image = SelectedImage();
			if (image != null)
			{
				string name = RenameImage(tabControl1.SelectedTab.Text);
				if (name != tabControl1.SelectedTab.Text)
				{
					tabControl1.SelectedTab.Text = name;
					if (image.ImageID >= 0)
					{
						// Storing knows only added and deleted images: a stored one is deleted and a
						// renamed copy added.
						Images renamed = new Images();
						renamed.ImageBmp = image.ImageBmp;
						renamed.Status = ImageStatus.Added;
						image.Status = ImageStatus.Deleted;
						imageList.Add(renamed);
						tabControl1.SelectedTab.Tag = image = renamed;
					}
					image.Name = name;
					OnImagesChanged();
				}
			}
		}

		private void showImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			IImages image = SelectedImage();
			if (image != null)
			{
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = "JPG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
					dialog.FileName = image.Name;
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						image.ImageBmp.Save(dialog.FileName, dialog.FilterIndex == 2 ? System.Drawing.Imaging.ImageFormat.Bmp : System.Drawing.Imaging.ImageFormat.Jpeg);
					}
				}
			}
		}
		#endregion
	}
}
