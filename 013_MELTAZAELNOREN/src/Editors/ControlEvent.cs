using System;

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// The consumer of one event of a legacy control. GenerateEventAssembly derives one type per
	/// event argument type, whose HandleEvent(object sender, argument type e) fits the control's
	/// event delegate; it keeps e in EventArgs and raises EventFired with this consumer as sender.
	/// </summary>
	public abstract class ControlEvent
	{
		private string controlName;
		private string eventName;
		private object eventArgs;

		/// <summary>
		/// Raised when the control's event has been handled.
		/// </summary>
		public event EventHandler EventFired;

		public string ControlName
		{
			get { return controlName; }
			set { controlName = value; }
		}

		public string EventName
		{
			get { return eventName; }
			set { eventName = value; }
		}

		/// <summary>
		/// The arguments of the control's last event.
		/// </summary>
		public object EventArgs
		{
			get { return eventArgs; }
		}

		/// <summary>
		/// Called by the generated HandleEvent.
		/// </summary>
		protected void OnEventFired(object args)
		{
			eventArgs = args;
			if (EventFired != null)
			{
				EventFired(this, System.EventArgs.Empty);
			}
		}
	}
}
