/*
 * Frames internal robot messages into serial packages and parses incoming serial bytes back into
 * messages. Outgoing messages enter through vF81TxModeIncomingDataHandler, get a package number
 * and checksum in yaCreatePackage, and go to the serializer; a comport settings request instead
 * reinitialises the serializer's port. Incoming bytes arrive one at a time from the serializer
 * into a state machine that builds a package in the shared _utsRxIntRbtMsg, while a 500 ms timer
 * resets the machine if a package stalls. Completed packages are filtered by sender and package
 * number and passed to the sktF81DtaOut delegate, which must be set before data arrives.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    class clsPacker
    {
        //Events
        private dgtInternalRobotMessageWithPackageNumber _sktF81DtaOut;

        //Pieces and parts
        private ReceiverState gucRcvPkg_RcvStm;
        /// <summary>
        /// Checksum byte as received; it is only added into gucChkSum, not compared on its own.
        /// </summary>
        private byte _yRxdCsm;
        /// <summary>
        /// Data bytes received so far for the current package, compared with yMsgLen to know when
        /// the data ends.
        /// </summary>
        private byte _yDtaCnt;
        /// <summary>
        /// Package number of the last received package, checked against _yTxPkgNum + 1.
        /// </summary>
        private byte _yRxPkgNum;
        private byte gucRcvPkg_RxdBufIdx;
        private readonly clsSerializer _ser;
        /// <summary>
        /// Running byte sum of the current package from STX through ETX, wrapping modulo 256.
        /// </summary>
        private byte gucChkSum;
        private readonly System.Timers.Timer _tmrF81RcvPkgTmo;
        /// <summary>
        /// Message under construction; its fields are overwritten byte by byte, so it is only
        /// complete once the scanner returns true.
        /// </summary>
        private stuIrm _utsRxIntRbtMsg;

        //Identifier
        private byte _yComNwa;
        private byte _yRbtNwa;

        //Counters
        private bool _bCalFrmSim;
        /// <summary>
        /// Starts at 254 so that adding the step of 2 wraps the first sent package number to 0 (254
        /// + 2 = 256, which is 0 as a byte).
        /// </summary>
        private byte _yTxPkgNum = 254;
        /// <summary>
        /// Battery-low detections left before the next alarm is reported; 0 means the next
        /// detection reports at once.
        /// </summary>
        private int _iBatLowMsgCtn;

        /// <summary>
        /// Sets up the 500 ms stall timer, which is not started until a package begins, and hooks
        /// the serializer's byte output last, after the receiver state is set.
        /// </summary>
        public clsPacker(byte yComNwa, byte yRbtNwa, bool bCalFrmSim)
        {
            _yComNwa = yComNwa;
            _yRbtNwa = yRbtNwa;
            _bCalFrmSim = bCalFrmSim;
            _ser = new clsSerializer();
            _tmrF81RcvPkgTmo = new System.Timers.Timer();
            _tmrF81RcvPkgTmo.Interval = 500;
            _tmrF81RcvPkgTmo.Elapsed += evtReceivePackageTimeoutHandler;

            gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
            Reset();

            _ser.rxDtaOutSkt = vF81RxModeIncomingDataHandler;
        }

        public dgtInternalRobotMessageWithPackageNumber sktF81DtaOut
        {
            set { _sktF81DtaOut = value; }
        }

        /// <summary>
        /// Handles one incoming byte: it returns early until the scanner reports a complete,
        /// checksum-valid package, then routes that package.
        /// </summary>
        private void vF81RxModeIncomingDataHandler(byte yRxChr)
        {
            bool? bStatus;

            // null means the package is still being assembled or the byte was ignored, false a
            // checksum mismatch; both end here.
            bStatus = bF81RxDataScannerLookingForValidPackage(yRxChr);
            if (bStatus == null) return;
            if (bStatus == false) return;

            // Sender and address of 255 mark the 'V','L' battery-low sequence; a real package
            // carrying both as 255 is treated the same way.
            if (_utsRxIntRbtMsg.yTgmSdr == 255 && _utsRxIntRbtMsg.yTgmAds == 255)
            {
                // Reports on the first detection and then every iBatLowSeqMsgDetCntForErrRpt-th
                // one: with a count of 3 the counter goes to 2, 1, 0 on the first three detections
                // and the fourth reports again. The alarm is sent with package number 0.
                if (_iBatLowMsgCtn == 0)
                {
                    var utsMsg = new stuIrm();
                    utsMsg.eMsgTyp = enuXrmTyp.Robot;
                    utsMsg.eMsgCmd = enuXrmCmd.RobotLowBatteryAlarm;
                    vF81RxModeOutgoingDataHandler(utsMsg, 0);
                    _iBatLowMsgCtn = cstProgrammer.iBatLowSeqMsgDetCntForErrRpt;
                }

                _iBatLowMsgCtn--;
                return;
            }

            // Drop the message if it came from the computer itself
            if (_utsRxIntRbtMsg.yTgmSdr == _yComNwa) return;

            // Accept only the package from the designated robot
            if (_utsRxIntRbtMsg.yTgmSdr != _yRbtNwa) return;

            // Discard because out of order && not a robot message
            if (_yRxPkgNum != (byte)(_yTxPkgNum + 1))
            {
                if (_utsRxIntRbtMsg.eMsgTyp == enuXrmTyp.Robot)
                {
                    switch (_utsRxIntRbtMsg.eMsgCmd)
                    {
                        case enuXrmCmd.RobotAwakeReport:break;
                        case enuXrmCmd.RobotNumberSpeakMessage: break;
                    }
                }
                else
                {
                    return;
                }

                
            }

            vF81RxModeOutgoingDataHandler(_utsRxIntRbtMsg, _yRxPkgNum);
        }

        /// <summary>
        /// Hands a message to the sink delegate and pumps the Windows message queue; yPkgNum is not
        /// forwarded to the sink.
        /// </summary>
        private void vF81RxModeOutgoingDataHandler(stuIrm utsIntRbtMsg, byte yPkgNum)
        {
            if (_sktF81DtaOut != null)
            {
                _sktF81DtaOut(utsIntRbtMsg);
                Application.DoEvents();
                return;
            }
            throw new Exception("Serializer, Data received socket, no plug detected");
        }

        /// <summary>
        /// Decodes seven bytes: port number, baud low byte, baud high byte, data bits, then the
        /// StopBits, Parity and Handshake enum values. Example: 3, 0x80, 0x25, 8, 1, 0, 0 gives
        /// COM3, 9600 baud (0x2580), 8 data bits, StopBits.One, Parity.None, Handshake.None. Baud
        /// is limited to 65535, and fewer than seven bytes throws IndexOutOfRangeException.
        /// </summary>
        private static stuComportSettings utsConvertSevenBytesArrayToComportSettings(byte[] yaCps)
        {
            stuComportSettings utsComportSettings = new stuComportSettings();
            utsComportSettings.sPortName = @"COM" + Convert.ToString(yaCps[0]);
            utsComportSettings.iBaudRate = yaCps[1];
            utsComportSettings.iBaudRate += (yaCps[2] << 8);
            utsComportSettings.iDataBits = yaCps[3];
            utsComportSettings.eStopBits = (StopBits)yaCps[4];
            utsComportSettings.eParity = (Parity)yaCps[5];
            utsComportSettings.eHandshake = (Handshake)yaCps[6];
            return utsComportSettings;
        }

        /// <summary>
        /// A System message with the comport settings request reinitialises the serializer's port
        /// from its data and is not sent; other System commands are ignored. Every non-System
        /// message is numbered, packed and transmitted.
        /// </summary>
        public void vF81TxModeIncomingDataHandler(stuIrm utsIrm)
        {
            switch (utsIrm.eMsgTyp)
            {
                case enuXrmTyp.System:
                    switch (utsIrm.eMsgCmd)
                    {
                        case enuXrmCmd.SystemComportSettingsRequest:
                            _ser.vF91InitSerialPort(utsConvertSevenBytesArrayToComportSettings(utsIrm.yaMsgDta));
                            break;
                    }
                    break;
                default:
                    vF81TxModeOutgoingDataHandler(yaHandleConvertingInternalRobotMessageToPackage(utsIrm));
                    break;
            }
        }

        private void vF81TxModeOutgoingDataHandler(byte[] yaTxPkg)
        {
            _ser.vF91TxModeIncomingDataHandler(yaTxPkg);
            Application.DoEvents();
        }

        /// <summary>
        /// Copies the first Marshal.SizeOf bytes of the array into unmanaged memory and reads them
        /// back as a new instance of objReqStu's type, replacing the caller's object through ref;
        /// the array must hold at least that many bytes.
        /// </summary>
        private static void vConvertByteArrayToStructure(byte[] yaReqArr, ref object objReqStu)
        {
            // Get the structure size
            int iTgmSize = Marshal.SizeOf(objReqStu);

            // Allocate some geastly memory
            IntPtr pReq = Marshal.AllocHGlobal(iTgmSize);

            // Copy from the byte array set to the space allocated for the struct
            Marshal.Copy(yaReqArr, 0, pReq, iTgmSize);
            objReqStu = Marshal.PtrToStructure(pReq, objReqStu.GetType());

            Marshal.FreeHGlobal(pReq);
        }

        /// <summary>
        /// Drops any partly received package by returning the scanner to waiting for STX; the stall
        /// timer is left as it is.
        /// </summary>
        public void Reset()
        {
            gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
        }

        /// <summary>
        /// Returns true for a complete package whose checksum holds or for the battery-low 'V','L'
        /// pair, false for a checksum mismatch or unknown state, and null otherwise. Package
        /// layout: STX (2), package number, sender, address, message number, type, command, length,
        /// data, state byte, checksum, ETX (3).
        /// </summary>
        private bool? bF81RxDataScannerLookingForValidPackage(byte ucRcvChr)
        {
            switch (gucRcvPkg_RcvStm)
            {
                case ReceiverState.RCV_STE_WFR_PKG_STX:
                    if (ucRcvChr == 2)
                    {
                        gucChkSum = 0;
                        gucChkSum += ucRcvChr;
                        // A package that stalls for more than 500 ms is dropped by the timeout
                        // handler. Stopped first, so a timer still running restarts its 500 ms.
                        _tmrF81RcvPkgTmo.Stop();
                        _tmrF81RcvPkgTmo.Start();
                        Application.DoEvents();
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_NUM;
                        break;
                    }
                    // A 'V' outside a package starts the battery-low sequence; the machine then
                    // waits for 'L', ignoring other bytes until the timer resets it.
                    if (ucRcvChr == 'V') // Battery low VLL
                    {
                        _tmrF81RcvPkgTmo.Stop();
                        _tmrF81RcvPkgTmo.Start();
                        _utsRxIntRbtMsg.yTgmSdr = 255;
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_VLL;
                        break;
                    }
                    break;

                case ReceiverState.RCV_STE_WFR_PKG_VLL:
                    // The timer started at 'V' is not stopped here, so unless another 'V' comes
                    // within 500 ms the timeout clears _iBatLowMsgCtn.
                    if (ucRcvChr == 'L')
                    {
                        _utsRxIntRbtMsg.yTgmAds = 255;
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                        return true;
                    }
                    break;

                case ReceiverState.RCV_STE_WFR_PKG_NUM:
                    _yRxPkgNum = ucRcvChr;
                    gucChkSum += _yRxPkgNum;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PMS_SDR;
                    break;

                case ReceiverState.RCV_STE_WFR_PMS_SDR:
                    _utsRxIntRbtMsg.yTgmSdr = ucRcvChr;
                    gucChkSum += _utsRxIntRbtMsg.yTgmSdr;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PMS_ADS;
                    break;

                case ReceiverState.RCV_STE_WFR_PMS_ADS:
                    _utsRxIntRbtMsg.yTgmAds = ucRcvChr;
                    gucChkSum += _utsRxIntRbtMsg.yTgmAds;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_MSG_NUM;
                    break;

                case ReceiverState.RCV_STE_WFR_MSG_NUM:
                    _utsRxIntRbtMsg.yMsgNum = ucRcvChr;
                    gucChkSum += _utsRxIntRbtMsg.yMsgNum;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_MSG_TYP;
                    break;

                case ReceiverState.RCV_STE_WFR_MSG_TYP:
                    _utsRxIntRbtMsg.eMsgTyp = (enuXrmTyp)ucRcvChr;
                    gucChkSum += (byte)_utsRxIntRbtMsg.eMsgTyp;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_MSG_CMD;
                    break;

                case ReceiverState.RCV_STE_WFR_MSG_CMD:
                    _utsRxIntRbtMsg.eMsgCmd = (enuXrmCmd)ucRcvChr;
                    gucChkSum += (byte)_utsRxIntRbtMsg.eMsgCmd;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_MSG_LEN;
                    break;

                case ReceiverState.RCV_STE_WFR_MSG_LEN:
                    _utsRxIntRbtMsg.yMsgLen = ucRcvChr;
                    gucChkSum += _utsRxIntRbtMsg.yMsgLen;
                    // A zero length skips the data state and goes straight to the state byte.
                    if (_utsRxIntRbtMsg.yMsgLen == 0)
                    {
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_RPG_STE;
                    }
                    else
                    {
                        _yDtaCnt = 0;
                        gucRcvPkg_RxdBufIdx = 0;
                        _utsRxIntRbtMsg.yaMsgDta = new byte[_utsRxIntRbtMsg.yMsgLen];
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_MSG_DTA;
                    }
                    break;

                case ReceiverState.RCV_STE_WFR_MSG_DTA:
                    if (gucRcvPkg_RxdBufIdx == _utsRxIntRbtMsg.yaMsgDta.Length)
                    {
                        clsErrorMessage.vShowUserErrorMessage("Packer: Received data exceeds allocated message data space");
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                        break;
                    }
                    _utsRxIntRbtMsg.yaMsgDta[gucRcvPkg_RxdBufIdx] = ucRcvChr;
                    gucChkSum += _utsRxIntRbtMsg.yaMsgDta[gucRcvPkg_RxdBufIdx];
                    _yDtaCnt++;
                    // With yMsgLen 3, bytes go to indexes 0, 1 and 2, and the third byte moves on
                    // to the state byte, so the index never passes the last slot.
                    if (_yDtaCnt == _utsRxIntRbtMsg.yMsgLen)
                    {
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_RPG_STE;
                    }
                    else
                    {
                        gucRcvPkg_RxdBufIdx++;
                    }
                    break;

                case ReceiverState.RCV_STE_WFR_RPG_STE:
                    // Upper three bits are the power-up state and lower five the page state, e.g.
                    // 0x45 gives 2 and 5.
                    _utsRxIntRbtMsg.eRbtPwuSte = (enuRbtPwuStmSte)(ucRcvChr >> 5);
                    _utsRxIntRbtMsg.eRbtPgeSte = (enuRbtPgeStmSte)(ucRcvChr & 0x1F);
                    gucChkSum += ucRcvChr;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_CHK;
                    break;

                case ReceiverState.RCV_STE_WFR_PKG_CHK:
                    _yRxdCsm = ucRcvChr;
                    gucChkSum += _yRxdCsm;
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_ETX;
                    break;

                case ReceiverState.RCV_STE_WFR_PKG_ETX:
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                    // Any byte other than ETX here drops the package and returns null, with the
                    // timer still running.
                    if (ucRcvChr == 3)
                    {
                        _tmrF81RcvPkgTmo.Stop();
                        gucChkSum += ucRcvChr;
                        // The sum of all bytes from STX through ETX, checksum included, must equal
                        // 0xAA modulo 256; yaCreatePackage chooses the checksum byte so that this
                        // holds.
                        if ((gucChkSum & 255) != clsUnPackerConstants.yChkSumCmpByt)
                        {
                            gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                            return false;
                        }
                        gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                        return true;
                    }
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                    break;

                default:
                    MessageBox.Show(@"Programming error: Unknown receiver state = " + gucRcvPkg_RcvStm);
                    gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
                    return false;
            }
            return null;
        }

        /// <summary>
        /// Fires 500 ms after the last start if no ETX stopped the timer; it abandons the package
        /// and clears the battery-low counter so the next detection reports at once.
        /// </summary>
        private void evtReceivePackageTimeoutHandler(object sender, System.EventArgs e)
        {
            _tmrF81RcvPkgTmo.Stop();
            _iBatLowMsgCtn = 0;
            gucRcvPkg_RcvStm = ReceiverState.RCV_STE_WFR_PKG_STX;
        }

        /// <summary>
        /// Builds 11 + yMsgLen bytes: eight header bytes through the length, the data, the state
        /// byte, checksum and ETX. The buffer is sized from yMsgLen while the length byte and copy
        /// use yaMsgDta.Length, so the two must agree, with null data needing yMsgLen 0.
        /// </summary>
        public byte[] yaCreatePackage(stuIrm utsIntRbtMsg, byte yPkgNum)
        {
            var iPkgBufLen = 11 + utsIntRbtMsg.yMsgLen;
            int i;
            var yTxBuf = new byte[iPkgBufLen];
            byte yCsm;


            yTxBuf[0] = 2;
            yTxBuf[1] = yPkgNum;
            yTxBuf[2] = utsIntRbtMsg.yTgmSdr;
            yTxBuf[3] = utsIntRbtMsg.yTgmAds;
            yTxBuf[4] = utsIntRbtMsg.yMsgNum;
            yTxBuf[5] = (byte) utsIntRbtMsg.eMsgTyp;
            yTxBuf[6] = (byte) utsIntRbtMsg.eMsgCmd;

            i = 8;
            if (utsIntRbtMsg.yaMsgDta == null)
            {
                yTxBuf[7] = 0;
            }
            else
            {
                yTxBuf[7] = (byte) utsIntRbtMsg.yaMsgDta.Length; 
                while (i < 8 + utsIntRbtMsg.yaMsgDta.Length)
                {
                    yTxBuf[i] = utsIntRbtMsg.yaMsgDta[i - 8];
                    i++;
                }
            }
            yTxBuf[i++] = (byte) ((byte) utsIntRbtMsg.eRbtPwuSte << 5 | (byte) utsIntRbtMsg.eRbtPgeSte);

            // The checksum slot is 0 while summing, so it does not count itself.
            yTxBuf[i] = 0;
            yTxBuf[++i] = 3;

            yCsm = 0;
            i = 0;
            while (i < iPkgBufLen)
            {
                yCsm += yTxBuf[i];
                i++;
            }
            // Example: if the other bytes sum to 0x30, the checksum is 0xAA - 0x30 = 0x7A and the
            // whole package sums to 0xAA, as the receiver checks.
            yTxBuf[iPkgBufLen - 2] = (byte)(clsUnPackerConstants.yChkSumCmpByt - yCsm); 

            return yTxBuf;
        }

        /// <summary>
        /// Each call advances _yTxPkgNum by 2 before packing, so successive packages are numbered
        /// 0, 2, 4 and wrap after 254 back to 0.
        /// </summary>
        public byte[] yaHandleConvertingInternalRobotMessageToPackage(stuIrm utsIntRbtMsg)
        {
            const int PKG_NUM_STEP = 2;  // Header pkg number for receive to transmit must have difference of two numbers to be accepted by robot

            _yTxPkgNum += PKG_NUM_STEP;

            return yaCreatePackage(utsIntRbtMsg, _yTxPkgNum);
        }

        private static readonly object objLoc = new object();
    }
}
