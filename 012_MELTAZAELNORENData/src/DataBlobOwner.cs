/*
 * Holds one owner record of a data blob, made of a name, a version and a GUID. The constructor
 * sets all three, and each can be changed afterwards.
 */
using System;

namespace MELTAZA.ELNOREN.Data
{
	public class DataBlobOwner
	{
		private string ownerName;
		private string ownerVersion;
		private Guid ownerGUID;

        public DataBlobOwner (string name, string version, Guid guid)
		{
			ownerName = name;
			ownerVersion = version;
			ownerGUID = guid;
		}

		public string Name
		{
			get { return ownerName; }
			set { ownerName = value; }
		}

		public string Version
		{
			get { return ownerVersion; }
			set { ownerVersion = value; }
		}

		public Guid GUID
		{
			get { return ownerGUID; }
			set { ownerGUID = value; }
		}
	}
}
