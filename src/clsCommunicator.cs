/*
 * Relays internal robot messages in two directions between the application and a clsNetworker.
 * Messages to send enter through vF61TxModeIncomingDataHandler: some are passed to the network at
 * once, while program messages and network alive requests raise a flag. A background controller
 * thread polls every 10 ms and turns that flag into a send, followed by a wait for the network's
 * time-in or time-out reply. Messages from the network arrive through the plugged delegate and
 * either update local state, end that wait, or go to the rxDtaOutSkt delegate set by the owner. A
 * 10-second timer ends a wait that gets no reply. The flags and stored messages are shared between
 * the calling thread, the timer's thread-pool thread and the controller thread.
 */
using System;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    class clsCommunicator
    {
        // Delegates
        private dgtInternalRobotMessage _rxDtaOutSkt;
        // Class completion typed
        private readonly clsNetworker _nwr;
        // Thread ID's for all threads that are used

        private readonly System.Threading.Thread _thrComCtl;
        private bool _bThrComCtlExi;

        private readonly System.Timers.Timer _tmrF61SysTmsTmr;

        readonly byte _yComNwa;
        readonly byte _yRbtNwa;

        /// <summary>
        /// Last program download request seen in transmit mode; it is null until one arrives and is
        /// only stored here.
        /// </summary>
        stuIrm? _utsTxIrm = null;

        /// <summary>
        /// Last message passed to vF61HandleTxModeIncomingIrmMessages; when the state machine
        /// reaches PrepairRobotTransmitMessage it sends whichever message is stored here.
        /// </summary>
        stuIrm _utsTxModRxIrm;
        stuIrm _utsTxModTxIrm;

        /// <summary>
        /// Last message passed to vF61HandleRxModeIncomingIrmMessages; when a wait ends on a
        /// time-in or time-out, this network message is the one forwarded to the owner.
        /// </summary>
        stuIrm _utsRxModRxIrm;
        stuIrm _utsRxModTxIrm;

        /// <summary>
        /// Written by the controller thread and also by the transmit handler when a reset command
        /// arrives.
        /// </summary>
        private enuComObjStmSte _eComObjSte = enuComObjStmSte.Idle;
        /// <summary>
        /// Previous and latest robot power-up states, shifted on each power-up state change
        /// message.
        /// </summary>
        enuRbtPwuStmSte _eOldRbtPwuSte;
        enuRbtPwuStmSte _eNewRbtPwuSte;

        /// <summary>
        /// Previous and latest program execution states, shifted on each execution state change
        /// message.
        /// </summary>
        private enuRbtPgeStmSte _eOldRbtPgeSte = enuRbtPgeStmSte.Undefined;
        private enuRbtPgeStmSte _eNewRbtPgeSte = enuRbtPgeStmSte.Undefined;




        /// <summary>
        /// Set in transmit mode for program messages and network alive requests; the Idle state
        /// clears it and starts a send.
        /// </summary>
        private bool _bF61SgnTxModTmtDldMsg = false;
        /// <summary>
        /// Set by the timer's elapsed handler when no reply came within 10 seconds.
        /// </summary>
        private bool _bF61SgnRxModTxMsgAckRcvTmoInt = false;
        /// <summary>
        /// Set when the network reports a time-in (the next flag: a time-out) for the message that
        /// was sent.
        /// </summary>
        private bool _bF61SgnRxModTxMsgAckRcvTmiExt = false;
        private bool _bF61SgnRxModTxMsgAckRcvTmoExt = false;
        /// <summary>
        /// Reset to 0 each time Idle starts a send.
        /// </summary>
        private int _iPgmTxRxAckTmoCnt = 0;


        public clsCommunicator(byte yComNwa, byte yRbtNwa)
        {
            _yComNwa = yComNwa;
            _yRbtNwa = yRbtNwa;
            // Both addresses go to the network object, and its receive delegate is plugged to this
            // object, so every message from the network passes through
            // vF61RxModeIncomingDataHandler.
            _nwr = new clsNetworker(_yComNwa, yRbtNwa);

            _nwr.rxDtaOutSkt = new dgtInternalRobotMessage(vF61RxModeIncomingDataHandler);

            // The timer is created disabled; PrepairRobotTransmitMessage starts it, and a time-in,
            // a time-out or its own elapsed handler stops it.
            _tmrF61SysTmsTmr = new System.Timers.Timer();
            _tmrF61SysTmsTmr.Interval = 10000; // Time in milliseconds (10 seconds)
            
            // Elapsed runs on a thread-pool thread, not on the controller thread, so the handler
            // just disables the timer and raises a flag for the state machine to read.
            _tmrF61SysTmsTmr.Elapsed += new System.Timers.ElapsedEventHandler(evtTxMessageTimeoutHandler);
            

            // Create periodical execution of control state machines
            _thrComCtl = new System.Threading.Thread(vCommunicatorControllerThread);
            _thrComCtl.Name = "_thrComCtl";
            // A foreground thread, so the process keeps running until the exit flag is set, for
            // example through vDestructorChain. Cleared before the start, so an exit request made
            // before the thread runs still ends it.
            _bThrComCtlExi = false;
            _thrComCtl.Start();


        }



        // ************************************************************************************************************
        // Communication between communicator and network objects
        // ************************************************************************************************************
        public bool bThrTxIrmExi
        {
            // Writing true makes the controller thread leave its loop after the current pass;
            // there is no getter.
            set { _bThrComCtlExi = value; }
        }

        public enuRbtComSte eRbtComSte
        {
            // Passes through the network object's robot communication state.
            get { return _nwr.eRbtComSte; }
        }



        // Functions that are needed for communciation between network and communicator objects
        delegate void dgtVoidVoid();

        // **************************************************************************
        // Rx Interface handling
        // **************************************************************************

        private void vF61RxModeIncomingDataHandler(stuIrm utsIrm)
        {
            // Signal messages skip the receive handler and go straight to the owner.
            if (utsIrm.eMsgTyp == enuXrmTyp.Signal)
            {
                vF61RxModeOutgoingDataHandler(utsIrm);
                return;
            }
            vF61HandleRxModeIncomingIrmMessages(utsIrm);
        }

        // RX modeoutgoing data handler
        private void vF61RxModeOutgoingDataHandler(stuIrm utsIntRbtMsg)
        {
            // The owner must set rxDtaOutSkt before any message is forwarded; until then every
            // forward throws.
            if (_rxDtaOutSkt != null)
            {
                _rxDtaOutSkt(utsIntRbtMsg);
                Application.DoEvents();
            }
            else
            {
                throw new Exception("Communicator2, Data received socket, no plug detected");
            }
        }

        // **************************************************************************
        // Tx Interface handling
        // **************************************************************************

        public void vF61TxModeIncomingDataHandler(stuIrm utsIrm)
        {
            vF61HandleTxModeIncomingIrmMessages(utsIrm);
        }

        // Tx mode incoming data handler
        public void vF61TxModeOutgoingDataHandler(stuIrm utsIrmDta)
        {
            // Clears an earlier external time-out so that it cannot end the wait for this new
            // send.
            _bF61SgnRxModTxMsgAckRcvTmoExt = false;
            _nwr.vF71TxModeIncomingDataHandler(utsIrmDta);
            Application.DoEvents();
        }


        private void vWaitUntilThreadIsInIdleMode()
        {
            do
            {
            } while (_eComObjSte != enuComObjStmSte.Idle);
        }


        public void vF61HandleRxModeIncomingIrmMessages(stuIrm utsIrm)
        {
            Application.DoEvents();
            // Both copies are kept; the controller thread forwards _utsRxModRxIrm when a wait
            // ends.
            _utsRxModRxIrm = utsIrm;
            // Verzenden uit state machine 00 message door een werkende communicatietake
            _utsRxModTxIrm = utsIrm;

            switch (utsIrm.eMsgTyp)
            {

                case enuXrmTyp.Network:
                    {
                        switch (utsIrm.eMsgCmd)
                        {
                            // A time-in stops the 10-second timer and flags the waiting state
                            // machine; the message itself is forwarded from there, not here.
                            case enuXrmCmd.NetworkExternalMessageTimeinn:
                                _tmrF61SysTmsTmr.Enabled = false;
                                _bF61SgnRxModTxMsgAckRcvTmiExt = true;
                                break;
                            // A time-out does the same with its own flag.
                            case enuXrmCmd.NetworkExternalMessageTimeout:
                                _tmrF61SysTmsTmr.Enabled = false;
                                _bF61SgnRxModTxMsgAckRcvTmoExt = true;
                                break;
                            default:
                                clsSpeakText.vSpeakText("Com13, unhandled," + utsIrm.eMsgTyp + "," + utsIrm.eMsgCmd);
                                break;
                        }
                    }
                    break;


                case enuXrmTyp.Program:
                    {
                        clsSpeakText.vSpeakText("Com6, receive mode, unhandled message, type," + utsIrm.eMsgTyp.ToString() + ", command," + utsIrm.eMsgCmd.ToString());
                    }
                    break;

                case enuXrmTyp.Internal:
                    // Process internal messages
                    switch (utsIrm.eMsgCmd)
                    {
                        // Network time-in and time-out notices are consumed here; nothing is
                        // forwarded for them.
                        case enuXrmCmd.InternalNetworkTimeout:
                            // Execution timeout network interface reset or set to normal operation
                            break;

                        case enuXrmCmd.InternalNetworkTimeinn:
                            // Execution timein network interface reset or set to normal operation
                            break;

                        // Keeps the previous state before storing the new one, then passes the
                        // message on to the owner.
                        case enuXrmCmd.InternalRobotPowerUpStateChangeMessage:
                            _eOldRbtPwuSte = _eNewRbtPwuSte;
                            _eNewRbtPwuSte = utsIrm.eRbtPwuSte;
                            vF61RxModeOutgoingDataHandler(utsIrm);
                            break;

                        // Recorded only; this change is not forwarded to the owner.
                        case enuXrmCmd.InternalRobotProgramExecutionStateChangeMessage:
                            _eOldRbtPgeSte = _eNewRbtPgeSte;
                            _eNewRbtPgeSte = utsIrm.eRbtPgeSte;
                            break;

                        default:
                            vF61RxModeOutgoingDataHandler(utsIrm);
                            break;
                    }
                    break;


                case enuXrmTyp.System:
                    vF61RxModeOutgoingDataHandler(utsIrm);
                    break;


                case enuXrmTyp.Robot:
                    vF61RxModeOutgoingDataHandler(utsIrm);
                    break;



                default:
                    clsSpeakText.vSpeakText("Com8, receive mode, unhandled message,");
                    clsSpeakText.vSpeakInternalRobotMessageTypeAndCommand(utsIrm);

                    break;
            }
        }





        

        // TxHandleIncomingIrmMessages, handle incoming internal robot messages
        public void vF61HandleTxModeIncomingIrmMessages(stuIrm utsIrm)
        {
            
            // Verzenden van 00 message door een werkende communicatietake
            _utsTxModRxIrm = utsIrm;
            _utsTxModTxIrm = utsIrm;

            // No state changes anything here; the only effect is a spoken report when the state is
            // outside these five.
            switch (_eComObjSte)
            {
                case enuComObjStmSte.Idle:
                    break;

                case enuComObjStmSte.DebugIdle:
                    break;

                case enuComObjStmSte.WaitForRobotMessageResponse:
                    break;

                case enuComObjStmSte.WaitForStateMachineAliveRequest:
                    break;

                case enuComObjStmSte.WaitForStateMachineStartSignal:
                    break;

                default:
                    clsSpeakText.vSpeakText("Com61, unhandled state," + _eComObjSte.ToString());
                    break;
            }

            switch (utsIrm.eMsgTyp)
            {
                // Program messages are not sent here; the flag makes the controller thread send
                // the stored copy and wait for a reply.
                case enuXrmTyp.Program:
                    _bF61SgnTxModTmtDldMsg = true;
                    break;

                case enuXrmTyp.Robot:
                    switch (utsIrm.eMsgCmd)
                    {
                        case enuXrmCmd.ProgramDownloadRequest:
                            // Stored in _utsTxIrm only; nothing is sent for a download request
                            // here.
                            _utsTxIrm = utsIrm;
                            break;
                        default:
                            clsSpeakText.vSpeakText("Com51, receive mode, unhandled Internal message, command," + utsIrm.eMsgCmd.ToString());
                            break;
                    }
                    break;

                case enuXrmTyp.Internal:
                    // Every internal message is forwarded to the network after this switch,
                    // including the unhandled ones, which are also spoken.
                    switch (utsIrm.eMsgCmd)
                    {
                        case enuXrmCmd.InternalRobotStateMachineStartRequest:
                            // Send start request to network

                            break;
                        default:
                            clsSpeakText.vSpeakText("Com22, receive mode, unhandled Internal message, command," + utsIrm.eMsgCmd.ToString());
                            break;
                    }
                    vF61TxModeOutgoingDataHandler(utsIrm);
                    break;

                

                case enuXrmTyp.System:
                    switch (utsIrm.eMsgCmd)
                    {
                        // Alive requests and start commands are consumed; an alive response falls
                        // through to the default and is forwarded.
                        case enuXrmCmd.SystemCommunicatorStateMachineAliveRequest:
                            break;

                        case enuXrmCmd.SystemCommunicatorStateMachineAliveResponse:
                            goto default;

                        case enuXrmCmd.SystemCommunicatorStateMachineStartCommand:
                            break;

                        case enuXrmCmd.SystemCommunicatorStateMachineResetCommand:
                            // vCommunicatorStateMachine has no case for this state, so on its next
                            // pass it speaks an unhandled-state report and returns to Idle.
                            _eComObjSte = enuComObjStmSte.InitStateMachineControlledFunctions;
                            break;

                        default:
                            vF61TxModeOutgoingDataHandler(utsIrm);
                            break;
                    }
                    break;


                case enuXrmTyp.Network:
                    switch (utsIrm.eMsgCmd)
                    {
                        // Alive requests are sent through the controller thread with a wait; every
                        // other network command is dropped.
                        case enuXrmCmd.NetworkAliveRequest:
                            _bF61SgnTxModTmtDldMsg = true;
                            goto default;

                        default:
                            break;
                    }
                    break;
                default:
                    clsSpeakText.vSpeakText("Com48, transmit mode, unhandled message, type," + utsIrm.eMsgTyp.ToString() + ", command," + utsIrm.eMsgCmd.ToString());
                    break;
            }
        }



        public void vHandleTxModeProgramMessages(stuIrm utsIrm)
        {
        }



        /// <summary>
        /// Builds a bare message with only type and command set and hands it to the owner.
        /// </summary>
        private void vRxModeSendIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
        {
            stuIrm utsIrm;
            utsIrm = new stuIrm();
            utsIrm.eMsgTyp = eMsgTyp;
            utsIrm.eMsgCmd = eMsgCmd;
            vF61RxModeOutgoingDataHandler(utsIrm);
        }

        /// <summary>
        /// Builds a bare message with only type and command set and hands it to the network.
        /// </summary>
        private void vTxModeSendIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
        {
            stuIrm utsIrm;
            utsIrm = new stuIrm();
            utsIrm.eMsgTyp = eMsgTyp;
            utsIrm.eMsgCmd = eMsgCmd;
            vF61TxModeOutgoingDataHandler(utsIrm);
        }



        /// <summary>
        /// Builds a message with type, command and a length of zero.
        /// </summary>
        private stuIrm utsCreateIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
        {
            stuIrm utsIrm = new stuIrm();
            utsIrm.eMsgTyp = eMsgTyp;
            utsIrm.eMsgCmd = eMsgCmd;
            utsIrm.yMsgLen = 0;
            return utsIrm;
        }

        /// <summary>
        /// The single data byte is the numeric value of eRbtDwlRunSte; the cast keeps only the low
        /// 8 bits, so the enum value must fit in a byte.
        /// </summary>
        private void vRxModeSendRobotUploadRunStateIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd, enuRbtDwlAndRunSts eRbtDwlRunSte)
        {
            stuIrm utsIrm;

            utsIrm = new stuIrm();
            utsIrm.eMsgTyp = eMsgTyp;
            utsIrm.eMsgCmd = eMsgCmd;
            utsIrm.yMsgLen = 1;
            byte[] ya = new byte[1];
            ya[0] = (byte)eRbtDwlRunSte;
            utsIrm.yaMsgDta = ya;


            vF61RxModeOutgoingDataHandler(utsIrm);
        }






        /// <summary>
        /// Runs one state machine step, then sleeps 10 ms, until the exit flag is seen; the flag is
        /// read once per pass.
        /// </summary>
        private void vCommunicatorControllerThread()
        {
            while (!(_bThrComCtlExi))
            {
                vCommunicatorStateMachine();
                System.Threading.Thread.Sleep(10);
            }
        }



        /// <summary>
        /// Example: a Program message sets the download flag; on one pass Idle moves to
        /// PrepairRobotTransmitMessage, on the next that state starts the timer, sends the message
        /// and moves to WaitForRobotMessageResponse. A network time-in then forwards the stored
        /// network message and returns to Idle; with no reply, the timer flag is raised 10 seconds
        /// later and leads to a timeout report.
        /// </summary>
        public void vCommunicatorStateMachine()
        {
            switch (_eComObjSte)
            {
                case enuComObjStmSte.Idle:
                    // No message to send or respond to
                    if (_bF61SgnTxModTmtDldMsg == true)
                    {
                        _bF61SgnTxModTmtDldMsg = false;
                        _iPgmTxRxAckTmoCnt = 0;
                        _eComObjSte = enuComObjStmSte.PrepairRobotTransmitMessage;
                    }
                    break;

                case enuComObjStmSte.PrepairRobotTransmitMessage:
                    {
                        // The timer starts before the send, so the wait is bounded from the moment
                        // the message leaves; the old internal timeout flag is cleared so it
                        // cannot end this wait.
                        _tmrF61SysTmsTmr.Enabled = true;
                        _bF61SgnRxModTxMsgAckRcvTmoInt = false;
                        // Cleared before sending, so a time-in that arrives during the send counts.
                        _bF61SgnRxModTxMsgAckRcvTmiExt = false;
                        vF61TxModeOutgoingDataHandler(_utsTxModRxIrm);
                        _eComObjSte = enuComObjStmSte.WaitForRobotMessageResponse;
                    }
                    break;

                case enuComObjStmSte.WaitForRobotMessageResponse:
                    {
                        // A reply clears both external flags, so neither carries over into the
                        // next send, then the received network message goes to the owner.
                        if (_bF61SgnRxModTxMsgAckRcvTmiExt == true)
                        {
                            _bF61SgnRxModTxMsgAckRcvTmiExt = false;
                            _bF61SgnRxModTxMsgAckRcvTmoExt = false;
                            vF61RxModeOutgoingDataHandler(_utsRxModRxIrm);
                            _eComObjSte = enuComObjStmSte.Idle;
                        }
                        if (_bF61SgnRxModTxMsgAckRcvTmoExt == true)
                        {
                            _bF61SgnRxModTxMsgAckRcvTmoExt = false;
                            _bF61SgnRxModTxMsgAckRcvTmiExt = false;
                            vF61RxModeOutgoingDataHandler(_utsRxModRxIrm);
                            _eComObjSte = enuComObjStmSte.Idle;
                        }
                        else if (_bF61SgnRxModTxMsgAckRcvTmoInt == true)
                        {
                            _bF61SgnRxModTxMsgAckRcvTmoInt = false;
                            if (_iPgmTxRxAckTmoCnt < 0)
                            {
                                _iPgmTxRxAckTmoCnt++;
                                _eComObjSte = enuComObjStmSte.PrepairRobotTransmitMessage;
                            }
                            else
                            {
                                // Reports the missed reply to the owner as a network external
                                // timeout message and returns to Idle without resending.
                                vRxModeSendIrm(enuXrmTyp.Network, enuXrmCmd.NetworkExternalMessageTimeout);
                                _eComObjSte = enuComObjStmSte.Idle;
                            }
                        }
                    }
                    break;

                // Any other state, such as InitStateMachineControlledFunctions set by a reset
                // command, is reported and replaced by Idle.
                default:
                    clsSpeakText.vSpeakText("Com47, unhandled state, machine, state," + _eComObjSte.ToString());
                    _eComObjSte = enuComObjStmSte.Idle;
                    break;
            }
        }



        /// <summary>
        /// Write-only; the receive handlers call whatever delegate is set here at the time of the
        /// call.
        /// </summary>
        public dgtInternalRobotMessage rxDtaOutSkt
        {
            set
            {
                _rxDtaOutSkt = value;
            }
        }



        // Tijd over
        private void evtTxMessageTimeoutHandler(object sender, EventArgs e)
        {
            // Disabling here makes the timer fire once per start, even though a
            // System.Timers.Timer repeats by default.
            _tmrF61SysTmsTmr.Enabled = false;
            _bF61SgnRxModTxMsgAckRcvTmoInt = true;
        }



        public void vTest001()
        {
        }

        /// <summary>
        /// Only asks the controller thread to stop and does not wait for it; the network object's
        /// own chain runs in either case.
        /// </summary>
        public void vDestructorChain()
        {
            if (_thrComCtl.IsAlive)
            {
                _bThrComCtlExi = true;
            }
            _nwr.vDestructorChain();
        }
    }
}
