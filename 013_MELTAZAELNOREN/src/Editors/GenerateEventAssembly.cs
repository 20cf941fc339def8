using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Builds, in a dynamic assembly, one ControlEvent type per event argument type, with a public
	/// HandleEvent(object sender, argument type e) that hands e to ControlEvent.OnEventFired.
	/// </summary>
	public class GenerateEventAssembly
	{
		private static GenerateEventAssembly instance = new GenerateEventAssembly();
		private ModuleBuilder module;
		private Hashtable consumerTypes = new Hashtable();

		private GenerateEventAssembly()
		{
			AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ControlEventConsumers"), AssemblyBuilderAccess.Run);
			module = assembly.DefineDynamicModule("ControlEventConsumers");
		}

		public static GenerateEventAssembly Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Returns a new consumer whose HandleEvent takes argsType as its second parameter.
		/// </summary>
		public ControlEvent GetEventConsumerType(Type argsType)
		{
			Type consumerType = (Type)consumerTypes[argsType];
			if (consumerType == null)
			{
				TypeBuilder tb = module.DefineType("ControlEvent" + consumerTypes.Count, TypeAttributes.Public | TypeAttributes.Sealed, typeof(ControlEvent));
				tb.DefineDefaultConstructor(MethodAttributes.Public);
				MethodBuilder mb = tb.DefineMethod("HandleEvent", MethodAttributes.Public | MethodAttributes.HideBySig, typeof(void), new Type[] { typeof(object), argsType });
				ILGenerator il = mb.GetILGenerator();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldarg_2);
				if (argsType.IsValueType)
				{
					il.Emit(OpCodes.Box, argsType);
				}
				il.Emit(OpCodes.Call, typeof(ControlEvent).GetMethod("OnEventFired", BindingFlags.Instance | BindingFlags.NonPublic));
				il.Emit(OpCodes.Ret);
				consumerType = tb.CreateType();
				consumerTypes[argsType] = consumerType;
			}
			return (ControlEvent)Activator.CreateInstance(consumerType);
		}
	}
}
