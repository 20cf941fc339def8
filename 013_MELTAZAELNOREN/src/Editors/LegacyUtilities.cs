/*
 * Helpers for code that drives controls by name through reflection, plus conversions between
 * two-dimensional object arrays and job data stores and a twips-to-pixels conversion.
 * CallControlMethod is the single invocation path: GetObjectField reuses it with field-read flags.
 * AddEventHandler routes any event whose delegate follows the sender-and-arguments shape through a
 * generated ControlEvent consumer to a plain EventHandler. The methods are static and share no
 * state.
 */
using System;
using System.Reflection;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;
using System.Drawing;

namespace MELTAZA.ELNOREN.Editors
{
	public class LegacyUtilities
	{
		public static object[,] ConvertDataBlobToDataArray(IDataStorable whichBlob)
		{
			object[,] myResult = new object[4,4];
			myResult[(int)DataElementPosition.Category,(int)DataElementPosition.GroupName] = "";
			myResult[(int)DataElementPosition.Label,(int)DataElementPosition.GroupName] = "UserName";
			myResult[(int)DataElementPosition.Value,(int)DataElementPosition.GroupName] = "Jordan";
			myResult[(int)DataElementPosition.Category,(int)DataElementPosition.Label] = "";
			myResult[(int)DataElementPosition.Label,(int)DataElementPosition.Label] = "OBTP";
			myResult[(int)DataElementPosition.Value,(int)DataElementPosition.Label] = 3; 
			return myResult;
		}
		/// <summary>
		/// Reads a two-dimensional array column by column: row 0 is the category, row 1 the label
		/// and row 3 the value, while row 2 is not read. For example, a column of "A", "X",
		/// anything, 5 becomes SetJobValue("X", 5, ...). A column whose category is null or empty
		/// is skipped. Arrays of any other rank return the store unchanged. Indexing starts at
		/// zero, and fewer than four rows makes GetValue throw.
		/// </summary>
		public static IDataAccessible ConvertDataArrayToDataBlob(Array whichDataArray, IDataAccessible whichDataBlob)
		{
			int numDims = whichDataArray.Rank;
			string myCategory = "";
			string myLabel = "";
			if (numDims == 2)
			{
				object myValue;
				for (int myDataItem = 0; myDataItem <= whichDataArray.GetUpperBound(1); myDataItem++)
				{
					myCategory = "";
					myLabel = "";
					myValue = null;
					if (whichDataArray.GetValue(0, myDataItem) != null)
					{
						myCategory = whichDataArray.GetValue(0, myDataItem).ToString();
					}
					if (whichDataArray.GetValue(1,myDataItem) != null)
					{
						myLabel = whichDataArray.GetValue(1,myDataItem).ToString();
					}
					myValue = whichDataArray.GetValue(3,myDataItem);
					if (myCategory.Length > 0)
					{
						whichDataBlob.SetJobValue(myLabel, myValue, Category.Test, "DataArrayConversion");
					}
				}
			}
			return whichDataBlob;
		}
		
		public static object CallControlMethod(object whichObject, string methodName, object[] args, bool[] byRef)
		{
			return CallControlMethod(whichObject, methodName, args, byRef, BindingFlags.InvokeMethod);
		}
		/// <summary>
		/// Only public members are found by GetMember here, and only the first match's name is
		/// invoked. With no match, a TargetException naming the method is thrown. Each byRef entry
		/// becomes its own one-slot ParameterModifier holding that flag.
		/// </summary>
		public static object CallControlMethod(object whichObject, string methodName, object[] args, bool[] byRef, BindingFlags flags)
		{
			ParameterModifier[] byRefFlags;
			Type objType = whichObject.GetType();
			MemberInfo[] methodArray = objType.GetMember(methodName); 
			if (byRef != null)
			{
				byRefFlags = new ParameterModifier[byRef.Length];
				for (int i=0;i<byRefFlags.Length;i++)
				{
					byRefFlags[i] = new ParameterModifier(1);
					byRefFlags[i][0] = byRef[i];
				}
			}
			else
			{
				byRefFlags = null;
			}
			if (methodArray.Length >= 1)
			{    
				return objType.InvokeMember(methodArray[0].Name, flags, null, whichObject, args, byRefFlags, null, null);       
			}
			else
			{
				throw (new System.Reflection.TargetException("Method " + methodName + " could not be found"));
			}
		}
		/// <summary>
		/// Goes through CallControlMethod, so a missing field raises the same TargetException.
		/// </summary>
		public static object GetObjectField(object whichObject, string fieldName)
		{
			return CallControlMethod(whichObject, fieldName, null, null, BindingFlags.GetField);
		}

		/// <summary>
		/// The event must exist, or ei is null and the next line throws. Its delegate must take at
		/// least two parameters, because the second one's type selects the generated consumer. The
		/// returned ControlEvent is the object actually attached to the event.
		/// </summary>
		public static ControlEvent AddEventHandler(object whichObject, string eventName, EventHandler handler)
		{
			Type objType = whichObject.GetType();
			EventInfo ei = objType.GetEvent(eventName);
			Type t = ei.EventHandlerType;
			MethodInfo handlerMethod = t.GetMethod("Invoke");
			ParameterInfo[] parameters = handlerMethod.GetParameters();
			ControlEvent myHandler = GenerateEventAssembly.Instance.GetEventConsumerType(parameters[1].ParameterType);
			myHandler.ControlName = "LegacyControl";
			myHandler.EventName = eventName;
			myHandler.EventFired += handler;
			// Binds the event's own delegate type to the consumer's HandleEvent, so the event's
			// signature must match that method.
			Delegate del = Delegate.CreateDelegate(t, myHandler, "HandleEvent");
			ei.AddEventHandler(whichObject, del);
			return myHandler;
		}

		/// <summary>
		/// There are 1440 twips per inch and only the horizontal DPI is used. At 96 DPI, 1440 twips
		/// gives 96 pixels and 720 gives 48. The cast truncates, so 100 twips gives 6.67 and
		/// returns 6.
		/// </summary>
		public static int PixelsFromTwips(int twips, Graphics graphics)
		{
			float dpi = graphics.DpiX;
			int twipPerInch = 1440;
			int pixels = (int)((twips / (float)twipPerInch) * dpi);
			return pixels;
		}
	}
}
