/*
 * Contract for an image record: its IDs, owner, name, storage status, original file name, and the
 * image itself as a Bitmap and as an untyped byte value.
 */
namespace MELTAZA.ELNOREN.Applications
{
	using System.Drawing;

	/// <summary>
	/// Image with its owner information.
	/// </summary>
	public interface IImages
	{
		int ImageID
		{
			get;
			set;
		}
		string Owner
		{
			get;
			set;
		}
		int OwnerID
		{
			get;
			set;
		}
		Bitmap ImageBmp
		{
			get;
			set;
		}
		object ImageByte
		{
			get;
			set;
		}
		string Name
		{
			get;
			set;
		}
		ImageStatus Status
		{
			get;
			set;
		}
		string OriginalFilename
		{
			get;
			set;
		}
	}
}
