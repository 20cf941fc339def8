using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Resources;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Applications;


namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Base description of a job type and its images.
	/// </summary>
	public class JobTypeDescriptionBase : ObPlugin, IJobTypeDescription, IEnumerable
	{
		protected Image[] imageList;
		protected string jobTypeName;
		protected ResourceManager rm;

		public JobTypeDescriptionBase()
		{
			jobTypeName = "";
			myLoadable = false;
		}
	
		#region Properties

		/// <summary>
		/// The 64x64 Foto resource.
		/// </summary> 
		public virtual Image Foto64x64
		{
			get
			{
				// These ids must match the embedded resource keys exactly.
				return GetImage("IF64x64");
			}
		}

		/// <summary>
		/// The 16x16 icon resource.
		/// </summary>
		public virtual Image Icon16x16
		{
			get
			{
				return GetImage("I16x16");
			}
		}

		/// <summary>
		/// The 18x18 icon resource.
		/// </summary>
		public virtual Image Icon18x18
		{
			get
			{
				return GetImage("I18x18");
			}
		}

		/// <summary>
		/// The 64x64 icon resource.
		/// </summary>
		public virtual Image Icon64x64
		{
			get
			{
				return GetImage("I64x64");
			}
		}

		/// <summary>
		/// The spcific type of job that this describes.
		/// </summary>
		public virtual string JobType
		{
			get
			{
				return jobTypeName;
			}
		}

		#endregion

		// Fills the imageList array from the embedded resource.
		private void FillImageList()
		{
			// Should only get called by InitResourceManager so
			// there should be no threading concerns.

			if (rm != null)
			{
				// The order is fixed: 16x16 icon, 18x18 icon, 64x64 icon, then the photo, and
				// enumeration yields them in that order. The getters are virtual, so overrides
				// decide what is stored.
				imageList = new Image[4];
				imageList[0] = this.Icon16x16;	 
				imageList[1] = this.Icon18x18;
				imageList[2] = this.Icon64x64;
				imageList[3] = this.Foto64x64;
			}
		}

		// Gets an image by its string id.
		private Image GetImage(string imageID)
		{
			Image image = null;

			if (rm != null && imageID.Length > 0 && rm != null)
			{
				// A missing key, or a resource that is not an Image, gives null rather than an
				// exception.
				image = rm.GetObject(imageID) as Image;
			}

			return image;
		}

		// Loads the manager and images.  a resourceRootName looks like this:
		// MELTAZA.ELNOREN.MW.JobTypeDescriptions.JobTypeDescriptionsCommon.Resources.JobTypeDescriptionBase
		protected void InitResourceManager(string resourceRootName, Assembly asm)
		{
			try
			{
				// Load the standard resource manager.
				if (resourceRootName != null && resourceRootName.Length > 0)
				{
					// Resources are looked up on first use, so a bad root name or assembly usually
					// fails inside FillImageList, still within this try.
					rm = new ResourceManager(resourceRootName, asm);

					// Fill the image array with the resources.
					FillImageList();
				}
			}
			catch (Exception e)
			{
				// The resource manager won't be available.
				rm = null;
				// After a failure every image getter returns null. If the failure came partway
				// through FillImageList, imageList keeps the entries already filled and the rest
				// stay null.
				Console.WriteLine(e.Message);
			}
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			// Each call returns a new enumerator positioned before the first image. It shares the
			// array rather than a copy.
			return new ImageEnum(imageList);
		}

		#endregion

	}

	#region ImageEnum Class

	// Image enumerator.
	public class ImageEnum : IEnumerator
	{
		// publicly available for images.
		public Image[] _images;

		// position tracker
		int position = -1;
    
		// constructor
		public ImageEnum(Image[] list)
		{
			_images = list;
		}
    
		// IEnumerator
		public object Current
		{
			get
			{
				try
				{
					return _images[position];
				}
					// See the MSDN example for reasons why the exception
					// gets converted to an InvalidOperationException.
				catch (IndexOutOfRangeException)
				{
					// Reading Current before the first MoveNext or after the last one lands here.
					throw new System.InvalidOperationException();
				}
			}
		}
    
		// Move position to the next index.
		// Return true if the index is valid.
		public bool MoveNext()
		{
			// Starting at -1 makes the first call move to index 0.
			position++;
			return (position < _images.Length);
		}
    
		// Reset the index.
		public void Reset()
		{
			position = -1;
		}

	}
	#endregion

}
