using System;

namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// A non-zero result of the licence DLL (OBR6RUNT.dll), thrown by WOBR6RUNT in throwing mode.
	/// The DLL's result code is kept as HResult, its error text as Message.
	/// </summary>
	public class OBRegistrationException : Exception
	{
		public OBRegistrationException(int errorCode, string message)
			: base(message)
		{
			this.HResult = errorCode;
		}
	}
}
