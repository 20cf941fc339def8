// Stands in for the knee device (the C-Leg that 010's editors fit through 042's CLegDriver) at
// the far end of the line: an IVirtualDataSource (062's OBBinStreamController) that the program's
// setting DeviceLinkStandIn names (DataStation.exe.config; see 061's DeviceLinkStandIn). It is
// listed as the port STANDIN. It answers the text commands that BackgroundEditor sends from a
// state the commands change: the version (alive) request with an accepted device id, pointer
// reads of its memory (the ruleset name, setting KneeDeviceStandInRuleSet, default rul408), the
// header with its serial number, the user lines (as last written into block 04), the slider lines
// (as last set, kept within each slider's limits), knee angle and load, zero setting, stand mode,
// the flags, and dump frames (battery and a steady gait) while dumping. Spoken to as the
// Bluetooth dongle (text lines, the DTR pulse), it is the dongle with the knee behind it: it
// echoes each command and answers LIST, SET BT AUTH, INQUIRY (the knee as the one device found),
// NAME, CALL (the link, then bionic_link and data mode), SELECT, CLOSE, RESET and IC; the knee is
// reached through it only over its link in data mode.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.PETS.OBDeviceRemoting.OBCommPort;

namespace DataStation.Stubs
{
	public class KneeDeviceStandIn : OBBinStreamController
	{
		/// <summary>Ruleset name (device type) that the stand-in answers from its next connect on.</summary>
		public static string RuleSet = DeviceLinkStandIn.Setting("KneeDeviceStandInRuleSet") ?? "rul408";

		private static readonly string[] sliderNames = { "SF", "SE", "SwE", "BF", "ID", "BF3rd", "ID3rd", "P8", "P9", "ISF", "KAT", "DF", "P13", "SFT", "MTHL" };
		private readonly byte[] memory = new byte[0x10000];
		private readonly int[] value = new int[15], min = new int[15], max = new int[15];
		private readonly Queue<byte[]> replies = new Queue<byte[]>();
		private readonly Stopwatch clock = Stopwatch.StartNew();
		private int blockPointer, sample, standMode, flags = 1, mode = 1;
		private bool dumping, dongle, link, dataMode;
		private long nextDump;

		public KneeDeviceStandIn()
		{
			memory[0x0204] = 0x01;
			for (int i = 0; i < 15; i++)
			{
				min[i] = 0;
				max[i] = 100;
				value[i] = 50;
			}
			min[14] = 130;
			max[14] = 250;
			value[14] = 200;
			SetUser("ServiceUser");
		}

		/// <summary>Mode the device runs in (1, 2 or 3), as the last mode switch set it.</summary>
		public int Mode
		{
			get { return mode; }
		}

		protected override void OnStart()
		{
			// The ruleset name ends at its pointer (0x0204/0x0205) + 0x1ff, behind a 0 byte.
			byte[] name = Encoding.ASCII.GetBytes(RuleSet);
			memory[0x0100 + 0x1ff - name.Length] = 0;
			Array.Copy(name, 0, memory, 0x0100 + 0x1ff - name.Length + 1, name.Length);
		}

		protected override void OnStop() { }
		protected override void OnSuspend() { }
		/// <summary>The line closes: the next connect finds the knee by cable or the dongle anew.</summary>
		protected override void OnInternalClose() { dumping = dongle = link = dataMode = false; }

		protected override bool OnReceiveStatusInfo(out object statusInfo)
		{
			statusInfo = null;
			return false;
		}

		/// <summary>The knee hears the line: by cable, or through the dongle's link in data mode.</summary>
		private bool KneeReached
		{
			get { return !dongle || link && dataMode; }
		}

		protected override bool OnReceiveBytes(out byte[] bytes, out uint uiSize)
		{
			lock (replies)
			{
				if (replies.Count == 0 && dumping && KneeReached && clock.ElapsedMilliseconds >= nextDump)
				{
					nextDump = clock.ElapsedMilliseconds + 20;
					replies.Enqueue(Encoding.ASCII.GetBytes("\n" + DumpFrame() + "\r"));
				}
				bytes = replies.Count > 0 ? replies.Dequeue() : null;
			}
			uiSize = bytes == null ? 0 : (uint)bytes.Length;
			return bytes != null;
		}

		/// <summary>
		/// A dongle command (a text line, or the DTR line), or a knee command: its length digit,
		/// the command and the 8-bit sum of both.
		/// </summary>
		public override void OnSendBytes(byte[] bytes, uint uiSize, object info)
		{
			string text = Encoding.GetEncoding("iso-8859-1").GetString(bytes, 0, (int)uiSize);
			if (info is DTRCtrlCmdTag || info is RTSCtrlCmdTag)
			{
				// The dongle's DTR pulse (low, then high) switches it to command mode; its prompt
				// starts on a line of its own.
				if (info is DTRCtrlCmdTag && bytes[0] == 0x01)
				{
					dongle = true;
					dataMode = false;
					Reply("\r\nREADY.\r\n");
				}
				return;
			}
			if (!dataMode && text.EndsWith("\r\n"))
			{
				dongle = true;
				Reply(text);
				Reply(DongleAnswer(text.Trim()));
				return;
			}
			if (!KneeReached)
			{
				return;
			}
			byte sum = 0;
			for (int i = 0; i < uiSize - 1; i++)
			{
				sum += bytes[i];
			}
			if (uiSize < 3 || bytes[uiSize - 1] != sum || bytes[0] - '0' != uiSize - 1)
			{
				return;
			}
			Reply(Answer(text.Substring(1, (int)uiSize - 2)));
		}

		private void Reply(string reply)
		{
			if (reply != null)
			{
				lock (replies)
				{
					replies.Enqueue(Encoding.GetEncoding("iso-8859-1").GetBytes(reply));
				}
			}
		}

		/// <summary>The dongle's address of the knee: its serial number at the end.</summary>
		private string Address
		{
			get { return "00:07:80:00:" + (Serial / 256).ToString("x2") + ":" + (Serial % 256).ToString("x2"); }
		}

		/// <summary>The dongle's answer to a command (after its echo), lines ending CR LF.</summary>
		private string DongleAnswer(string cmd)
		{
			string[] word = cmd.Split(' ');
			switch (word[0])
			{
				case "LIST":
					return link ? "LIST 1\r\nLIST 0 CONNECTED RFCOMM 668 0 0 3 8d 8d " + Address + " 1 OUTGOING\r\n" : "LIST 0\r\n";
				case "SET":
				case "IC":
					return null;
				case "INQUIRY":
					return "INQUIRY_PARTIAL " + Address + " 001f00\r\nINQUIRY 1\r\nINQUIRY " + Address + " 001f00\r\n";
				case "NAME":
					return word[1] == Address ? "NAME " + Address + " \"BionicLink " + Serial.ToString("000000") + "\"\r\n" : "NAME ERROR 0x104 " + word[1] + " HCI_ERROR_PAGE_TIMEOUT\r\n";
				case "CALL":
					link = dataMode = word[1] == Address;
					return "CALL 0\r\n" + (link ? "CONNECT 0 RFCOMM 1 " + Address + "\r\nbionic_link" : "NO CARRIER 0 ERROR 406 RFC_CONNECTION_FAILED\r\n");
				case "SELECT":
					dataMode = link;
					return null;
				case "CLOSE":
					bool wasLinked = link;
					link = false;
					return wasLinked ? "NO CARRIER 0 ERROR 0\r\n" : null;
				case "RESET":
					link = false;
					return "READY.\r\n";
			}
			return "SYNTAX ERROR\r\n";
		}

		/// <summary>
		/// Dumping goes on while start-dump commands come (they replace the alive requests); any
		/// other command ends it.
		/// </summary>
		private string Answer(string cmd)
		{
			dumping = cmd == "\x1b";
			switch (cmd.Substring(0, 1))
			{
				case "v": return "\nV:CP62" + Serial.ToString("0000") + "\r";
				case "q":
				case "\x1b":
				case "y": return null;
				case "h": if (cmd.Length > 1) standMode = cmd[1] - '0'; return Frame(standMode.ToString());
				case "l": if (cmd.Length > 1) flags = Hex(cmd.Substring(1, 2)); return Frame("0000" + flags.ToString("X2"));
			}
			switch (cmd.Substring(0, 2))
			{
				case "ro": return Frame(string.Format("{0:X2} {1:X2}", 0x10, 0x80));
				case "rh": return Frame("00 43\r\n01 50\r\n1E " + (Serial / 256).ToString("X2") + "\r\n1F " + (Serial % 256).ToString("X2"));
				case "rp": return Frame(UserLines());
				case "rl": return Frame(SliderLines());
				case "ea": return Frame(cmd.Substring(2, 4).ToUpper() + " " + memory[Hex(cmd.Substring(2, 4))].ToString("X2"));
				case "eo": return Frame("0101");
				case "eh": return Frame(cmd.Substring(2));
				case "el":
					int nr = Hex(cmd.Substring(2, 2)) - 1;
					value[nr] = Math.Max(min[nr], Math.Min(max[nr], Hex(cmd.Substring(4, 2))));
					return Frame(string.Format("{0:X2} {1:X2}", nr + 1, value[nr]));
				case "er": mode = cmd[5] == '8' ? 2 : cmd[5] == 'f' ? 3 : 1; return null;
				case "eb": blockPointer = Hex(cmd.Substring(4, 2)) * 0x100; return cmd.EndsWith("ff") ? "\nFF" : "\n0" + cmd.Substring(2).ToUpper() + " 0";
				case "ew": memory[blockPointer] = (byte)Hex(cmd.Substring(4, 2)); return "\n0" + blockPointer.ToString("X4") + " 0";
				case "b+": blockPointer++; return "\n0" + blockPointer.ToString("X4") + " 0";
			}
			return Frame("Err");
		}

		private int Serial
		{
			get { return 300; }
		}

		private static string Frame(string text)
		{
			return "\n" + text + "\r\n\r";
		}

		private static int Hex(string text)
		{
			return int.Parse(text, System.Globalization.NumberStyles.HexNumber);
		}

		/// <summary>Writes the user record of block 04 as BackgroundEditor does.</summary>
		private void SetUser(string user)
		{
			memory[0x0400 + 10] = 1;
			memory[0x0400 + 11] = (byte)user.Length;
			Encoding.ASCII.GetBytes(user).CopyTo(memory, 0x0400 + 12);
		}

		/// <summary>Ten lines of the password area, then the first user line of block 04.</summary>
		private string UserLines()
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < 10; i++)
			{
				text.Append(i.ToString("X2") + " 00\r\n");
			}
			text.Append("0A 01 ");
			for (int i = 0; i < memory[0x0400 + 11]; i++)
			{
				text.Append((char)memory[0x0400 + 12 + i]).Append(',');
			}
			return text.ToString();
		}

		/// <summary>
		/// The count (high byte at 0, low byte at 5), count + 1 more header rows of ten characters,
		/// then one line a slider: number, value, minimum, maximum, step, name, mode tags. The
		/// second mode's sliders are BasicFlexion (4) and IncreasedDamping (5), tagged "*2"; the
		/// third mode's (6, 7) end their names with "3rd".
		/// </summary>
		private string SliderLines()
		{
			StringBuilder text = new StringBuilder("00   0F \r\n");
			for (int i = 0; i <= 15; i++)
			{
				text.Append("-- -- --\r\n");
			}
			for (int i = 0; i < 15; i++)
			{
				string name = sliderNames[i];
				string tag = i == 3 || i == 4 ? "*2" : "";
				text.AppendFormat("{0:X2} {1:X2} {2:X2} {3:X2} 01 {4:X2} ", i + 1, value[i], min[i], max[i], name.Length);
				text.Append(Spread(name)).AppendFormat("{0:X2} ", tag.Length).Append(Spread(tag));
				if (i < 14)
				{
					text.Append("\r\n");
				}
			}
			return text.ToString();
		}

		private static string Spread(string text)
		{
			StringBuilder spread = new StringBuilder();
			foreach (char c in text)
			{
				spread.Append(c).Append(',');
			}
			return spread.ToString();
		}

		/// <summary>
		/// One 20 ms sample: 00, rule, knee angle, load, knee velocity, 00, battery, time. The
		/// samples walk a steady step: stance under the load of the MaxToeHeelLoad slider (rule 2),
		/// flexion to 70 and back (rules 3, 4, 5), standing (1).
		/// </summary>
		private string DumpFrame()
		{
			int[] rules = { 2, 2, 2, 2, 2, 2, 3, 4, 5, 5, 5, 1, 1, 1, 1, 1 };
			int[] knee = { 16, 16, 16, 16, 16, 16, 30, 30, 60, 70, 65, 50, 30, 30, 16, 16 };
			int i = sample++ % rules.Length;
			int load = i < 6 ? value[14] : i < 12 ? 100 : 128;
			return string.Format("00{0:X2}{1:X2}{2:X2}6400{3:X2}{4:X2}", rules[i], knee[i], load, 80, i);
		}
	}
}
