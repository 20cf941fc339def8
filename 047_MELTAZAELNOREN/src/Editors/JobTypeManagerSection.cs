/*
 * Named section of job types with an image, an image offset and a translation text ID. The
 * constructor creates the job type list as an empty untyped ArrayList.
 */
namespace MELTAZA.ELNOREN.Editors
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;

	/// <summary>
	/// Summary description for JobTypeManagerSection.
	/// </summary>
	[DebuggerStepThrough()]
	public class JobTypeManagerSection
	{
		/// <summary>
		/// The default section has an empty ID and no image.
		/// </summary>
		public JobTypeManagerSection() : this("", null)
		{	}

		public JobTypeManagerSection(String id, Image image)
		{
			this.id = id;
			this.jobTypes = new ArrayList();
			// -1 means no translation text has been assigned.
			this.displayTextID = -1;
			this.image = image;
		}

		public String ID
		{
			set{this.id = value;}
			get { return this.id; }
		}
		public ArrayList JobTypes
		{
			set{this.jobTypes = value;}
			get { return this.jobTypes; }
		}

		public Image Image
		{
			set{this.image = value;}
			get { return this.image; }
		}

		public Point ImageOffset
		{
			set{this.imageOffset = value;}
			get { return this.imageOffset; }
		}
		public int DisplayTextID
		{
			set{this.displayTextID = value;}
			get { return this.displayTextID; }
		}

		String id;
		ArrayList jobTypes;
		Image image;
		/// <summary>
		/// No constructor sets imageOffset, so it stays at Point(0,0) until it is assigned.
		/// </summary>
		Point imageOffset;
		int displayTextID;
	}
}
