using System;
using System.Collections.Generic;
using System.Text;

namespace MELTAZA.Vienna.OBComLib
{
	/// <summary>
	/// Connects a dynamic arm over a Bluetooth adapter (OBBA) whose port the native elbow library
	/// holds. The driver sends the adapter's commands (DongleCommands) through IOBBA and reads the
	/// adapter's text replies from ForwardDongleFeedback: it calls the remembered device
	/// (PortSettings) or runs an inquiry, lets the editor pick a device in BT_SelectDevice, calls
	/// it and reports Running once the adapter is connected in data mode. Every change of state is
	/// raised through ConnectionStateChanged.
	/// </summary>
	public class OBBAdriver
	{
		public event ConnectionStateChangedEventHandler ConnectionStateChanged;

		private IOBBA _oOBBA;
		private ComPortSettings _oPortSettings = new ComPortSettings();
		private List<BluetoothDevice> _aDevices = new List<BluetoothDevice>();
		private ConnectionState _eState = ConnectionState.None;
		private bool _bDataMode = false;
		/// <summary>
		/// Feedback not yet ended by a line break.
		/// </summary>
		private StringBuilder _oLine = new StringBuilder();

		public OBBAdriver(IOBBA oOBBA)
		{
			_oOBBA = oOBBA;
		}

		public ComPortSettings PortSettings
		{
			get { return _oPortSettings; }
		}

		/// <summary>
		/// The devices found by the last inquiry.
		/// </summary>
		public List<BluetoothDevice> AvailableBluetoothDevices
		{
			get { return _aDevices; }
		}

		public ConnectionState GetConnectionState()
		{
			return _eState;
		}

		/// <summary>
		/// Calls the device that PortSettings names, or searches for devices when it names none.
		/// </summary>
		public void StartBluetoothConnection()
		{
			_aDevices.Clear();
			_oLine.Length = 0;
			_bDataMode = false;
			SetState(ConnectionState.InitializingAdapter);
			if (_oPortSettings.BluetoothAddress.Length > 0)
			{
				Call(_oPortSettings.BluetoothAddress);
			}
			else
			{
				SetState(ConnectionState.BT_Inquiry);
				_oOBBA.OBBA_Send2Adapter(DongleCommands.InquiryAddress.Cmd);
			}
		}

		/// <summary>
		/// Calls a device of the inquiry's list; only while the driver waits for the selection.
		/// </summary>
		public bool CallBluetoothDevice(BluetoothDevice oDevice)
		{
			if (_eState != ConnectionState.BT_SelectDevice)
			{
				return false;
			}
			Call(oDevice.Address);
			return true;
		}

		/// <summary>
		/// Closes the adapter's connection and its port, whatever the state.
		/// </summary>
		public void StopBluetoothConnection()
		{
			SetState(ConnectionState.Disconnecting);
			if (_bDataMode)
			{
				_bDataMode = false;
				_oOBBA.OBBA_Switch2CmdMode();
				_oOBBA.OBBA_SwitchedMode2CommandMode();
			}
			_oOBBA.OBBA_Send2Adapter(DongleCommands.CloseConnection.Cmd);
			_oOBBA.OBBA_StopPortComm();
			SetState(ConnectionState.None);
		}

		/// <summary>
		/// DSR high means the adapter lost its Bluetooth link; a running connection then ends.
		/// </summary>
		public void ForwardDsRStatusChange(bool bHigh)
		{
			if (bHigh && _eState == ConnectionState.Running)
			{
				_bDataMode = false;
				SetState(ConnectionState.DeviceError);
				_oOBBA.OBBA_StopPortComm();
				SetState(ConnectionState.None);
			}
		}

		/// <summary>
		/// Takes the adapter's replies, which may arrive in pieces, and acts on each whole line.
		/// </summary>
		public void ForwardDongleFeedback(byte[] abyFeedback)
		{
			foreach (byte by in abyFeedback)
			{
				if (by == '\r' || by == '\n')
				{
					string strLine = _oLine.ToString().Trim();
					_oLine.Length = 0;
					if (strLine.Length > 0)
					{
						OnFeedbackLine(strLine);
					}
				}
				else
				{
					_oLine.Append((char)by);
				}
			}
		}

		private void OnFeedbackLine(string strLine)
		{
			string[] astrWord = strLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (astrWord[0] == DongleCommands.SyntaxError.Split(' ')[0])
			{
				SetState(ConnectionState.AdapterError);
			}
			else if (astrWord[0] == DongleCommands.InquiryPartial && astrWord.Length > 1)
			{
				// A found device is listed by its address until the adapter tells its name.
				if (FindDevice(astrWord[1]) == null)
				{
					_aDevices.Add(new BluetoothDevice(astrWord[1], astrWord[1]));
					_oOBBA.OBBA_Send2Adapter(DongleCommands.GetName.Cmd.Replace(DongleCommands.AddrPlaceHolder, astrWord[1]));
				}
			}
			else if (astrWord[0] == DongleCommands.Name && astrWord.Length > 2)
			{
				BluetoothDevice oDevice = FindDevice(astrWord[1]);
				if (oDevice != null)
				{
					oDevice.Name = strLine.Substring(strLine.IndexOf(astrWord[1]) + astrWord[1].Length).Trim().Trim('"');
				}
			}
			else if (astrWord[0] == DongleCommands.Inquiry && _eState == ConnectionState.BT_Inquiry)
			{
				// The summary line ends the inquiry.
				_aDevices.Sort();
				SetState(_aDevices.Count > 0 ? ConnectionState.BT_SelectDevice : ConnectionState.DeviceError);
			}
			else if (astrWord[0] == "CONNECT" && _eState == ConnectionState.BT_CallingDevice)
			{
				SetState(ConnectionState.EstablishingRFCOMMchannel);
				SetState(ConnectionState.BT_SwitchingToDataMode);
				_bDataMode = true;
				_oOBBA.OBBA_SwitchedMode2DataMode();
				SetState(ConnectionState.Running);
			}
			else if (strLine == DongleCommands.CloseConnection.ExpectedFb && _eState == ConnectionState.BT_CallingDevice)
			{
				SetState(ConnectionState.DeviceError);
			}
		}

		private void Call(string strAddress)
		{
			SetState(ConnectionState.BT_CallingDevice);
			_oOBBA.OBBA_Send2Adapter(DongleCommands.CallAddress.Cmd.Replace(DongleCommands.AddrPlaceHolder, strAddress));
		}

		private BluetoothDevice FindDevice(string strAddress)
		{
			foreach (BluetoothDevice oDevice in _aDevices)
			{
				if (oDevice.Address == strAddress.ToLower())
				{
					return oDevice;
				}
			}
			return null;
		}

		private void SetState(ConnectionState eState)
		{
			_eState = eState;
			if (ConnectionStateChanged != null)
			{
				ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(eState));
			}
		}
	}
}
