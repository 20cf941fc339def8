/*
 * Event data for a translation lookup. A text ID goes in, and a handler can fill TransText, which
 * starts as the given default text or as an empty string.
 */
namespace MELTAZA.ELNOREN.Applications
{
    using System;

	/// <summary>
	/// Summary description for GetTranslationEventArgs.
	/// </summary>
	public class GetTranslationEventArgs : EventArgs
	{
		int textID;
		string transText;
		/// <summary>
		/// Runs the parameterless constructor first, so its -1 and empty text are overwritten here.
		/// A null defaultText leaves TransText null.
		/// </summary>
		public GetTranslationEventArgs(int textID, string defaultText):this()
		{
			this.textID = textID;
			transText = defaultText;
		}
		public GetTranslationEventArgs(int textID):this()
		{
			this.textID = textID;
		}
		public GetTranslationEventArgs()
		{
			this.textID = -1;
			this.transText = String.Empty;
		}

		#region propertys
		public string TransText
		{
			set
			{	transText = value;	}
			get
			{	return transText;	}
		}
		public int TextID
		{
			set
			{	textID = value;		}
			get
			{	return textID;		}
		}

		#endregion propertys
	}
}
