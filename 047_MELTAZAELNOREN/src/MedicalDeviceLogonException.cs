/*
 * Exception for a medical device logon that keeps a user message and an editor name separate from
 * the detail message, which is passed to the base class as Message.
 */
namespace MELTAZA.ELNOREN
{
	using System;
	/// <summary>
	/// Summary description for MedicalDeviceLogonException.
	/// </summary>
	public class MedicalDeviceLogonException: ApplicationException
	{
		private string userMessage;
		private string editorName;
		
		/// <summary>
		/// The shorter overloads chain to the three-argument constructor, so any value not given
		/// becomes an empty string rather than null.
		/// </summary>
		public MedicalDeviceLogonException() : this("","", "")
		{}
		public MedicalDeviceLogonException(string userMessage, string detailMessage)
			:this(userMessage, detailMessage, "")
		{}

		public MedicalDeviceLogonException(
			string userMessage, 
			string detailMessage, 
			string editorName): base(detailMessage)
		{
			this.userMessage = userMessage;
			this.editorName = editorName;
		}
		
		public string UserMessage
		{
			get{ return this.userMessage; }
		}

		public string EditorName
		{
			get{ return this.editorName; }
		}

	}
}
