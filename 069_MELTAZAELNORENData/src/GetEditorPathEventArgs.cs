/*
 * Event data pairing a job-type string with an editor path. The two-argument constructor first
 * runs the parameterless one, which sets both fields to empty strings, and then overwrites them.
 */
using System;

namespace MELTAZA.ELNOREN.Data {
	public class GetEditorPathEventArgs : EventArgs {
		private string jobType;
		private string editorPath;

		public GetEditorPathEventArgs(string jobType, string editorPath) : this(){
			this.jobType = jobType;
			this.editorPath = editorPath;
		}

		public GetEditorPathEventArgs(){
			jobType = string.Empty;
			editorPath = string.Empty;
		}

		public string JobType{
			get{return jobType;}
			set{jobType = value;}
		}

		public string EditorPath{
			get{return editorPath;}
			set{editorPath = value;}
		}
	}
}
