/*
 * Splits the dongle's byte stream into text lines ending in CR LF and hands each finished buffer
 * to the parent channel as a DongleProtocolEvent. Status info is forwarded as a
 * DongleStatusInfoProtocolEvent. Outgoing text is ISO-8859-1 encoded, with Send adding CR LF and
 * SendTransparent sending it as is.
 */
using System;
using System.Text;
using System.IO;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    internal class OBBluetoothProtocol : Protocol
    {
        public const string BLUETOOTHPROTOCOLNAME = "BLUETOTHPROTOCOL";
        private const int MAX_PROT_SIZE_DEVICE_SEARCH = 4096;
        private const int MAX_PROT_SIZE_CONNECTED = 4096;

        protected int protocolCount;

        protected BufferProtocolItem buffer;
       
        protected int state;

        public OBBluetoothProtocol()
            : base()
        {
            Name = BLUETOOTHPROTOCOLNAME;

            maxProtSizeDeviceSearch = MAX_PROT_SIZE_DEVICE_SEARCH;
            maxProtSizeConnected = MAX_PROT_SIZE_CONNECTED;

            buffer = new BufferProtocolItem();

            resetList();

            buffer.BufferSize = MaxProtSizeConnected;
        }

        public override void ResetReceiving()
        {
            base.ResetReceiving();
            // Returns the line parser to waiting for the first byte of a new line.
            state = 0;
        }

        public override void OnStatusInfoReceived(object statusInfo)
        {
            DongleStatusInfoProtocolEvent ev = new DongleStatusInfoProtocolEvent(Parent, this, statusInfo);
            Parent.StatusInfoReceived(ev);
        }

        public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
        {
            // A disabled protocol ignores the byte and keeps its parse state.
            if (!Enabled)
                return StreamControl.NoAction;

            StreamControl sc = StreamControl.NoAction;
            
            // State 0 waits for a line's first byte, 1 collects bytes until CR, 2 follows a CR,
            // and 3 means the line is complete. For example, O, K, CR, LF moves 0 to 1, stays at
            // 1, goes to 2, then reaches 3 and returns FrameOk.
            switch(state)
            {
                case 0: 
                    buffer.Receive(data);
                    state = 1;
                    sc = StreamControl.FrameStart;
                    if (data == 0x0d)   //<CR> 
                    {
                      state = 2;
                    }
                    break;

                case 1:
                    buffer.Receive(data);
                    if (data == 0x0d)   //<CR>
                    {
                      state = 2;
                    }
                    break;

                // After a CR only LF ends the line: another CR keeps waiting for LF, and any other
                // byte resumes collecting, so a lone CR stays inside the line.
                case 2:
                    buffer.Receive(data);
                    if (data == 0x0a)   //<LF>
                    {
                      state = 3;
                      sc = StreamControl.FrameOk;
                    }
                    else
                    if (data == 0x0d)   //-- additionally accept another <CR>--keybyte 0x0D = 13!
                      state = 2;
                    else state = 1;
                    break;
            }
            // check secial case ... string "bionic_link" does not have CR LF at the end
            if (buffer.Length == 11)
            {
                // This check runs after every byte; once exactly 11 bytes are buffered and they
                // read bionic_link, CR LF is appended and the line completes.
                MemoryStream dataStream = buffer.Buffer;
                BinaryReader reader = new BinaryReader(dataStream);
                reader.BaseStream.Position = 0;
                string str = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(reader.ReadBytes(buffer.Length));

                if (str == "bionic_link")
                {
                    // The return value keeps whatever the switch set, so FrameOk is not returned
                    // on this path.
                    buffer.Receive(0x0d);//<CR>
                    buffer.Receive(0x0a);//<LF>
                    state = 3;
                }
            }

            if (state == 3)
            {
                // The event is raised with the shared buffer, then state returns to 0 for the next
                // line.
                ProtocolEvent e = new DongleProtocolEvent(Parent, this , buffer);
                protocolCount++;
                Parent.ProtocolReceived(e);
                state = 0;
            }
            return sc;
        }


        public override void Send(string data, object info)
        {
            string d = data + "\r" + "\n";
            // For example, Send with LIST writes six bytes: L, I, S, T, CR, LF.
            MemoryStream memStr = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memStr);
            writer.Write(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(d));
            Send(0, memStr);
            memStr.Close();
        }

        public void SendTransparent(string cmd)
        {
            MemoryStream memStr = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memStr);
            writer.Write(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(cmd));
            Send(0, memStr);
            memStr.Close();
        }

        protected void resetList()
        {
            ItemsIn.Clear();
            ItemsIn.Add(buffer);
            ItemsOut.Clear();
        }

        private void Send(int iCmd, MemoryStream data)
        {
            MemoryStream dataStr = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(dataStr);

            // GetBuffer can return an array longer than the written data, so only the first Length
            // bytes are copied.
            dataStr.Write(data.GetBuffer(), 0, (int)data.Length);

            writer.Flush();

            base.OnSend(dataStr, new MELTAZA.PETS.OBDeviceRemoting.OBCommPort.CmdTag());
            
            dataStr.Close();
        }
    }
}
