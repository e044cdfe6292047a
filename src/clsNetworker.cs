namespace nspEasyAsuro2p0
{
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Timers;

    /// <summary>
    /// State machine robot error level three class
    /// </summary>
	internal class clsNetworker
	{
    
		private byte _yComNwa;
		private byte _yRbtNwa;
				
		private dgtInternalRobotMessage  _rxDtaOutSkt;
	    private clsPacker	 _pkr;
	    private readonly Thread		_thrNwrCtl;


		private enuRbtComSte _eRbtComSte = enuRbtComSte.None;

		// networker thread variables...
		private bool 		_bThrComCtlExi = false;

		// networker machine status...
		public enuNwrObjSte _eNwrCtlSte;

		// --State machine variables
		private stuIrm      _utsRxModRxIrm;
	    private stuIrm      _utsTxModRxIrm;


	    private stuIrm		_utsLstTxIrm;
		private stuIrm		_utsLstRxIrm;
		private readonly System.Timers.Timer		_tmrF71RcvMsgTmo;
		private readonly System.Timers.Timer       _tmrF71AlvTmtTmr;
		private int			_iRxAlvCsqTmoCnt = 0;

		// signals...
		private bool		_bSgnNwrAlvChkTmeOut = false;
		private bool		_bSgnSysRegMsgRcvTmi = false;
		private bool		_bSgnSysRegMsgRcvTmo = false;
		private stuIrm      _utsTxModTxIrm;
		private bool		_bSgnTxModRxMsgRcv = false;


		/// ***************************************************** Clase initialization
		/// <summary>
		/// Networker2 with two resolved address...
		/// </summary>
		/// <param name="yComNwa">Communi. nwa. </param>
		/// <param name="yRbtNwa">Ext. robot nwa. </param>
		public clsNetworker(byte yComNwa, byte yRbtNwa) 
		{
			_yComNwa = yComNwa;
			_yRbtNwa = yRbtNwa;
					// Local networker objects...
			_pkr = new clsPacker(_yComNwa, _yRbtNwa, false);
			_pkr.sktF81DtaOut =new dgtInternalRobotMessageWithPackageNumber (vF71RxModeIncomingDataHandler); 

			// networker thread creation...
			_thrNwrCtl = new Thread(new ThreadStart(vNetworkerControllerThread));
			_thrNwrCtl.Name = "_thrNwrCtl";

			_tmrF71RcvMsgTmo = new System.Timers.Timer();
			_tmrF71RcvMsgTmo.Elapsed += new System.Timers.ElapsedEventHandler(evtMessageReceiveTimeoutHandler);
			_tmrF71AlvTmtTmr = new System.Timers.Timer();
			// The alive timer repeats every ten seconds, but its handler does nothing.
			_tmrF71AlvTmtTmr.Interval = clsNetworkerConstants.iAlvMsgTmtRepMsc;
			_tmrF71AlvTmtTmr.Elapsed += new System.Timers.ElapsedEventHandler(evtAliveMessageTransmitTimingHandler);
			_tmrF71AlvTmtTmr.Enabled = true;

			_eNwrCtlSte = enuNwrObjSte.Idle;

			// Cleared before the start, so an exit request made before the thread runs still ends it.
			_bThrComCtlExi = false;
			_thrNwrCtl.Start();
		}

		#region Internal interface.
        /// *** SERIALIZER INPUT/OUTPUT
	    /// <summary>
	    /// Received data socket.
	    /// </summary>
	    public dgtInternalRobotMessage rxDtaOutSkt
	    {
	        set
	        {
	            _rxDtaOutSkt = value;
	        }
	    }
	    /// <summary>
	    /// <para>
	    /// Gets current robot communication status to networker. It has following values:</para>
	    /// <para>
	    /// None-N0 answers yet, Bad-N-Oks &gt.= 2, Good-Oks &gt= 1.
	    /// </para>
	    /// </summary>
	    public enuRbtComSte eRbtComSte
	    {
	        get
	        {
	            return _eRbtComSte;
	        }
	
	    }
		#endregion


		#region output actions...., done by dtgXY
		// *** actions FROM Rx to Tx...
	    /// <summary>
	    /// Target system Received data handler
	    /// </summary>
	    /// <param name="utsIrm">Internal robot message, received data</param>
	    private void vF71RxModeIncomingDataHandler(stuIrm utsIrm)
	    {
	        // Restart alive transmit timer.
	        _tmrF71AlvTmtTmr.Enabled = false;
	        // Disabling and then enabling the timer restarts its interval from zero.
	        _tmrF71AlvTmtTmr.Enabled = true;

	        // Robot and network messages go straight to the outgoing plug; every other type is
	        // treated as a reply for the state machine.
	        if ((utsIrm.eMsgTyp == enuXrmTyp.Robot) ||
	            (utsIrm.eMsgTyp == enuXrmTyp.Network))
	        {
	            vF71RxModeOutgoingDataHandler(utsIrm);
	        }
	        else
	        {
	            vF71HandleRxModeIncomingIrmMessages(utsIrm);
	        }
	    }
        /// <summary>
        /// F71 Rx mode output handler. Executes construction socket.
        /// </summary>
        /// <param name="utsIntRbtMsg"></param>
		private void vF71RxModeOutgoingDataHandler(stuIrm utsIntRbtMsg)
		{
		    if (_rxDtaOutSkt != null)
			{
				_rxDtaOutSkt(utsIntRbtMsg);
				// DoEvents runs on whatever thread calls here, including the controller thread and
				// serial event thread.
				Application.DoEvents();
			}
			else
			{
				throw new Exception("Networker 5, Data received socket, no plug detected");
			}
		}

	    /// <summary>
	    /// Target system data handler.
	    /// </summary>
	    /// <param name="utsIrm">Port number.</param>
	    public void vF71TxModeIncomingDataHandler(stuIrm utsIrm)
	    {
	        vF71HandleTxModeIncomingIrmMessages(utsIrm);
	    }

        /// <summary>
        /// F71 Tx mode output data handler.
        /// </summary>
        /// <param name="utsIrm">Network address of the sending target.</param>
		private void vF71TxModeOutgoingDataHandler(stuIrm utsIrm)
		{
		    _utsLstTxIrm = utsIrm;
			_tmrF71AlvTmtTmr.Enabled = true;
			_pkr.vF81TxModeIncomingDataHandler(utsIrm);
			Application.DoEvents();
		}
		
		// *** CODER for Rx incoming messages from dispatcher...
	    /// <summary>
	    /// F71 handle a Received incoming Internal Robot Message:
	    /// </summary>
	    /// <param name="utsIrm">Received incoming message.</param>
	    public void vF71HandleRxModeIncomingIrmMessages(stuIrm utsIrm)
        {
            // The reply is stored before its signal is raised, so the controller never checks an
            // older reply.
            _utsRxModRxIrm = utsIrm;

            _utsLstRxIrm = utsIrm;

            // Raising the reply signal before stopping the timeout lets a timeout tick that is
            // already running see the reply and skip setting timeout.
            _bSgnSysRegMsgRcvTmi = true;
            _tmrF71RcvMsgTmo.Enabled = false;

            Application.DoEvents();

            _bSgnSysRegMsgRcvTmo = false;
        }

	    /// <summary>
	    /// F71 handle a Transmit incoming Internal Robot Message:
	    /// </summary>
	    /// <param name="utsIrm">Transmit incoming message</param>
	    public void vF71HandleTxModeIncomingIrmMessages(stuIrm utsIrm)
	    {
	        _utsTxModRxIrm = utsIrm;
	        switch (utsIrm.eMsgTyp)
	        {
				case enuXrmTyp.Network:
	            switch (utsIrm.eMsgCmd)
	            {
                    // An alive request only sets a signal; the Idle state builds a fresh alive
                    // message, so the addresses set here, on the send slot, are overwritten.
                    case enuXrmCmd.NetworkAliveRequest:
                        // set remote networker address and send...
                        _utsTxModTxIrm.yTgmSdr = _yComNwa;
                        _utsTxModTxIrm.yTgmAds = _yRbtNwa;
                        _bSgnNwrAlvChkTmeOut = true;
						break;
				}
				break;

                case enuXrmTyp.Program: 
                    // Only a program message takes the send slot, so a message that comes after it
                    // cannot replace it before it is sent.
                    _utsTxModTxIrm = utsIrm;
                    _utsTxModTxIrm.yTgmSdr = _yComNwa;
                    _utsTxModTxIrm.yTgmAds = _yRbtNwa;
                    // Program messages are sent by the controller thread when it next polls Idle,
                    // not on the caller's thread.
                    _bSgnTxModRxMsgRcv = true;
					break;

                case enuXrmTyp.System:
                    switch (utsIrm.eMsgCmd)
                    {
                        case enuXrmCmd.SystemComportSettingsRequest:
                            // Comport settings requests skip the state machine and are passed
                            // straight to the packer with no reply timeout.
                            vF71TxModeOutgoingDataHandler(utsIrm);
                            break;
                        case enuXrmCmd.SystemNetworkerStateMachineResetCommand:
                            break;
                    }

                    break;
	        }
	    }
		#endregion


		#region internal coder...

	    /// <summary>
	    /// Create a network Alive request message.
	    /// </summary>
	    /// <returns>A Network alive request message.</returns>
	    private stuIrm utsCreateAnNetworkAliveRequestMessage()
		{
            return new stuIrm
			                    {
			                        yTgmSdr = _yComNwa,
			                        yTgmAds = _yRbtNwa,
			                        eMsgTyp = enuXrmTyp.Network,
			                        eMsgCmd = enuXrmCmd.NetworkAliveRequest,
			                        yaMsgDta = null
			                    };
		}

	    /// <summary>
	    /// RX mode send an INODP.
	    /// </summary>
	    /// <param name="eMsgTyp">Message type.</param>
	    /// <param name="eMsgCmd">Message command.</param>
	    private void vRxModeSendIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
		{
		    stuIrm utsIrm = new stuIrm {eMsgTyp = eMsgTyp, eMsgCmd = eMsgCmd};
			vF71RxModeOutgoingDataHandler(utsIrm);
		}
		
		private void vRxModeSendIrmWithPowerUpState(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd, enuRbtPwuStmSte eRbtPwuSte)
		{
			stuIrm utsIrm = new stuIrm();
			utsIrm.eMsgTyp = eMsgTyp;
			utsIrm.eMsgCmd = eMsgCmd;
			utsIrm.eRbtPwuSte = eRbtPwuSte;
			vF71RxModeOutgoingDataHandler(utsIrm);
		}
		
		private void vRxModeSendIrmWithProgramExecutionState (enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd, enuRbtPgeStmSte eRbtPgeSte)
		{
			stuIrm utsIrm = new stuIrm();
			utsIrm.eMsgTyp = eMsgTyp;
			utsIrm.eMsgCmd = eMsgCmd;
			utsIrm.eRbtPgeSte = eRbtPgeSte;
			vF71RxModeOutgoingDataHandler(utsIrm);
		}


		private void vNetworkerControllerThread()
		{
			// The loop polls the state machine every ten milliseconds until the exit flag is set.
			while (!_bThrComCtlExi)
			{
				vNetworkerController();
				Thread.Sleep(10);
			}

		}

		/// <summary>
		/// Finite stati machine...
		/// </summary>
		private void vNetworkerController()
		{
			switch (_eNwrCtlSte)
			{
				case enuNwrObjSte.Idle:
					if (_bSgnTxModRxMsgRcv)
					{
						_bSgnTxModRxMsgRcv = false;
						// A pending program message is taken before an alive check, so alive
						// checks wait while program traffic is pending.
						_eNwrCtlSte = enuNwrObjSte.TxAnyMessage;
						return;
					}
					if (_bSgnNwrAlvChkTmeOut)
					{
						_bSgnNwrAlvChkTmeOut = false;
						_utsTxModTxIrm = utsCreateAnNetworkAliveRequestMessage();
						_eNwrCtlSte = enuNwrObjSte.TxAnyMessage;
						return;
					}
					break;

                // *** prepare and transmit any message....
				case enuNwrObjSte.TxAnyMessage:
					// The next state is set before sending so a reply that arrives during the send
					// is checked in the waiting state.
					_eNwrCtlSte = enuNwrObjSte.WaitingForAnyMessageResponse;
					
					_tmrF71RcvMsgTmo.Enabled = false;

					int iIrmStuLen = Marshal.SizeOf(typeof(stuIrm));
					int iTgmDtaLen = iIrmStuLen + _utsTxModTxIrm.yMsgLen;

					int iRspDtaLen = iIrmStuLen + clsUnPackerConstants.yNumOfPkgDtaChrMax;
					
					// Reply timeout grows with message size at five milliseconds per byte for the
					// sent telegram plus an assumed reply of the struct size and the largest package data.
					_tmrF71RcvMsgTmo.Interval = iTgmDtaLen * 5 + iRspDtaLen * 5;
					_tmrF71RcvMsgTmo.Enabled = true;
					
					// Both signals are cleared before sending so an earlier reply or timeout
					// cannot end this wait.
					_bSgnSysRegMsgRcvTmi = false;
					_bSgnSysRegMsgRcvTmo = false;

					vF71TxModeOutgoingDataHandler(_utsTxModTxIrm);
					return;

				case enuNwrObjSte.WaitingForAnyMessageResponse:
					if (_bSgnSysRegMsgRcvTmi)
					{
						_bSgnSysRegMsgRcvTmi = false;
						_tmrF71RcvMsgTmo.Enabled = false;

						Application.DoEvents();
						_bSgnSysRegMsgRcvTmo = false;
						_eNwrCtlSte = enuNwrObjSte.PackageResponseTimeInn;
						return;
					}

					// Wait for a package response (ack) within the specified limit time.
					if (_bSgnSysRegMsgRcvTmo)
					{
						_bSgnSysRegMsgRcvTmo = false;
						_bSgnSysRegMsgRcvTmi = false;

						Application.DoEvents();
						_eNwrCtlSte = enuNwrObjSte.PackageResponseTimeOut;
						return;
					}
					break;

					// Package response time in
				case enuNwrObjSte.PackageResponseTimeInn:
					// These checks only report a mismatch; the acknowledge handling below still
					// runs and the state becomes Idle in every case.
					if(_utsLstRxIrm.yMsgNum != _utsLstTxIrm.yMsgNum)
					{
						clsSpeakText.vSpeakText("Net1, package error, send, " +   _utsLstTxIrm.yMsgNum.ToString() + ", received, " +   _utsLstRxIrm.yMsgNum.ToString());
				
						_eNwrCtlSte = enuNwrObjSte.Idle;
					}

					// The reply must come from the address the message was sent to and go to the
					// address it was sent from.
					if(_utsLstRxIrm.yTgmSdr != _utsLstTxIrm.yTgmAds)
					{
						clsSpeakText.vSpeakText("Net3, Debug: " + "Wrong Rx-message sender. Expected: " + _utsLstTxIrm.yTgmAds.ToString() + 
							" Received: " + _utsLstRxIrm.yTgmSdr.ToString());
				
						_eNwrCtlSte = enuNwrObjSte.Idle;
					}

					if(_utsLstRxIrm.yTgmAds != _utsLstTxIrm.yTgmSdr)
					{
						clsSpeakText.vSpeakText("Net4, Debug: " + "Wrong Rx-message addressee. Expected: " + _utsLstTxIrm.yTgmSdr.ToString() + 
							" Received: " + _utsLstRxIrm.yTgmAds.ToString());
				
						_eNwrCtlSte = enuNwrObjSte.Idle;
					}

					switch (_utsRxModRxIrm.eMsgTyp)
					{
						case enuXrmTyp.Acknowledge:							
							// An answer makes the communication good, so its loss is signalled later.
							_eRbtComSte = enuRbtComSte.Good;
							vRxModeSendIrm(enuXrmTyp.Network,enuXrmCmd.NetworkExternalMessageTimeinn);
							break;

						default: 
							clsSpeakText.vSpeakText("Net4, unhandled, receive, message, type," +  _utsRxModRxIrm.eMsgTyp);
							break;
					}
					_eNwrCtlSte = enuNwrObjSte.Idle;
					return;

					// *** process tme out states
					//
				case enuNwrObjSte.PackageResponseTimeOut:
					stuIrm utsMes = new stuIrm();
					utsMes.eMsgTyp = enuXrmTyp.Network;
					utsMes.eMsgCmd = enuXrmCmd.NetworkExternalMessageTimeout;
					// The sender byte carries the command of the message that timed out, not an
					// address.
					utsMes.yTgmSdr = (byte)_utsTxModTxIrm.eMsgCmd;
					vF71RxModeOutgoingDataHandler(utsMes);

					_iRxAlvCsqTmoCnt++;

					// The counter is clamped to one, so this branch is always taken and the Bad
					// branch below is never reached.
					if (_iRxAlvCsqTmoCnt >= 1)
					{
						_iRxAlvCsqTmoCnt = 1;

						// Loss is announced only on the change into None, so repeated timeouts do
						// not repeat the speech.
						if (_eRbtComSte != enuRbtComSte.None)
						{
							_eRbtComSte = enuRbtComSte.None;
							clsSpeakText.vSpeakText("none");
							clsSpeakText.vSpeakText("Communication, with robot, is lost");
							vRxModeSendIrm(enuXrmTyp.Signal,enuXrmCmd.SignalRobotCommunicationNone);
						}
					}
					else if (_iRxAlvCsqTmoCnt > 1)
					{
						if (_eRbtComSte != enuRbtComSte.Bad)
						{
							_eRbtComSte = enuRbtComSte.Bad;
						}
					}
					_eNwrCtlSte = enuNwrObjSte.Idle;
					return;

				default:
					MessageBox.Show("Networker 6, unhandle state machine state," + _eNwrCtlSte.ToString());
					break;
			}

		}
	    // *** Timer evens
		private void evtAliveMessageTransmitTimingHandler(object sender, EventArgs e)
		{			
		}

		private void evtMessageReceiveTimeoutHandler(object sender, EventArgs e)
		{
			((System.Timers.Timer)sender).Enabled = false;

			// ignore if a message has been received...
			if (!_bSgnSysRegMsgRcvTmi)
			{
				// The timeout signal is raised only when no reply was flagged first, so a late
				// tick cannot override a reply that already came.
				_bSgnSysRegMsgRcvTmo = true;	
			}

		}

		#endregion
		#region Destructor

		/// <summary>
		/// Destructor chain. 
		/// </summary>
		public void vDestructorChain()
		{
			if (_thrNwrCtl.IsAlive)
			{
				// This only sets the exit flag; the thread stops after its current pass and is not
				// joined.
				_bThrComCtlExi = true;
			}
			_tmrF71AlvTmtTmr.Stop();
			_tmrF71RcvMsgTmo.Stop();
		}

		#endregion
		
	}

}
