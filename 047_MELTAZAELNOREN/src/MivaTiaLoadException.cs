/*
 * Exception that carries a user message and an editor name alongside the detail message, which
 * becomes the base Message.
 */
namespace MELTAZA.ELNOREN
{
	using System;

	/// <summary>
	/// Summary description for MivaTiaLoadException.
	/// </summary>
	public class MivaTiaLoadException : ApplicationException
	{
		private string userMessage;
		private string editorName;
		
		/// <summary>
		/// The shorter overloads chain to the three-argument constructor, so any field not given
		/// becomes an empty string rather than null.
		/// </summary>
		public MivaTiaLoadException() : this("","", "")
		{}
		public MivaTiaLoadException(string userMessage, string detailMessage)
			:this(userMessage, detailMessage, "")
		{}

		public MivaTiaLoadException(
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
