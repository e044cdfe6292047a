/*
 * Routes internal robot messages between the UI side and a clsCommunicator, and runs program
 * requests through a state machine on its own thread. Messages coming from the UI enter by the
 * Tx-mode handler: Program requests only set flags, and other types go straight to the
 * communicator. The thread polls every 100 ms. From Idle it takes one pending flag, sends the
 * matching message, then waits for the acknowledge or timeout flag set by the communicator's
 * incoming messages. Results leave through the rxDtaOutSkt delegate, which must be set before
 * anything is sent outward. vDestructorChain ends the loop and passes shutdown to the
 * communicator.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    internal class clsRobotController
    {
        // Private data and code to route messages to form1
        private dgtInternalRobotMessage _rxDtaOutSkt;


        private readonly clsCommunicator _com;

        /// <summary>
        /// The thread reads this exit flag once per loop pass. After it becomes true, the thread
        /// ends when its current pass and sleep finish.
        /// </summary>
        private readonly Thread _thrRbcCtl;
        private bool _bThrRbcCtlExi;

        /// <summary>
        /// These request flags are set by vHandleTxModeIncomingIrmMessages and cleared by Idle when
        /// it takes one. Repeats of one request before Idle runs become a single request.
        /// </summary>
        private bool _bSgnRxModPgmDldReq;
        private bool _bSgnRxModPgmDlrReq;
        private bool _bSgnRxModPgmRunReq;
        private bool _bSgnRxModPgmWrsReq;
        private bool _bSgnRxModPgmRarReq;

        /// <summary>
        /// Holds the program from the last download or download-and-run request. States change its
        /// type and command before sending it.
        /// </summary>
        private stuIrm _utsTxModLstRcvMsg;

        /// <summary>
        /// The acknowledge and timeout flags are set from incoming Network messages and cleared by
        /// the waiting state that reads them, or by Idle.
        /// </summary>
        private bool _bF51SgnRxModTxMsgAckRcvTmi;
        private bool _bF51SgnRxModTxMsgAckRcvTmo;

        /// <summary>
        /// Holds the last incoming message of any type. Waiting states report results by changing
        /// only its type and command, so its other fields come from whatever arrived last.
        /// </summary>
        private stuIrm _utsRxModRxIrm;

        /// <summary>
        /// The handler disables the timer when it fires, so each enable gives one timeout.
        /// </summary>
        private readonly System.Timers.Timer _tmrF51GenDlyTmr;

        private enuRbcStmSte _eRbcStmSte = enuRbcStmSte.Idle;

        private bool _bF51SgnTmrGenDlyTmo;

        public clsRobotController(byte yComNwa, byte yRbtNwa)
        {
            _com = new clsCommunicator(yComNwa, yRbtNwa);

            // The timer starts disabled. The warm-reset path sets the real interval before
            // enabling it.
            _tmrF51GenDlyTmr = new System.Timers.Timer();
            _tmrF51GenDlyTmr.Interval = 1;
            _tmrF51GenDlyTmr.Elapsed += evtF51GeneralDelayTimerTimeoutHandler;

            // Every message from the communicator enters here, on whatever thread the communicator
            // uses to call it.
            _com.rxDtaOutSkt = vF51RxModeIncomingDataHandler;

            // The state machine starts running from construction. Requests can be taken once the
            // thread runs.
            _thrRbcCtl = new Thread(vRobotControllerControllerThread) { Name = "_thrRbcCtl" };
            // Cleared before the start, so an exit request made before the thread runs still ends it.
            _bThrRbcCtlExi = false;
            _thrRbcCtl.Start();
        }
        /// <summary>
        /// The property is write-only. Until it is set, any outgoing message throws in
        /// vF51RxModeOutgoingDataHandler.
        /// </summary>
        public dgtInternalRobotMessage rxDtaOutSkt
        {
            set
            {
                _rxDtaOutSkt = value;
            }
        }

        private void vF51RxModeIncomingDataHandler(stuIrm utsIrm)
        {
            // Signal messages skip local handling and are forwarded as they are.
            if (utsIrm.eMsgTyp == enuXrmTyp.Signal)
            {
                vF51RxModeOutgoingDataHandler(utsIrm);
            }
            else
            {
                vF51HandleRxModeIncomingIrmMessages(utsIrm);
            }
        }

        private void vF51RxModeOutgoingDataHandler(stuIrm utsIntRbtMsg)
        {
            // With no delegate set, the message is not dropped quietly: an exception is thrown.
            if (_rxDtaOutSkt != null)
            {
                _rxDtaOutSkt(utsIntRbtMsg);
                Application.DoEvents(); /* Why I don't know. */
            }
            else
            { throw new Exception("Robot Controller2, Data received socket, no plug detected"); }
        }

        public void vF51TxModeIncomingDataHandler(stuIrm utsIrm)
        {
            vHandleTxModeIncomingIrmMessages(utsIrm);
        }

        public void vF51TxModeOutgoingDataHandler(stuIrm utsIrmDta)
        {
            // Sends the message to the communicator, which handles the transmission.
            _com.vF61TxModeIncomingDataHandler(utsIrmDta);
            Application.DoEvents(); /* Why I don't know. */
        }

        public void vF51HandleRxModeIncomingIrmMessages(stuIrm utsIrm)
        {
            // When bIrmUnh is true, the message is consumed here and not forwarded.
            var bIrmUnh = false;

            // Save the last received message for use by future executed commands
            _utsRxModRxIrm = utsIrm;

            switch (utsIrm.eMsgTyp)
            {
            case enuXrmTyp.Network:
                {
                    switch (utsIrm.eMsgCmd)
                    {
                    case enuXrmCmd.NetworkExternalMessageTimeinn:
                        // The acknowledge and timeout are only flagged here. A waiting state turns
                        // them into a Passed or Failed result.
                        _bF51SgnRxModTxMsgAckRcvTmi = true;
                        bIrmUnh = true;
                        break;
                    case enuXrmCmd.NetworkExternalMessageTimeout:
                        _bF51SgnRxModTxMsgAckRcvTmo = true;
                        bIrmUnh = true;
                        break;
                    default:
                        // Unknown Network commands and all Program messages are spoken and still
                        // forwarded.
                        clsSpeakText.vSpeakText("Rob13, unhandled," + utsIrm.eMsgTyp + "," + utsIrm.eMsgCmd);
                        break;
                    }
                }
                break;
            case enuXrmTyp.Program:
                clsSpeakText.vSpeakText("Rob13, unhandled," + utsIrm.eMsgTyp + "," + utsIrm.eMsgCmd);
                break;
            case enuXrmTyp.Internal:
                switch (utsIrm.eMsgCmd)
                {
                // Power-up, network-timeout and time-inn messages, and message types outside this
                // switch, are forwarded unchanged.
                case enuXrmCmd.InternalRobotPowerUpStateChangeMessage:
                    break;
                case enuXrmCmd.InternalRobotProgramExecutionStateChangeMessage:
                    bIrmUnh = true;
                    break;
                case enuXrmCmd.InternalNetworkTimeout:
                    break;
                case enuXrmCmd.InternalNetworkTimeinn:
                    break;
                // Unknown Internal commands are spoken but not forwarded.
                default:
                    bIrmUnh = true;
                    clsSpeakText.vSpeakText("Rob12, unhandled, Internal," + utsIrm.eMsgCmd);
                    break;
                }
                break;
            }

            if (!bIrmUnh)
            {
                vF51RxModeOutgoingDataHandler(utsIrm);
            }
        }

        /** Check all incoming IRM's, if IRM related to "Mode condition" then 
            * handle locally, otherwise send them to Robot
            */
        public void vHandleTxModeIncomingIrmMessages(stuIrm utsIrm)
        {
            // Program commands other than the five requests are dropped. All other message types
            // go straight to the communicator.
            switch (utsIrm.eMsgTyp)
            {
            case enuXrmTyp.Program:
                {
                    switch (utsIrm.eMsgCmd)
                    {
                    // Kept so the state machine can send the program later; only the two requests
                    // that carry it are stored, so a later message cannot replace it.
                    case enuXrmCmd.ProgramDownloadRequest:
                        _utsTxModLstRcvMsg = utsIrm;
                        _bSgnRxModPgmDldReq = true;
                        break;
                    case enuXrmCmd.ProgramRunRequest:
                        // Run, warm reset and alive requests carry nothing the state machine
                        // needs, so only their flag is set.
                        _bSgnRxModPgmRunReq = true;
                        break;
                    case enuXrmCmd.ProgramDownloadAndRunRequest:
                        _utsTxModLstRcvMsg = utsIrm;
                        _bSgnRxModPgmDlrReq = true;
                        break;
                    case enuXrmCmd.ProgramWarmResetRequest:
                        _bSgnRxModPgmWrsReq = true;
                        break;
                    case enuXrmCmd.ProgramRobotAliveRequest:
                        _bSgnRxModPgmRarReq = true;
                        break;
                    default:
                        break;
                    }
                }
                break;
            default:
                {
                    vF51TxModeOutgoingDataHandler(utsIrm);
                }
                break;
            }
        }

        private void vRxModeSendIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
        {
            // Only type and command are set; all other fields keep their default values.
            var utsTmpIrm = new stuIrm();
            utsTmpIrm.eMsgTyp = eMsgTyp;
            utsTmpIrm.eMsgCmd = eMsgCmd;
            vF51RxModeOutgoingDataHandler(utsTmpIrm);
        }

        private void vTxModeSendIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
        {
            var utsTmpIrm = new stuIrm();
            utsTmpIrm.eMsgTyp = eMsgTyp;
            utsTmpIrm.eMsgCmd = eMsgCmd;
            vF51TxModeOutgoingDataHandler(utsTmpIrm);
        }


        #region Thread related functions

        private void vRobotControllerControllerThread()
        {
            // Each pass runs exactly one case of the state machine. A request therefore needs at
            // least three passes, about 300 ms: Idle, then send, then one wait check.
            while (!_bThrRbcCtlExi)
            {
                vRobotControllerStateMachine();
                Thread.Sleep(100);
            }
        }
        #endregion




        private void vRobotControllerStateMachine()
        {
            switch (_eRbcStmSte)
            {
            case enuRbcStmSte.Idle:
                // Nothing is awaited in Idle, so an acknowledge or timeout that came now (for a
                // message sent directly) is stale and must not end the next request's wait.
                _bF51SgnRxModTxMsgAckRcvTmi = false;
                _bF51SgnRxModTxMsgAckRcvTmo = false;
                // When several flags are set, download goes first, then run, download-and-run,
                // warm reset and alive. The rest stay set for later Idle passes.
                if (_bSgnRxModPgmDldReq)
                {
                    _bSgnRxModPgmDldReq = false;
                    _eRbcStmSte = enuRbcStmSte.HandleRobotProgramDownloadRequest;
                }
                else if (_bSgnRxModPgmRunReq)
                {
                    _bSgnRxModPgmRunReq = false;
                    _eRbcStmSte = enuRbcStmSte.HandleRobotProgramRunRequest;
                }
                else if (_bSgnRxModPgmDlrReq)
                {
                    _bSgnRxModPgmDlrReq = false;
                    _eRbcStmSte = enuRbcStmSte.HandleRobotProgramDownloadAndRunRequest;
                }
                else if (_bSgnRxModPgmWrsReq)
                {
                    _bSgnRxModPgmWrsReq = false;
                    _eRbcStmSte = enuRbcStmSte.HandleRobotProgramWarmResetRequest;
                }
                else if (_bSgnRxModPgmRarReq)
                {
                    _bSgnRxModPgmRarReq = false;
                    _eRbcStmSte = enuRbcStmSte.HandleRobotAliveRequest;
                }
                break;


            case enuRbcStmSte.HandleRobotProgramDownloadRequest:
                // Sends the stored program as a download, also after a download-and-run or alive
                // request changed its type and command.
                _utsTxModLstRcvMsg.eMsgTyp = enuXrmTyp.Program;
                _utsTxModLstRcvMsg.eMsgCmd = enuXrmCmd.ProgramDownloadRequest;
                vF51TxModeOutgoingDataHandler(_utsTxModLstRcvMsg);
                _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramDownloadFinished;
                break;

            case enuRbcStmSte.WaitingForRobotProgramDownloadFinished:
                // These waiting states have no timeout of their own. They stay here until the
                // communicator reports time-inn or timeout. When both flags are set, the
                // acknowledge wins and the timeout flag stays set until Idle clears it.
                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    // The result goes back to the UI in the last incoming message, with its type
                    // and command replaced.
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramDownloadPassed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramDownloadFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }

                break;


            case enuRbcStmSte.HandleRobotProgramRunRequest:
                // Run and warm reset carry no data: they are sent as messages of their own.
                vTxModeSendIrm(enuXrmTyp.Program, enuXrmCmd.ProgramRunRequest);
                _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramRunFinished;

                break;

            case enuRbcStmSte.WaitingForRobotProgramRunFinished:

                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramRunPassed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramRunFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }

                break;


            case enuRbcStmSte.HandleRobotProgramDownloadAndRunRequest:
                // The program is first sent as a plain download. The run follows only after the
                // download is acknowledged.
                _utsTxModLstRcvMsg.eMsgTyp = enuXrmTyp.Program;
                _utsTxModLstRcvMsg.eMsgCmd = enuXrmCmd.ProgramDownloadRequest;
                vF51TxModeOutgoingDataHandler(_utsTxModLstRcvMsg);
                _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramDownloadAndRunDownloadFinished;
                break;

            case enuRbcStmSte.WaitingForRobotProgramDownloadAndRunDownloadFinished:
                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    // The run request reuses the stored program message with only its command
                    // changed.
                    _utsTxModLstRcvMsg.eMsgTyp = enuXrmTyp.Program;
                    _utsTxModLstRcvMsg.eMsgCmd = enuXrmCmd.ProgramRunRequest;
                    vF51TxModeOutgoingDataHandler(_utsTxModLstRcvMsg);
                    _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramDownloadAndRunRunFinished;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    // A download timeout ends the combined request with no attempt to run.
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramDownloadAndRunFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }

                break;

            case enuRbcStmSte.WaitingForRobotProgramDownloadAndRunRunFinished:
                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramDownloadAndRunPassed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    // A run timeout gives the same DownloadAndRunFailed result as a download
                    // timeout, so the two failures cannot be told apart.
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramDownloadAndRunFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }

                break;

            case enuRbcStmSte.HandleRobotProgramWarmResetRequest:
                vTxModeSendIrm(enuXrmTyp.Program, enuXrmCmd.ProgramWarmResetRequest);
                _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramWarmResetAcknowled;
                break;

            case enuRbcStmSte.WaitingForRobotProgramWarmResetAcknowled:
                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    // The timer interval is set from cstProgrammer.iWrsReqVrsAlvReqTmoMsc, which
                    // the timer reads as milliseconds. The flag is cleared before enabling, so an
                    // earlier timeout cannot shorten this wait.
                    _tmrF51GenDlyTmr.Interval = cstProgrammer.iWrsReqVrsAlvReqTmoMsc;
                    _bF51SgnTmrGenDlyTmo = false;
                    _tmrF51GenDlyTmr.Enabled = true;
                    _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramWarmResetExecuted;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramWarmResetFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                break;

            case enuRbcStmSte.WaitingForRobotProgramWarmResetExecuted:
                // Only the timer ends this state. The acknowledge and timeout flags are not read
                // here.
                if (_bF51SgnTmrGenDlyTmo)
                {
                    var utsTmpIrm = new stuIrm();
                    _bF51SgnTmrGenDlyTmo = false;
                    utsTmpIrm.eMsgTyp = enuXrmTyp.Network;
                    utsTmpIrm.eMsgCmd = enuXrmCmd.NetworkAliveRequest;
                    // The alive check is sent as a Network message, and the next state waits for
                    // its acknowledge.
                    vF51TxModeOutgoingDataHandler(utsTmpIrm);

                    _eRbcStmSte = enuRbcStmSte.WaitingForRobotProgramWarmResetAliveAcknowledge;
                }

                break;

            case enuRbcStmSte.WaitingForRobotProgramWarmResetAliveAcknowledge:
                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramWarmResetPassed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramWarmResetFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                break;

            case enuRbcStmSte.HandleRobotAliveRequest:
                // The stored program message is reused as an alive request, so the other fields of
                // the last download go with it.
                _utsTxModLstRcvMsg.eMsgTyp = enuXrmTyp.Network;
                _utsTxModLstRcvMsg.eMsgCmd = enuXrmCmd.NetworkAliveRequest;
                _eRbcStmSte = enuRbcStmSte.WaitingForRobotAliveRequestFinished;
                vF51TxModeOutgoingDataHandler(_utsTxModLstRcvMsg);
                break;

            case enuRbcStmSte.WaitingForRobotAliveRequestFinished:
                if (_bF51SgnRxModTxMsgAckRcvTmi)
                {
                    _bF51SgnRxModTxMsgAckRcvTmi = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramRobotAliveAcknowledgePassed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }
                else if (_bF51SgnRxModTxMsgAckRcvTmo)
                {
                    _bF51SgnRxModTxMsgAckRcvTmo = false;
                    _utsRxModRxIrm.eMsgTyp = enuXrmTyp.Program;
                    _utsRxModRxIrm.eMsgCmd = enuXrmCmd.ProgramRobotAliveAcknowledgeFailed;
                    vF51RxModeOutgoingDataHandler(_utsRxModRxIrm);
                    _eRbcStmSte = enuRbcStmSte.Idle;
                }

                break;



            default:
                {
                    // This is reached only if _eRbcStmSte holds a value no case handles. The state
                    // is not changed, so it repeats on every pass.
                    clsSpeakText.vSpeakText("File, 51, number 1, unhandled service.");
                    break;
                }
            }
        }


        private void evtF51GeneralDelayTimerTimeoutHandler(object sender, EventArgs e)
        {
            // The timer is disabled first, so it fires once. The state machine thread sees the
            // flag on its next pass.
            _tmrF51GenDlyTmr.Enabled = false;
            _bF51SgnTmrGenDlyTmo = true;
        }


        public void vDestructorChain()
        {
            // This only sets the exit flag and does not wait for the thread. The loop can finish
            // its current pass while the communicator is being shut down.
            if (_thrRbcCtl.IsAlive)
            {
                _bThrRbcCtlExi = true;
            }

            _com.vDestructorChain();
        }
    }
}
