using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Serializer class.
    /// </summary>
    internal class clsSerializer
    {
        private SerialPort _oSerPor = new SerialPort();
        private dgtSingleCharacterSocket _rxDtaOutSkt;

        public clsSerializer()
        {
            _oSerPor = new SerialPort();
        }

		/// <summary>
		/// RX mode data output socket plug.
		/// </summary>
        public dgtSingleCharacterSocket rxDtaOutSkt
        {
            set
            {
                _rxDtaOutSkt = value;
            }
        }

        // *** interface
        public void vF91RxModeOutgoingDataHandler(byte yRxChr)
        {
            // Bytes arrive on the serial port's event thread, so the plugged delegate runs on that
            // thread, not the UI thread.
            if (_rxDtaOutSkt != null) _rxDtaOutSkt(yRxChr);
            else throw new Exception("Serializer, Data received socket, no plug detected");

        }
        public void vF91TxModeIncomingDataHandler(byte[] yaTxDta)
        {
            vWriteByteArrayDataToDefaultSerialPort(yaTxDta);
        }
        public void OpenDefaultCommunicationChannel()
        {
            if (!_oSerPor.IsOpen)
            {
                try
                {
                    _oSerPor.Open();
                }
                catch
                {
                    // A failure here only shows a message box, so the caller carries on with the
                    // port still closed.
                    MessageBox.Show("Unable to open Comport: " + _oSerPor.PortName +
                        "\nProbably it is occupied by some other running Application...", "Comport error");
                }
            }
        }

        public void vF91InitSerialPort(stuComportSettings portSettings)
        {
            // Port settings can only be changed while the port is closed, so an open port is
            // closed first.
            if (_oSerPor.IsOpen) _oSerPor.Close();

            // Port Name.
            _oSerPor.PortName = portSettings.sPortName;
            // Baud rate.
            _oSerPor.BaudRate = portSettings.iBaudRate;
            // Data bits.
            _oSerPor.DataBits = portSettings.iDataBits;
            // Stop bits.
            _oSerPor.StopBits = portSettings.eStopBits;
            // Parity.
            _oSerPor.Parity = portSettings.eParity;
            // Handshake.
            _oSerPor.Handshake = portSettings.eHandshake;
            // Raise the received event for every single byte so replies are passed on without
            // waiting for a batch.
            _oSerPor.ReceivedBytesThreshold = 1;
            // Hardcoded settings...
            _oSerPor.DtrEnable = true;
            _oSerPor.RtsEnable = true;

            // The handler of an earlier call is removed first, so a port chosen again gets one
            // handler, not one per call.
            _oSerPor.DataReceived -=
                new SerialDataReceivedEventHandler(DataReceivedEventHandler);
            _oSerPor.DataReceived +=
                new SerialDataReceivedEventHandler(DataReceivedEventHandler);

            // Open it; a failure is shown and the port stays closed (thrown, it reached the port
            // selection unhandled and ended the program)
            OpenDefaultCommunicationChannel();
        }

        public void DataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // One event can carry several bytes; draining until BytesToRead is zero keeps later
            // bytes from waiting for another event.
            while (_oSerPor.BytesToRead != 0)
            {
                this.vF91RxModeOutgoingDataHandler((byte)_oSerPor.ReadByte());
            }
        }

        // ***------------------------------------------DATA.....
        private void vWriteByteArrayDataToDefaultSerialPort(byte[] yaTxDta)
        {
            // A port that is not open (none chosen yet, or its opening failed) sends nothing, so the
            // request goes unanswered instead of ending the program on the networker's thread.
            if (!_oSerPor.IsOpen) return;
            _oSerPor.Write(yaTxDta, 0, yaTxDta.Length);
        }

    }
}
