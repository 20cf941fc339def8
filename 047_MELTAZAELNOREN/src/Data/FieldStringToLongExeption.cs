/*
 * Exception for a string field that is longer than its limit. The message is built from the field
 * name and the limit, so ("Name", 50) gives "Name is longer than 50 characters!".
 */
using System;
namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for FieldStringToLongExeption.
	/// </summary>
	public class FieldStringToLongExeption:ApplicationException
	{
		private string fieldName;
		private int maxFieldLength;
		public FieldStringToLongExeption(string fieldName, int maxFieldLength):
			base(fieldName + " is longer than " + maxFieldLength.ToString() + " characters!")
		{
			this.fieldName = fieldName;
			this.maxFieldLength = maxFieldLength;
		}

		public string FieldName
		{
			get{ return this.fieldName;}
		}

		public int MaxFieldLength
		{
			get{return this.maxFieldLength;}
		}
	}
}
