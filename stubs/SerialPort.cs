// Stand-in for System.IO.Ports.SerialPort on Mono, which never raises DataReceived, throws when
// ReceivedBytesThreshold is set and cannot open a pseudo terminal. Compiled only when not building
// on Windows; in namespace nspEasyAsuro2p0 so that clsSerializer takes it before the real one. It
// opens PortName as a file (the robot stand-in's terminal; "COM9" is relative to the working
// directory), writes what it is given, and a background thread queues what arrives and raises
// DataReceived. The line settings are kept, not applied.
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace nspEasyAsuro2p0
{
    public class SerialPort
    {
        // Reading and writing go through two streams, so the reader thread never shares one
        private FileStream _fsRx, _fsTx;
        private readonly ConcurrentQueue<byte> _queRx = new ConcurrentQueue<byte>();

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Parity Parity { get; set; }
        public Handshake Handshake { get; set; }
        public int ReceivedBytesThreshold { get; set; }
        public bool DtrEnable { get; set; }
        public bool RtsEnable { get; set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public bool IsOpen => _fsTx != null;

        public int BytesToRead => _queRx.Count;

        public void Open()
        {
            _fsTx = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            _fsRx = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            FileStream fs = _fsRx;
            new Thread(() => vReadUntilClosed(fs)) { IsBackground = true, Name = "SerialPort " + PortName }.Start();
        }

        public void Close()
        {
            _fsTx.Dispose();
            _fsRx.Dispose();
            _fsTx = null;
        }

        public int ReadByte()
        {
            return _queRx.TryDequeue(out byte y) ? y : -1;
        }

        public void Write(byte[] yaBuf, int iOfs, int iCnt)
        {
            _fsTx.Write(yaBuf, iOfs, iCnt);
            _fsTx.Flush();
        }

        private void vReadUntilClosed(FileStream fs)
        {
            byte[] yaBuf = new byte[256];
            try
            {
                int iCnt;
                while ((iCnt = fs.Read(yaBuf, 0, yaBuf.Length)) > 0)
                {
                    for (int i = 0; i < iCnt; i++) _queRx.Enqueue(yaBuf[i]);
                    DataReceived?.Invoke(this, null);
                }
            }
            catch (IOException) { }
            catch (System.ObjectDisposedException) { }
        }
    }
}
