using System;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.DataLayer
{
	public interface IJobIndex
	{
		#region properties

		int JobID { get ; set ;}

		/// <summary>
		/// ID for the database where this object was imported from
		/// </summary>
		int ImportID { get ; set ;}

		string CustomersJobRef { get ; set ;}

		DateTime DateCreated { get ; set ;}

		DateTime DateSaved { get ; set ;}

		string JobType { get ; set ;}

		int PatientID { get ; set ;}

		string JobGUID { get ; set ;}

		byte[] TimeStamp { get ; set ;}

		string Notes { get ; set ;}

		DeliverablesType Deliverables { get ; set ;}

		int Status { get ; set ;}

		IOrders[] Orders { get ; set ;}

		/// <summary>
		/// Read-only. These four flags are exposed only for reading and cannot be set through this
		/// interface.
		/// </summary>
		bool Carved { get ;}

		bool Emailed { get ; }

		bool Forwarded { get ;}
		
		bool Closed { get ;}

		DateTime OrderDateSent { get ; set ;}

		/// <summary>
		/// Filetype of the image contained in the imagelist, this
		/// object should be able to determine this for the one image
		/// that is in the image list
		/// </summary>
		string FileType { get ; set; }

		/// <summary>
		/// Returns the list of images that describe this XRay, this list
		/// implementation is write only; As in once you add to the list you
		/// cannot go back. single instance of the List so list data is 
		/// not shared, supports regular lock mechanism ((list as in List)as ICollection).SyncRoot;
		/// </summary>
		List<Applications.IImages> ImageList { get; set; } 

		string AppVersion { get ; set ;}

		string Application { get ; set ;}

		#endregion
	}
}
