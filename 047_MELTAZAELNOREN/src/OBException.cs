/*
 * Base application exception that can carry a user problem message and a user solution message
 * alongside the detail message, which becomes the base Message. ToString joins all three with the
 * base exception text, so one string holds both the user-facing and the technical details.
 */
namespace MELTAZA.ELNOREN
{
	using System;
	
	/// <summary> 
	/// This is the base class for all OrderBox exceptions. 
	/// Provides generic exception support. 
	/// </summary>
	public class OBException : ApplicationException 
	{ 
		private String userProblemMessage;
		private String userSolutionMessage;

		public OBException(String detailMessage) : base(detailMessage) 
		{}

		/// <summary>
		/// Only the inner exception is kept here, and the detail message is an empty string.
		/// </summary>
		public OBException(Exception innerException) : base("", innerException) 
		{}

		public OBException(String detailMessage, Exception innerException): base(detailMessage, innerException) 
		{}

		/// <summary>
		/// Chains to the four-argument constructor with a null inner exception.
		/// </summary>
		public OBException(String userProblemMessage, String userSolutionMessage, String detailMessage) : this(userProblemMessage, userSolutionMessage, detailMessage, null) 
		{}

		public OBException(String userProblemMessage, String userSolutionMessage, String detailMessage, Exception innerException): base(detailMessage, innerException) 
		{
			this.userProblemMessage = userProblemMessage;
			this.userSolutionMessage = userSolutionMessage;
		}
		
		/// <summary>
		/// This is null when the exception was built with one of the first three constructors.
		/// </summary>
		public String UserProblemMessage 
		{ 
			get{ return userProblemMessage; }
		} 

		public String UserSolutionMessage 
		{ 
			get{ return userSolutionMessage; }
		} 

		public String DetailMessage 
		{ 
			get{ return this.Message; }
		}

		public override String ToString() 
		{
			string s = "Problem: " + UserProblemMessage;
			// The solution line is skipped when it is null or empty. For example, problem "X" with
			// solution "" gives "Problem: X", then "Details: ...", then a blank line and the base
			// text.
			if (this.UserSolutionMessage != null && this.UserSolutionMessage != "")
				s += System.Environment.NewLine + "Solutions: " + this.UserSolutionMessage;
			s += System.Environment.NewLine + "Details: " + this.DetailMessage;
			s += System.Environment.NewLine + System.Environment.NewLine + base.ToString();
			return s;
		}
	} 
}
