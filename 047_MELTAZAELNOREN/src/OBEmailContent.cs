/*
 * Holder for the parts of an e-mail: To, Cc and Bcc addresses, each with a matching alias, plus a
 * subject, body text and an attachment file name. The constructor sets every field to an empty
 * string, so a property returns null only if a caller assigns null. Each property is a plain get
 * and set over its field, with no check on address format or on whether the attachment exists.
 */
namespace MELTAZA.ELNOREN
{
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;

	using MELTAZA.ELNOREN.Forms;
	using MELTAZA.ELNOREN.Forms.Controls;
	using MELTAZA.ELNOREN.Applications;
	using MELTAZA.ELNOREN.Editors;

	/// <summary>
	/// OrderBox class for sending E-Mails from the OrderBox
	/// </summary>
	[DebuggerStepThrough()] 
	public class OBEmailContent
	{
		#region private variables
		/// <summary>
		/// Each address field has a matching alias field, and all six are set independently.
		/// </summary>
		private string to;
		private string toAlias;
		private string cc;
		private string ccAlias;
		private string bcc;
		private string bccAlias;
		private string subject;
		private string bodyText;
		private string attachementFileName;
		#endregion
		
		#region Public Methods
		public OBEmailContent()
		{
			this.to = String.Empty;
			this.toAlias = String.Empty;
			this.cc = String.Empty;
			this.ccAlias = String.Empty;
			this.bcc = String.Empty;
			this.bccAlias = String.Empty;
			this.subject = String.Empty;
			this.bodyText = String.Empty;
			this.attachementFileName = String.Empty;

		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Keeps the spelling Attachement, so callers must use the name exactly as it appears here.
		/// </summary>
		public string AttachementFileName
		{
			get{return this.attachementFileName;}
			set{this.attachementFileName = value;}
		}
		public string Bcc
		{
			get{return this.bcc;}
			set{this.bcc = value;}
		}
		public string BccAlias
		{
			get{return this.bccAlias;}
			set{this.bccAlias = value;}
		}
		public string BodyText
		{
			get{return this.bodyText;}
			set{this.bodyText = value;}
		}
		public string Cc
		{
			get{return this.cc;}
			set{this.cc = value;}
		}
		public string CcAlias
		{
			get{return this.ccAlias;}
			set{this.ccAlias = value;}
		}
		public string Subject
		{
			get{return this.subject;}
			set{this.subject = value;}
		}
		public string To
		{
			get{return this.to;}
			set{this.to = value;}
		}
		public string ToAlias
		{
			get{return this.toAlias;}
			set{this.toAlias = value;}
		}
		#endregion
	}
}
