/*
 * Event data holding an untyped data blob and a job-type string. The parameterless constructor
 * leaves both fields null until the caller sets the properties.
 */
using System;

namespace MELTAZA.ELNOREN.Data {
	public class EnsureCompatibleEventArgs : EventArgs{

		private string _jobType;
		private object _blob;
	
		public EnsureCompatibleEventArgs(object dataBlob, string jobType) : this(){
			_blob = dataBlob;
			_jobType = jobType;
		}

		public EnsureCompatibleEventArgs(){

		}

		public string JobType{
			get{return _jobType;}
			set{_jobType = value;}
		}

		public object DatablobObject{
			get{return _blob;}
			set{_blob = value;}
		}
	}
}
