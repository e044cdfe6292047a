/*
 * Runs the main window of a visual robot programmer. The window holds a board of program objects
 * managed by clsF12VioPlacer, a strip of object-type buttons, four command buttons and a
 * communication indicator. A click on a command button is stored in the single slot _eHmiBtnSte. A
 * background thread invokes vSystemController on the UI thread with a fixed pause between passes;
 * it turns that press into one outgoing message through the _sktF01RxDtaOut socket and then goes
 * back to Idle. Replies come in through vF01TxModeIncomingDataHandler, and program
 * acknowledgements only set nullable flags that the controller later turns into button colors,
 * sounds and error messages. Each command button's current color is kept in its Tag, so every
 * color decision reads and writes that Tag, and the owner must plug the sockets through write-only
 * properties before the paths that throw on a null socket are reached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Media;
using System.Threading;

using System.Runtime.InteropServices;


namespace nspEasyAsuro2p0
{
   /// <summary>
   /// Form that owns the object placer, the file handler, the controller thread and two timers. The
   /// controller thread marshals every pass onto the thread that owns this form's window handle, so
   /// all button, arrow and dialog work happens there.
   /// </summary>
   public class frmF01SysCtl : Form
   {

      #region Sockets ...

      /// <summary>
      /// Outgoing socket for messages to the robot side. vF01RxModeOutgoingDataHandler stamps each
      /// message and calls it. It is set only through the write-only property sktF01RxDtaOut, and a
      /// send attempted while it is null throws.
      /// </summary>
      dgtInternalRobotMessage _sktF01RxDtaOut;

      /// <summary>
      /// Bound in the constructor to the placer's bF12RunVioFlowInterpreter. It is called with true
      /// before a download or download-and-run is accepted, and a false result leaves the
      /// controller in Idle with nothing sent.
      /// </summary>
      dgtRunVioFlowInterpreter _sktRunVioFlowInterpreter;


      // Output socket instance
       
      public delegate void dgtGeneralSignal();
      // .. and now the socket itself
      private dgtGeneralSignal _GenSgnOutSkt;

      // Properties
      public dgtInternalRobotMessage sktF01RxDtaOut { set { _sktF01RxDtaOut = value; } }

      // Properties
      public dgtGeneralSignal sktGenSgnOutSkt { set { _GenSgnOutSkt = value; } }


      #endregion



      #region Class instances

      /// <summary>
      /// Loads the board from an XML document and saves it again. It is created in the constructor
      /// and used by the file menu items and the two debug buttons.
      /// </summary>
      clsVioFilesHandler _clsF16VioFilHdl;

      #endregion


      #region Private fields

      /// <summary>
      /// Width of the drawing area in pixels, equal to ClientSize.Width. It is recomputed by
      /// vCalculateAllVisualObjectsDimensions on construction and on every relayout.
      /// </summary>
      private int _iDrwPnlWdtPix;

      /// <summary>
      /// Object type taken from the integer Tag of the last runtime-created object button pressed.
      /// It starts as NON.
      /// </summary>
      private enuVioType _eCurSelVioBtnVioTyp          =  enuVioType.NON;

      /// <summary>
      /// Height of the drawing area: the client height minus the main menu strip and the
      /// object-type strip.
      /// </summary>
      private int _iDrwPnlHgtPix;

      /// <summary>
      /// Width of one board cell, derived from the drawing width. It is handed to the placer at
      /// construction and again on every resize.
      /// </summary>
      private int _iHrzVioSizPix;

      /// <summary>
      /// Height of one board cell, derived from the drawing height in the same way as the width.
      /// </summary>
      private int _iVrtVioSizPix;


      /// <summary>
      /// Height of an object-type button, copied from the strip height.
      /// </summary>
      private int _iTspBtnHgtPix;

      /// <summary>
      /// Width of an object-type button, scaled from a reference screen width by the current form
      /// width.
      /// </summary>
      private int _iTspBtnWdtPix;

      /// <summary>
      /// One twenty-fourth of the form height, recomputed with the other dimensions; a 768-pixel
      /// form gives 32.
      /// </summary>
      private int _iSplPnlDst;

      /// <summary>
      /// Build number appended to the window caption in the constructor.
      /// </summary>
      private string _sBldNum = "1.0.0.1";

      #endregion

      /// <summary>
      /// The board placer. It is created in the constructor only after the cell sizes exist, and is
      /// also exposed read-only through prpClsF12VioPlc.
      /// </summary>
      public clsF12VioPlacer _clsF12VioPlc;

      public clsF12VioPlacer prpClsF12VioPlc { get { return _clsF12VioPlc; } }


      /// <summary>
      /// Controller thread started in the constructor. As a foreground thread it keeps the process
      /// alive until its loop sees _bThrSysCtlExi set.
      /// </summary>
      System.Threading.Thread           _thrSysCtl;
      /// <summary>
      /// Exit request for the controller loop. It is reset to false when the thread starts and set
      /// to true by FormClosing or by an unknown controller state.
      /// </summary>
      private bool                      _bThrSysCtlExi;
      /// <summary>
      /// Download reply flag: null means no reply waiting, true means passed, false means failed.
      /// Incoming Program messages set it, and the matching Handle state clears it back to null.
      /// </summary>
      private Nullable<bool>            _bSgnSysCtlStmPgmDwlAckRcv = null;
      /// <summary>
      /// Run reply flag, with the same three meanings as the download flag.
      /// </summary>
      private Nullable<bool>            _bSgnSysCtlStmPgmRunAckRcv = null;
      /// <summary>
      /// Download-and-run reply flag. Idle inspects the five flags in declaration order, so if
      /// several are set at once the earlier ones are handled on earlier passes.
      /// </summary>
      private Nullable<bool>            _bSgnSysCtlStmPgmDlrAckRcv = null;
      /// <summary>
      /// Warm reset reply flag.
      /// </summary>
      private Nullable<bool>            _bSgnSysCtlStmPgmWrsAckRcv = null;
      /// <summary>
      /// Alive request reply flag. The communication button leads to this request.
      /// </summary>
      private Nullable<bool>            _bSgnSysCtlStmPgmRarAckRcv = null;

      /// <summary>
      /// Controller state. Only vSystemController changes it, partly through the value returned by
      /// eHandleHmiButtonPress. The constructor sets it to Idle before the thread starts.
      /// </summary>
      private enuSysCtlSte              _eSysCtlSte;
      /// <summary>
      /// General purpose timer. Its Elapsed handler only disables it, so each start fires at most
      /// once.
      /// </summary>
      private System.Timers.Timer       _tmrGenFunTmr;

      /// <summary>
      /// Controller timeout timer. vSystemStateMachineControlMessageTimerRestart arms it with
      /// cstProgrammer.iSysStmCtlTmoMsc, and its Elapsed handler disables it again.
      /// </summary>
      private System.Timers.Timer _tmrSysStmCtlTmoTmr;

      /// <summary>
      /// One-slot mailbox for command button clicks. A click writes it only while it holds
      /// NonPressed, and the controller empties it after handling the press.
      /// </summary>
      private enuHmiBtnSte _eHmiBtnSte;

      /// <summary>
      /// Arrow window. A new one is built on every vShowCommunicationArrow call and disposed before
      /// that call returns.
      /// </summary>
      private frmF06CommunicationArrow _frmComArr;
      /// <summary>
      /// Picture box found by name inside the arrow window; its background image is sized, possibly
      /// rotated, and shown.
      /// </summary>
      private PictureBox _pbxComArr;

      // Some definitions required for the magnetics
      private int iMrsLndScpHgtPct;
      /// <summary>
      /// Height reserved at the bottom of the board: the board height times iMrsLndScpHgtPct over
      /// 100. For example, 680 pixels at 50 percent gives 340.
      /// </summary>
      private int _iMrsFrmHgt;

      // Some definitions required for the magnetics
      private Point _pntPrvAppRszLoc;
      /// <summary>
      /// Window state remembered at the end of every user resize.
      /// </summary>
      private FormWindowState _fwsPrvWndSte;

      /// <summary>
      /// Set to the form location whenever vHandelPictureFormResizing runs.
      /// </summary>
      private Point _pntMaiFrmSrcLoc;

      /// <summary>
      /// Set to the same location as the source point in vHandelPictureFormResizing.
      /// </summary>
      private Point _pntMaiFrmTgtLoc;

      /// <summary>
      /// True between ResizeBegin and ResizeEnd. While it is true, Resize events in the Normal
      /// state do not relayout, so a drag redraws the board once at the end instead of on every
      /// step.
      /// </summary>
      private bool bSgnMovScl;

      /// <summary>
      /// Import of the user32 SetWindowPos function, with window handles passed as int.
      /// </summary>
      [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
      private static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);


      /// <summary>
      /// Builds the form in a fixed order. Designer controls come first, then the window handle,
      /// controller state and thread, then the timers and file handler, then the initial button
      /// colors and cell sizes. The placer is created after the sizes, the interpreter delegate
      /// after the placer, and the command buttons are disabled last.
      /// </summary>
      public frmF01SysCtl()
      {
         // Creates all designer controls. Resize can already fire here, which is why
         // vHandelVioResizing returns early while the placer is still null.
         InitializeComponent();

         // Add the build number to the caption
         this.Text = this.Text + " (Build " + _sBldNum + ")";

         // Global handle (window)
         // Let's do it now here
         clsGlbVar.hRef = this.Handle;


         // Idle must be set before the thread starts, so its first pass finds no request state.
         _eSysCtlSte = enuSysCtlSte.Idle;


         // Passes invoked by this thread can already run inside the DoEvents calls made later in
         // this constructor. That is harmless while the state is Idle and no press or reply is
         // waiting.
         _thrSysCtl = new Thread(new ThreadStart(vSystemControllerThread));
         _thrSysCtl.Name = "_thrSysCtl";
         _thrSysCtl.Start();


         // The Elapsed handler of a System.Timers.Timer without a synchronizing object runs on a
         // pool thread; this handler only touches the timer itself.
         _tmrGenFunTmr = new System.Timers.Timer();
         _tmrGenFunTmr.Elapsed += new System.Timers.ElapsedEventHandler(evtGeneralFunctionTimeoutHandler);
         
         _tmrSysStmCtlTmoTmr = new System.Timers.Timer();
         // Timeout handler, wired once here. The timer is started only by
         // vSystemStateMachineControlMessageTimerRestart.
         _tmrSysStmCtlTmoTmr.Elapsed += new System.Timers.ElapsedEventHandler(evtSystemStateMachineControlTimeoutHandler);

         _clsF16VioFilHdl = new clsVioFilesHandler();

         clsF17VioTypes.vCheckVioButtonsTags(this.tspVioTyp);

         // Clear 'em all.
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Download,        enuHmiBtnCol.Red);
         // These calls store a color in each command button's Tag, which the designer leaves
         // unset. vHmiButtonIndicatorHandler and vUpdateHmiButtonColors cast those Tags to
         // enuHmiBtnCol, so they must not run before this.
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.DownloadRun,     enuHmiBtnCol.Red);
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Run,             enuHmiBtnCol.Red);
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Reset,           enuHmiBtnCol.Red);
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.CommStatus,      enuHmiBtnCol.Red);

         // The debug button and list panels stay visible only if a file named hvw.dbg exists in
         // the current working directory.
         if (System.IO.File.Exists(".\\hvw.dbg") == false)
         {
            // Remove debug panel
            this.pnlDbgBtn.Visible = false;
            this.pnlDbgLst.Visible = false;

         }
 

         // The size depends on the size of the application's window
         vCalculateAllVisualObjectsDimensions();

         // Get an instance of the Vio interpreter
         _clsF12VioPlc = new clsF12VioPlacer(this, cstProgrammer.iNofVisHrzVio, cstProgrammer.iNofVisVrtVio, _iHrzVioSizPix, _iVrtVioSizPix, this.pnlVioGrd, this);

         // The placer was just created with the cell sizes from
         // vCalculateAllVisualObjectsDimensions. Its interpreter method is wrapped so
         // eHandleHmiButtonPress and the debug button can call it without knowing the placer.
         _sktRunVioFlowInterpreter = new dgtRunVioFlowInterpreter(_clsF12VioPlc.bF12RunVioFlowInterpreter);


         // Define the area where 'onlooker' can be placed on the... in portrait orientation
         // In landscape orientation he has the lower half of the display to wave, and in 'portrait orientation' he has the lower 45% of the height
         iMrsLndScpHgtPct = 50;
         // With the designer board height of 680 and 50 percent, this gives 340.
         _iMrsFrmHgt   = this.pnlVioGrd.Height * iMrsLndScpHgtPct / 100;



         // Handle eventuaully already pending Windows messages
         Application.DoEvents();

         // AllDisabled turns off all five command buttons. Their colors stay red from the calls
         // above, and the communication indicator is forced to red.
         vHmiButtonIndicatorHandler(enuHmiBtnInd.AllDisabled);
      }

      #region Destructor and similar functions ...

      /// <summary>
      /// When the form is collected, the finalizer calls the general signal socket on the finalizer
      /// thread, and it throws if no socket was ever plugged. FormClosed makes the same call.
      /// </summary>
      ~frmF01SysCtl()
      {

         if (_GenSgnOutSkt != null)
         {
            _GenSgnOutSkt();
         }
         else
         {
            throw new System.Exception("F01, General Signal socket, no plug detected");
         }
      }



      #endregion





      // client-area is the drawable area...
      protected override void OnSizeChanged(EventArgs e)
      {
         // Only the base behavior runs here. Relayout is driven by the Resize, ResizeBegin and
         // ResizeEnd handlers.
         base.OnSizeChanged(e);
      }



      public void evtVioBoardMouseDown(object sender, MouseEventArgs e)
      {
      }

      /// <summary>
      /// Estimates the screen point of the board panel's top-left corner. It adds 23 pixels of
      /// title border, the menu height and Panel2's offset inside the split container to the form
      /// top; X adds half of the left-right frame width. Example: Top 100, menu 24, Panel2.Top 37
      /// gives Y 184; a width of 1032 against a client width of 1016 gives X = Left + 8.
      /// </summary>
      private Point pntCalculateAndGetHubbleFormLocation()
      {
         Point pntRtnHblFrmLoc = new Point();

         pntRtnHblFrmLoc.Y = this.Top;
         // A fixed 23-pixel allowance for the caption border, not read from the system.
         pntRtnHblFrmLoc.Y += 23; // Main border

         pntRtnHblFrmLoc.Y += mnuStp.Height;
         // Panel2.Top is relative to the split container, which itself sits below the menu, so
         // both offsets are needed.
         pntRtnHblFrmLoc.Y += this.spcSysCtl.Panel2.Top;

         // Half the difference between the outer width and the client width is the width of one
         // side frame.
         pntRtnHblFrmLoc.X = this.Left + ((this.Width - this.ClientSize.Width) / 2);


         return pntRtnHblFrmLoc;
      }

      /// <summary>
      /// Same origin as the Hubble point, moved down so that a window of iMrsFrmHgt pixels ends at
      /// the bottom of the board. With a board height of 680 and a height of 340, the point lies
      /// 340 pixels below the board top.
      /// </summary>
      private Point pntCalculateAndGetMarsFormLocation(int iMrsFrmHgt)
      {
         Point pntRtnMrsFrmLoc = new Point();

         pntRtnMrsFrmLoc.Y = this.Top;
         pntRtnMrsFrmLoc.Y += 23; // Main border

         pntRtnMrsFrmLoc.Y += mnuStp.Height;
         pntRtnMrsFrmLoc.Y += this.spcSysCtl.Panel2.Top;
         pntRtnMrsFrmLoc.Y += pnlVioGrd.Height - iMrsFrmHgt;

         pntRtnMrsFrmLoc.X = this.Left + ((this.Width - this.ClientSize.Width) / 2);


         return pntRtnMrsFrmLoc;
      }

      private void vF01RxModeIncomingDataHandler(stuIrm utsIrm)
      {
      }

      /// <summary>
      /// Single exit for messages going to the robot side. The controller, the debug buttons and
      /// the robot start button all send through here.
      /// </summary>
      private void vF01RxModeOutgoingDataHandler(stuIrm utsIrm)
      {

         if (_sktF01RxDtaOut != null)
         {
            // Every message leaving through this path carries sender value 51.
            utsIrm.yTgmSdr = 51;
            _sktF01RxDtaOut(utsIrm);
         }
         else
         {
            // Sending with no socket plugged is treated as a setup error and throws.
            throw new System.Exception("F01, Data received socket, no plug detected");
         }

      }

      /// <summary>
      /// Public entry for messages from the communication side. Only Robot messages that arrive on
      /// another thread are forwarded to the UI thread; all other types run on the calling thread,
      /// and for Program replies that only sets a flag.
      /// </summary>
      public void vF01TxModeIncomingDataHandler(stuIrm utsIrm)
      {
         // The robot's own messages come on the serial port's thread; they change the buttons and
         // show the arrow, so they are handled on the UI thread.
         if (utsIrm.eMsgTyp == enuXrmTyp.Robot && this.InvokeRequired)
         {
            // BeginInvoke queues the call and returns at once, so the delivering thread is not
            // held while the handler plays sounds with PlaySync.
            this.BeginInvoke(new dgtInternalRobotMessage(vHandleTxModeIncomingIrmMessages), utsIrm);
            return;
         }
         vHandleTxModeIncomingIrmMessages(utsIrm);
      }

      /// <summary>
      /// vTxModeSendIrm hands its messages to this handler.
      /// </summary>
      private void vF01TxModeOutgoingDataHandler(stuIrm utsIrm)
      {
      }


      /// <summary>
      /// Disables every object-type button through lstVioTyp when the form loads; each entry's
      /// tbnVioBtn must already be assigned by then.
      /// </summary>
      private void frmSysCtl_Load(object sender, EventArgs e)
      {

         // Disable all VIO buttons!

         this.vDisableAllVioButtons();
      }

      private void evtVioBtn_MouseDown(object sender, MouseEventArgs e)
      {

      }

      /// <summary>
      /// Handles the fourteen designer object buttons, whose Tags are strings such as STA. The
      /// runtime-created buttons carry integer Tags and use evtVioButtonMouseUp instead. The type
      /// is looked up by the tag text and passed to the placer together with a fresh debug list.
      /// </summary>
      private void evtVioBtn_MouseUp(object sender, MouseEventArgs e)
      {

         // It's done in the moment they press the 'VIO' button on the tool strip.
         string sVioTag = ((ToolStripButton)sender).Tag.ToString();
         // The lookup ignores case and returns -1 cast to enuVioType when no entry's sVioTxt
         // matches.
         enuVioType eVioTyp = eFindVioTypeByStringName(sVioTag);

         List<string> lstDbgOut = new List<string>();

         _clsF12VioPlc.vHandleVioPlacementOnMarkerVioFieldLocation(eVioTyp, lstDbgOut);
      }

      /// <summary>
      /// Marks the start of a user move or size drag and remembers where the window was.
      /// </summary>
      private void frmSysCtl_ResizeBegin(object sender, EventArgs e)
      {

         this.bSgnMovScl = true;

         _pntPrvAppRszLoc = this.Location;

         Application.DoEvents();
      }

      /// <summary>
      /// Relayout policy. In the Normal state the board is rebuilt only when no drag is running;
      /// Maximized always rebuilds; Minimized only pumps messages.
      /// </summary>
      private void frmSysCtl_Resize(object sender, EventArgs e)
      {
         switch (this.WindowState)
         {
            case FormWindowState.Normal:

               // During a drag the rebuild is left to ResizeEnd, which clears the flag and
               // rebuilds once.
               if (this.bSgnMovScl == true)
               {
                  // Not allowed to update!
               }
               else
               {

                  // Normal updates allowed
                  vHandelPictureFormResizing();

                  // Then the Vios
                  vHandelVioResizing();

                  Application.DoEvents();
               }

               break;
            // Maximize and restore arrive without ResizeBegin, so these states are rebuilt
            // directly.
            case FormWindowState.Maximized:

               // Permanent updates allowed

               // Some pictures ...
               vHandelPictureFormResizing();

               // Then the Vios
               vHandelVioResizing();


               Application.DoEvents();

               break;
            // Nothing is recalculated while minimized, because the client size shrinks to nothing.
            case FormWindowState.Minimized:
               Application.DoEvents();
               break;
         }
      }

      /// <summary>
      /// Ends a drag: it clears the drag flag, rebuilds once if the window is in the Normal state,
      /// and records the final window state.
      /// </summary>
      private void frmSysCtl_ResizeEnd(object sender, EventArgs e)
      {

         this.bSgnMovScl = false;

         if (this.WindowState == FormWindowState.Normal)
         {
            // Handle the magnetics here ...

            vHandelPictureFormResizing();

            // Then the Vios
            vHandelVioResizing();

            Application.DoEvents();
         }

         // Recorded after every drag, even one that only moved the window.
         _fwsPrvWndSte = this.WindowState;

      }

      /// <summary>
      /// Rebuilds the board after a size change. It recalculates the cell sizes, pushes them into
      /// the placer, recomputes the magnetic distance, redraws and shows all objects, rebuilds the
      /// marker at its old field, and finally re-enables the buttons allowed after the current
      /// type. The placer calls must follow the size assignment because they draw with the new
      /// sizes.
      /// </summary>
      private void vHandelVioResizing()
      {
         // InitializeComponent can raise Resize before the placer exists
         if (_clsF12VioPlc == null) return;

         // Handle the visual objects
         vCalculateAllVisualObjectsDimensions();
         // The placer keeps its own copy of the cell sizes, so it must be told each time.
         _clsF12VioPlc.iHrzVioSizPix = _iHrzVioSizPix;


         _clsF12VioPlc.iVrtVioSizPix = _iVrtVioSizPix;

         // Must run after the sizes are set, since the distance is derived in the placer from
         // them.
         _clsF12VioPlc.vSetMagneticDistanceInPixels();

         _clsF12VioPlc.vDrawAllVioObjects();

         _clsF12VioPlc.vShowAllVios();

         if (this._clsF12VioPlc != null)
         {
            // The marker's field is read before the marker is deleted, so it can be rebuilt on the
            // same field at the new size.
            clsF11VioObject VioMrk = this._clsF12VioPlc.prpMkrVio;
            if (VioMrk != null)
            {
               // Removes the old marker first, so only one marker exists after it is created
               // again.
               this._clsF12VioPlc.vDeleteEventuallyExistingMarkerVio();
               this._clsF12VioPlc.vF12CreateMarkerVioOnFieldX(VioMrk.pntFld);
            }
         }


         // The placer's current type is nullable; nothing is enabled until a type has been
         // selected.
         if (this._clsF12VioPlc.enuCurSelVioTyp != null)
         {
            enuVioType eVioTyp = (enuVioType)this._clsF12VioPlc.enuCurSelVioTyp;
            // Restores the button enable pattern for the selected type after the redraw.
            this.evtEnableNextValidVioButtons(eVioTyp);
         }
      }

      /// <summary>
      /// Refreshes the window location points and the reserved bottom height from the current board
      /// size. It runs before vHandelVioResizing in every resize path.
      /// </summary>
      private void vHandelPictureFormResizing()
      {

         _pntMaiFrmSrcLoc = Location;                         // Before resizing
         _pntMaiFrmTgtLoc = Location;                                       // After resizing



         // Redefine the area where 'onlooker' can be placed on the... in portrait orientation
         // In landscape orientation he has the lower half of the display to wave, and in 'portrait orientation' he has the lower 45% of the height
         this._iMrsFrmHgt = this.pnlVioGrd.Height * iMrsLndScpHgtPct / 100;

         // Same formula as the line before: 50 percent of a 680-pixel board is 340.
         _iMrsFrmHgt = this.pnlVioGrd.Height * iMrsLndScpHgtPct / 100;
         Application.DoEvents();

      }


      // ... in fact: It calculates the main dimensions, which are always the same
      private void vCalculateAllVisualObjectsDimensions()
      {
         // Computes every size from the current form and client size. Panel1MinSize is set to zero
         // first so the split container cannot hold the top panel larger than the splitter allows.
         spcSysCtl.Panel1MinSize = 0;
         // Integer division: a height of 768 gives 32, and 770 also gives 32.
         _iSplPnlDst = this.Height / 24;

         #region Control buttons ...



         // Tool Strip button width
         _iTspBtnWdtPix =(  (cstProgrammer.iNofTspBtnHrzPix * this.Width) / cstProgrammer.iNofRefScrHrzPix);


         // The button height simply follows the strip's current height.
         _iTspBtnHgtPix = this.tspVioTyp.Height;




         #endregion


         #region Drawing panel ...

         // The clientsize of the screen is the basis for the calculation of
         // the visual object dimensions.
         _iDrwPnlHgtPix = ClientSize.Height - this.MainMenuStrip.Height - this.tspVioTyp.Height;

         // The full client width is used as drawing width, with no side margins.
         _iDrwPnlWdtPix = ClientSize.Width;


         // Integer division drops the remainder. If iNofVisHrzVio were 10, a width of 1016 would
         // give cells 101 pixels wide and leave 6 pixels unused at the right.
         _iHrzVioSizPix = _iDrwPnlWdtPix / cstProgrammer.iNofVisHrzVio;

         // The same truncation applies vertically to the height left under the two strips.
         _iVrtVioSizPix = _iDrwPnlHgtPix / cstProgrammer.iNofVisVrtVio;

         #endregion

      }




      /// <summary>
      /// Only asks the controller thread to stop. The loop ends after its current pass and sleep,
      /// and the thread is not joined here.
      /// </summary>
      private void frmSysCtl_FormClosing(object sender, FormClosingEventArgs e)
      {


         // Asks for an exit only while the thread is running.
         if (_thrSysCtl.IsAlive)
         {
            _bThrSysCtlExi = true;
         }
      }


      #region System ontroller related functions

      /// <summary>
      /// Dispatches a received message, first by message type and then by command. Internal
      /// messages change the button colors, Program messages only set reply flags, System replies
      /// are accepted silently, Robot messages drive the indicator, sounds and the arrow, and
      /// unknown combinations are spoken aloud.
      /// </summary>
      private void vHandleTxModeIncomingIrmMessages(stuIrm utsIrm)
      {

         switch (utsIrm.eMsgTyp)
         {
            case enuXrmTyp.Internal:
               {
                  switch (utsIrm.eMsgCmd)
                  {
                     // A cold start makes all command buttons ready. A warm start is only
                     // announced.
                     case enuXrmCmd.InternalRobotPowerUpStateChangeMessage:

                        switch (utsIrm.eRbtPwuSte)
                        {
                           case enuRbtPwuStmSte.ColdStarted:

                             // AllReady colors the four command buttons orange and the
                             // communication indicator green.
                             vHmiButtonIndicatorHandler(enuHmiBtnInd.AllReady);
                             break;

                           case enuRbtPwuStmSte.WarmStarted:

                              clsSpeakText.vSpeakText("robot, warm, started");
                              break;
                           default:

                              // Any other power-up state is spoken as unhandled.
                              clsSpeakText.vSpeakText("Sis 54, unhandled message");
                              break;
                        }


                        break;


                     default:
                        // An unexpected message was received
                        clsSpeakText.vSpeakText("Sis 1, r x mode, unhandled received message, type," + utsIrm.eMsgTyp + ", command," + utsIrm.eMsgCmd.ToString());
                        break;
                  }


                  break;
               }

            case enuXrmTyp.Program:
               {
                  switch (utsIrm.eMsgCmd)
                  {
                     // Incoming acknowledgements only set a flag. The controller picks the flag up
                     // on its next Idle tick, on the UI thread, so screen updates are never made on
                     // the receiving thread.
                     case enuXrmCmd.ProgramDownloadPassed:
                        _bSgnSysCtlStmPgmDwlAckRcv = true;
                        break;
                     case enuXrmCmd.ProgramDownloadFailed:
                        _bSgnSysCtlStmPgmDwlAckRcv = false;
                        break;

                     case enuXrmCmd.ProgramRunPassed:
                        _bSgnSysCtlStmPgmRunAckRcv = true;
                        break;
                     case enuXrmCmd.ProgramRunFailed:
                        _bSgnSysCtlStmPgmRunAckRcv = false;
                        break;

                     case enuXrmCmd.ProgramDownloadAndRunPassed:
                        _bSgnSysCtlStmPgmDlrAckRcv = true;
                        break;
                     case enuXrmCmd.ProgramDownloadAndRunFailed:
                        _bSgnSysCtlStmPgmDlrAckRcv = false;
                        break;

                     case enuXrmCmd.ProgramWarmResetPassed:
                        _bSgnSysCtlStmPgmWrsAckRcv = true;
                        break;
                     case enuXrmCmd.ProgramWarmResetFailed:
                        _bSgnSysCtlStmPgmWrsAckRcv = false;
                        break;

                     case enuXrmCmd.ProgramRobotAliveAcknowledgePassed:
                        _bSgnSysCtlStmPgmRarAckRcv = true;
                        break;
                     case enuXrmCmd.ProgramRobotAliveAcknowledgeFailed:
                        _bSgnSysCtlStmPgmRarAckRcv = false;
                        break;

                        
                     default:
                        // An unexpected message was received
                        clsSpeakText.vSpeakTextPlusInternalRobotMessageTypeAndCommand("Sis 0, unhandled received message,", utsIrm);
                        break;
                  }


                  break;
               }

            case enuXrmTyp.System:
               {
                  switch (utsIrm.eMsgCmd)
                  {

                     // Responses from the state machines on the other side are accepted without
                     // any action.
                     case enuXrmCmd.SystemRccRoomStateMachineAliveResponse:
                        break;
                     case enuXrmCmd.SystemRccRoomStateMachineStartResponse:

                        break;

                     case enuXrmCmd.SystemCommunicatorStateMachineAliveResponse:

                        break;
                     case enuXrmCmd.SystemCommunicatorStateMachineStartResponse:

                        break;
                     default:
                        // An unexpected message was received
                        clsSpeakText.vSpeakText("Sis 42, System controller, unhandled received message, type," + utsIrm.eMsgTyp + ", command," + utsIrm.eMsgCmd.ToString());
                        break;

                  }

                  break;
               }

            case enuXrmTyp.Robot:
               {
                  switch (utsIrm.eMsgCmd)
                  {
                     #region Robot statemachine to GUI statemachine (a this point it works as an own process) ...


                     // A robot awake report sets the communication colors to good and shows the
                     // arrow pointing in the true direction. Both block the UI thread until the
                     // arrow's sound has finished.
                     case enuXrmCmd.RobotAwakeReport:

                        vHmiButtonIndicatorHandler(enuHmiBtnInd.CommunicationGood);

                        vShowCommunicationArrow(true);

                        break;

                     case enuXrmCmd.RobotNumberSpeakMessage:
                        // The first data byte selects a sound, so the message needs at least one
                        // data byte. The values 1, 2, 4, 8, 16 and 32 play resources _1 to _6 in
                        // that order; for example 8 plays _4. Any other value is spoken as a
                        // number, so 3 is spoken as "3".
                        switch (utsIrm.yaMsgDta[0])
                        {
                           case 1:
                              // PlaySync blocks the UI thread until the sound ends, and the
                              // controller thread waits in Invoke during that time.
                              new SoundPlayer(nspEasyAsuro2p0.Properties.Resources._1).PlaySync();
                              break;
                           case 2:
                              new SoundPlayer(nspEasyAsuro2p0.Properties.Resources._2).PlaySync();
                              break;
                           case 4:
                              new SoundPlayer(nspEasyAsuro2p0.Properties.Resources._3).PlaySync();

                              break;
                           case 8:
                              new SoundPlayer(nspEasyAsuro2p0.Properties.Resources._4).PlaySync();
                              break;
                           case 16:
                              new SoundPlayer(nspEasyAsuro2p0.Properties.Resources._5).PlaySync();

                              break;

                           case 32:
                              new SoundPlayer(nspEasyAsuro2p0.Properties.Resources._6).PlaySync();
                              break;
                           default:

                              clsSpeakText.vSpeakText(utsIrm.yaMsgDta[0].ToString());
                              break;
                        }
                        break;

                     case enuXrmCmd.RobotLowBatteryAlarm:

                        // Plays the low battery warning through clsPlaySound with a named voice.
                        clsPlaySound.vSpeakerXPlayWavFileY("claire", "Robot reports a low battery");
                        break;


                     #endregion
                     // Other robot commands are ignored.
                     default:
                        break;
                  }

                  break;
               }

            // Signal messages are accepted and ignored.
            case enuXrmTyp.Signal:
               break;

            default:
               // An unexpected message was received
               clsSpeakText.vSpeakText("Sis 43, System controller, unhandled received message, type," + utsIrm.eMsgTyp + ", command," + utsIrm.eMsgCmd.ToString());
               break;
         }
      }

      #endregion

      #region Some VIO related functions

      /// <summary>
      /// Enables every entry in lstVioTyp, using its Count, while vDisableAllVioButtons stops at
      /// VIO_CNT.
      /// </summary>
      public void vEnableAllVioButtons()
      {

         for (int iVioTypVioBtnCnt = 0; iVioTypVioBtnCnt < clsF17VioTypes.lstVioTyp.Count; iVioTypVioBtnCnt++)
         {
            clsF17VioTypes.lstVioTyp[iVioTypVioBtnCnt].tbnVioBtn.Enabled = true;

         }


      }

      /// <summary>
      /// Disables the first VIO_CNT entries through their stored button references; each tbnVioBtn
      /// must be assigned.
      /// </summary>
      public void vDisableAllVioButtons()
      {

         // The list counts the VIOs only, not the START or the STOP
         for (int iVioTypVioBtnCnt = 0; iVioTypVioBtnCnt < (int)enuVioType.VIO_CNT; iVioTypVioBtnCnt++)
         {

            clsF17VioTypes.lstVioTyp[iVioTypVioBtnCnt].tbnVioBtn.Enabled = false;
         }
      }

      /// <summary>
      /// Enables the strip item at the index equal to the requested type. This relies on the order
      /// of tspVioTyp.Items matching the enum order from STA up to VIO_CNT. A type outside that
      /// range enables nothing.
      /// </summary>
      public void vEnableVioButtonX(enuVioType eVioTyp)
      {

         for (enuVioType eVioTypCnt = enuVioType.STA; eVioTypCnt < enuVioType.VIO_CNT; eVioTypCnt++)
         {
            if (eVioTypCnt == eVioTyp)
            {

               // Uses the strip's item list, not the button stored in lstVioTyp, so the two must
               // point at the same items.
               this.tspVioTyp.Items[(int)eVioTypCnt].Enabled = true;
            }
         }

      }

      /// <summary>
      /// Sets the exact pattern given: all buttons off, then each listed type on. An empty list
      /// leaves everything disabled, and duplicates only enable a button twice.
      /// </summary>
      public void vEnableVioButtonsFromVioTypesList(List<enuVioType> lst)
      {

         // Disable all...
         vDisableAllVioButtons();

         // then enable ...
         for (int iCnt = 0; iCnt < lst.Count; iCnt++)
         {

            vEnableVioButtonX(lst[iCnt]);

         }

      }

      /// <summary>
      /// Writes the link data of every occupied board field into the debug list box: location,
      /// previous, next and flow direction, then a blank separator line.
      /// </summary>
      public void vShowVioDataInDebugListbox()
      {
         this.lbxDbgVioDta.Items.Clear();

         // The outer loop runs over the vertical count and the inner loop over the horizontal
         // count, and the placer is indexed as [inner, outer].
         for (int iClmCnt = 0; iClmCnt < cstProgrammer.iNofVisVrtVio; iClmCnt++)
         {

            for (int iRowCnt = 0; iRowCnt < cstProgrammer.iNofVisHrzVio; iRowCnt++)
            {

               // Empty fields are null and are skipped.
               clsF11VioObject VioTevVio = this._clsF12VioPlc[iRowCnt, iClmCnt];

               if (VioTevVio != null)
               {

                  this.lbxDbgVioDta.Items.Add("Loc: " + VioTevVio.pntFld);
                  this.lbxDbgVioDta.Items.Add("Prv: " + VioTevVio.pntPrvVio);
                  this.lbxDbgVioDta.Items.Add("Nxt: " + VioTevVio.pntNxtVio0);
                  this.lbxDbgVioDta.Items.Add("Flw: " + VioTevVio.eVioFlwDir);
                  this.lbxDbgVioDta.Items.Add("");

               }
            }
         }

      }



      private void btnShwVioDtaInnLbx_Click(object sender, EventArgs e)
      {

         // Fills the debug list box on demand.
         this.vShowVioDataInDebugListbox();
      }

      /// <summary>
      /// Sends a single network alive request directly through the outgoing socket, bypassing the
      /// controller and the button colors.
      /// </summary>
      private void btnDbgCbxTst001_Click(object sender, EventArgs e)
      {

         stuIrm utsIrm = new stuIrm();
         utsIrm.eMsgTyp = enuXrmTyp.Network;
         utsIrm.eMsgCmd = enuXrmCmd.NetworkAliveRequest;


         this.vF01RxModeOutgoingDataHandler(utsIrm);
      }

      private void btnDbgRbtTst001_Click(object sender, EventArgs e)
      {
         
      }

      private void btnDbgRbtTst002_Click(object sender, EventArgs e)
      {


      }

      private void btnDbgRbtTst003_Click(object sender, EventArgs e)
      {
         
      }



      private void btnDbgRbtTst004_Click(object sender, EventArgs e)
      {
      }

      // Return the allow list (of plugs) --> Das sind die VIO plugs !!!
      public List<enuVioType> lstGetListWithValidNextVioTypes(enuVioType eVioTyp)
      {

         // Reads the allow string of the given type. It is a string of characters where a '1' at
         // position i allows type i next. Example: "0110" gives types 1 and 2. Any character other
         // than '1' counts as not allowed.
         List<enuVioType> lstRetAlwVioTyp = new List<enuVioType>();

         // The type is used as a list index, so it must lie within lstVioTyp.
         string sAllowList = clsF17VioTypes.lstVioTyp[(int)eVioTyp].sNxtVio;


         // with the allows List
         // get '1'


         for (int iAllCntr = 0; iAllCntr < sAllowList.Length; iAllCntr++)
         {
            if (sAllowList[iAllCntr] == '1')
            {
               // The position in the string becomes the enum value directly.
               lstRetAlwVioTyp.Add((enuVioType)iAllCntr);
            }
         }


         return lstRetAlwVioTyp;
      }

      /// <summary>
      /// True only if the previous type's allow string has '1' at the position of the next type. A
      /// next type beyond the string length gives false; for example, "101" with next type 2 gives
      /// true, and with next type 1 gives false.
      /// </summary>
      public bool bCheckForValidNextVioType(enuVioType enuPrvVioTyp, enuVioType enuNxtVioTyp)
      {

         string sAllowList = clsF17VioTypes.lstVioTyp[(int)enuPrvVioTyp].sNxtVio;

         for (int iAlwLstCnt = 0; iAlwLstCnt < sAllowList.Length; iAlwLstCnt++)
         {
            if ((sAllowList[iAlwLstCnt] == '1') && (iAlwLstCnt == (int)enuNxtVioTyp))
            {
               return true;
            }
         }

         return false;
      }



      public enuVioFlowDirection eGetVioFlowDirection(enuVioType eVioTyp)
      {

         // Flow direction stored for the type; the type must be a valid list index.
         return clsF17VioTypes.lstVioTyp[(int)eVioTyp].eFlwDir;

      }

      public int iGetNumberOfComboBoxes(enuVioType eVioTyp)
      {
         // Number of combo boxes the type needs, taken from its lstVioTyp entry.
         return clsF17VioTypes.lstVioTyp[(int)eVioTyp].iNofCbx;
      }


      /// <summary>
      /// Linear search over the first VIO_CNT entries, comparing sVioTxt with the given text after
      /// lowering both. "sta" and "STA" therefore match the same entry.
      /// </summary>
      public enuVioType eFindVioTypeByStringName(string sVioNam)
      {
         for(int iVioTypCnt =0; iVioTypCnt < (int)enuVioType.VIO_CNT; iVioTypCnt++)
         {
            if (clsF17VioTypes.lstVioTyp[iVioTypCnt].sVioTxt.ToLower() == sVioNam.ToLower()) return (enuVioType)iVioTypCnt;
         }


         // -1 is returned when nothing matches, and callers have to tell it apart from real types.
         return (enuVioType)(-1);
      }




      /// <summary>
      /// Finds the entry whose stored eVioTyp equals the request, rather than indexing by value,
      /// and returns its sVioNam (not the sVioTxt used by the tag lookup). It returns an empty
      /// string when no entry matches.
      /// </summary>
      public string sFindVioNameByVioType(enuVioType eVioTyp)
      {


         for (int iVioTypCnt = 0; iVioTypCnt < (int)enuVioType.VIO_CNT; iVioTypCnt++)
         {
            clsF17VioTypes.stuVioTypDta stVioTypDta =   clsF17VioTypes.lstVioTyp[iVioTypCnt];
            if (stVioTypDta.eVioTyp == eVioTyp)
            {
               return clsF17VioTypes.lstVioTyp[iVioTypCnt].sVioNam;
            }
         }
   

         return "";

      }

      /// <summary>
      /// Returns the image currently on the button of the requested type, searching all entries. A
      /// type that no entry holds throws, since callers expect every type to have a button.
      /// </summary>
      public System.Drawing.Image imgGetVioButtonImageFromVioType(enuVioType eReqVioTyp)
      {

         foreach (clsF17VioTypes.stuVioTypDta VioDat in clsF17VioTypes.lstVioTyp)
         {
            if (VioDat.eVioTyp == eReqVioTyp)
            {
               return VioDat.tbnVioBtn.Image;
            }
         }

         // Fehler: Der Vio wurde nicht gefunden.

         throw new Exception("Development error: Vio type '" + eReqVioTyp + "' not found in Vio types list");
      }

      /// <summary>
      /// Removes the first VIO_CNT items of the object strip. The strip must hold at least that
      /// many items.
      /// </summary>
      public void vRemoveToolButtonsFromToolbarStrip()
      {
         for (int iIx = 0; iIx < (int)enuVioType.VIO_CNT; iIx++)
         {
            // This always removes the first item, so it clears the first VIO_CNT items no
            // matter what order they are in.
            this.tspVioTyp.Items.Remove(this.tspVioTyp.Items[0]);
         }
      }


      /// <summary>
      /// Creates VIO_CNT buttons of the given size, appends them to the object strip, and links
      /// each one to its lstVioTyp entry. It expects the strip to be empty beforehand, so that
      /// button i lands at index i and vEnableVioButtonX finds it there.
      /// </summary>
      public void vAddToolButtonsToToolbarStrip(System.Drawing.Size sizTspBtnPix)
      {
         // Now calculate the size of each button ...

         for (int iIx = 0; iIx < (int)enuVioType.VIO_CNT; iIx++)
         {
            ToolStripButton tsbAdd = new ToolStripButton();
            // AutoSize off keeps the requested size; with SizeToFit the image is scaled to that
            // size.
            tsbAdd.AutoSize = false;

            tsbAdd.Size = sizTspBtnPix;

            tsbAdd.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            tsbAdd.TextImageRelation = TextImageRelation.Overlay;


            this.tspVioTyp.Items.Add(tsbAdd);

            // The entry is read, its button reference set, and written back to the list, so later
            // lookups through lstVioTyp see the new button.
            clsF17VioTypes.stuVioTypDta stuVioTyp = clsF17VioTypes.lstVioTyp[iIx];
            stuVioTyp.tbnVioBtn = tsbAdd;
            clsF17VioTypes.lstVioTyp[iIx] = stuVioTyp;


            // Runtime buttons use the integer-tag handlers, not the designer's string-tag ones.
            tsbAdd.MouseUp += new MouseEventHandler(this.evtVioButtonMouseUp);
            tsbAdd.MouseDown += new MouseEventHandler(this.evtVioButtonMouseDown);
            // The index is stored as an int, which evtVioButtonMouseUp casts back to enuVioType.
            tsbAdd.Tag = iIx;
            // New buttons start disabled until a selection enables the allowed next types.
            this.tspVioTyp.Items[iIx].Enabled = false;
         }
      }

      /// <summary>
      /// Records the type of the released runtime button and hands it to the placer together with a
      /// fresh debug list.
      /// </summary>
      public void evtVioButtonMouseUp(object sender, MouseEventArgs args)
      {
         // Unboxing requires the Tag to be the int set in vAddToolButtonsToToolbarStrip; a string
         // Tag from a designer button would fail this cast.
         this._eCurSelVioBtnVioTyp = (enuVioType)((ToolStripButton)sender).Tag;

         List<string> lstDbgOut = new List<string>();


         _clsF12VioPlc.vHandleVioButtonMouseUp(this._eCurSelVioBtnVioTyp, lstDbgOut);


      }

      /// <summary>
      /// Records the type on press as well, so the field is current even before the release.
      /// </summary>
      private void evtVioButtonMouseDown(object sender, MouseEventArgs args)
      {

         this._eCurSelVioBtnVioTyp = (enuVioType)((ToolStripButton)sender).Tag;

      }
     

      /// <summary>
      /// Applies the allow string of the given type to the buttons: a '1' enables the button at
      /// that position and any other character disables it. Positions beyond the string length are
      /// left as they are. Example: "1010" enables types 0 and 2 and disables types 1 and 3.
      /// </summary>
      public void evtEnableNextValidVioButtons(enuVioType enuVioTyp)
      {
         clsF17VioTypes.stuVioTypDta stuCurVioTyp = clsF17VioTypes.lstVioTyp[(int)enuVioTyp];

         string sAllowList = stuCurVioTyp.sNxtVio;

         for (int iChrPos = 0; iChrPos < sAllowList.Length; iChrPos++)
         {
            if (sAllowList[iChrPos] == '1')
            {
               clsF17VioTypes.stuVioTypDta stuNxtVioTyp = clsF17VioTypes.lstVioTyp[iChrPos];

               // The button is a reference type, so enabling it through the local copy of the
               // entry changes the real button.
               stuNxtVioTyp.tbnVioBtn.Enabled = true;

            }
            else
            {
               // Turn it off
               clsF17VioTypes.lstVioTyp[iChrPos].tbnVioBtn.Enabled = false;
            }

         }
      }

      

      #endregion


      #region Control Button related functions


      private void tsbDld_Click(object sender, EventArgs e)
      {
         // Only one press is taken at a time. The controller takes it on its next Idle tick, so
         // only the controller sets _eSysCtlSte and a press cannot overwrite a request or reply.
         if (_eHmiBtnSte != enuHmiBtnSte.NonPressed) return;
         _eHmiBtnSte = enuHmiBtnSte.DownloadPressed;

      }

      /// <summary>
      /// Queues a download-and-run press; it is ignored while another press is still waiting.
      /// </summary>
      private void tsbDlr_Click(object sender, EventArgs e)
      {
         if (_eHmiBtnSte != enuHmiBtnSte.NonPressed) return;
         _eHmiBtnSte = enuHmiBtnSte.DownloadAndRunPressed;

      }

      private void tsbRun_Click(object sender, EventArgs e)
      {
         // Queues a run press under the same one-slot rule.
         if (_eHmiBtnSte != enuHmiBtnSte.NonPressed) return;
         _eHmiBtnSte = enuHmiBtnSte.RunPressed;

      }

      private void tsbRst_Click(object sender, EventArgs e)
      {
         // Queues a reset press under the same one-slot rule.
         if (_eHmiBtnSte != enuHmiBtnSte.NonPressed) return;
         _eHmiBtnSte = enuHmiBtnSte.ResetPressed;

      }


      /// <summary>
      /// Wired to the communication indicator tsbRcs; it queues an alive request press.
      /// </summary>
      private void tsbNooCom_Click(object sender, EventArgs e)
      {
         if (_eHmiBtnSte != enuHmiBtnSte.NonPressed) return;
         _eHmiBtnSte = enuHmiBtnSte.CommPressed;

      }





      #endregion 


      #region Now more about the system controller ...

      /// <summary>
      /// Body of the controller thread. Each loop pass runs one controller step on the UI thread
      /// and then sleeps, so the real period is the step time plus the sleep. A step that plays a
      /// sound with PlaySync lengthens the period accordingly.
      /// </summary>
      private void vSystemControllerThread()
      {
         // Cleared at start, so an exit request made before the thread ran is overwritten.
         _bThrSysCtlExi = false;
         while (_bThrSysCtlExi == false)
         {

            // Each pass runs on the UI thread, where the buttons, the arrow and the dialogs
            // belong, and this thread waits for it, so two passes never overlap.
            this.Invoke(new MethodInvoker(vSystemController));
            // Uses the same constant as the controller timeout timer.
            Thread.Sleep(cstProgrammer.iSysStmCtlTmoMsc);
         }
      }

      /// <summary>
      /// Builds a message that has only a type and a command, with no data, and passes it to
      /// vF01TxModeOutgoingDataHandler.
      /// </summary>
      private void vTxModeSendIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
      {
         stuIrm utsIrm = new stuIrm();
         utsIrm.eMsgTyp = eMsgTyp;
         utsIrm.eMsgCmd = eMsgCmd;
         vF01TxModeOutgoingDataHandler(utsIrm);
      }



      /// <summary>
      /// Timeout in milliseconds = 500 + 5 × (marshalled size of stuIrm + data length). For
      /// example, a 20-byte struct with 10 data bytes gives 500 + 150 = 650. The parameter is the
      /// data array, and only its length is used.
      /// </summary>
      private int iCalculateMessageTimeoutFromMessageDataLength(byte[] yaMsgLen)
      {
         int iRtnTmoVal;

         int iMsgHdrLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(stuIrm));

         iMsgHdrLen += yaMsgLen.Length;

         iRtnTmoVal = 500 + iMsgHdrLen * 5;

         return iRtnTmoVal;

      }

      /// <summary>
      /// Sets the given image on every other button of the same strip. Every item on the owner
      /// strip must be a ToolStripButton, because the foreach casts each item to that type.
      /// </summary>
      static private void vSetRemainingRobotControlButtonsToColorX(ToolStripItem tsb, System.Drawing.Image img)
      {
         ToolStrip tsp = tsb.Owner;

         foreach (ToolStripButton RemainingBtn in tsp.Items)
         {
            if (RemainingBtn != tsb)
            {
               RemainingBtn.Image = img;
            }

         }
      }

      /// Converts a state to an audible text string

      private string sConvertSystemStateMachineStateToAudioTextString(enuSysCtlSte eReqSysCtlSte)
      {


         // Starts from the enum member's name and splits it into spoken words.
         string sRet = eReqSysCtlSte.ToString();


         // Inserts ", " before each capital letter after the first and jumps past the inserted
         // text. Example: "HandleRunResponse" becomes "Handle, Run, Response". Because the jump
         // skips one character too many, a capital directly after another capital is not split.
         for (int iSpcCnt = 1; iSpcCnt < sRet.Length; iSpcCnt++)
         {
            if (sRet[iSpcCnt] >= 'A' && sRet[iSpcCnt] <= 'Z')
            {
               sRet = sRet.Insert(iSpcCnt, ", ");
               iSpcCnt = iSpcCnt + 3;
            }
         }

         return sRet;
      }






      #region Handling of the HMI buttons ...

     

      /// <summary>
      /// Sets one command button's image to the resource for the requested color and stores that
      /// color in the button's Tag. The Tag is the only record of the current color and is read by
      /// all other color logic. A color with no case for that button, such as Orange for the
      /// communication indicator, changes neither the image nor the Tag.
      /// </summary>
      private void vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp eReqHmiBtnTyp, enuHmiBtnCol eReqHmiBtnCol)
      {

         switch (eReqHmiBtnTyp)
         {

            #region Download indicator color ...
            // All five colors exist for the three program buttons and for reset.
            case enuHmiBtnTyp.Download:
               switch (eReqHmiBtnCol)
               {
                  case enuHmiBtnCol.Blue:
                     this.tsbDld.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download__3D__Blue;
                     this.tsbDld.Tag = enuHmiBtnCol.Blue;

                     break;
                  case enuHmiBtnCol.Green:
                     this.tsbDld.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download__3D__Green;
                     this.tsbDld.Tag = enuHmiBtnCol.Green;

                     break;
                  case enuHmiBtnCol.Orange:
                     this.tsbDld.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download__3D__Orange;
                     this.tsbDld.Tag = enuHmiBtnCol.Orange;

                     break;
                  case enuHmiBtnCol.Red:
                     this.tsbDld.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download__3D__Red;
                     this.tsbDld.Tag = enuHmiBtnCol.Red;
                     break;
                  case enuHmiBtnCol.Yellow:
                     this.tsbDld.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download__3D__Yellow;
                     this.tsbDld.Tag = enuHmiBtnCol.Yellow;
                     break;
               }
               // Only the download button is made visible again here.
               this.tsbDld.Visible = true;


               break;

            #endregion


            #region Run indicator color ...
            case enuHmiBtnTyp.Run:
               switch (eReqHmiBtnCol)
               {
                  case enuHmiBtnCol.Blue:
                     this.tsbRun.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Run__3D__Blue;
                     this.tsbRun.Tag = enuHmiBtnCol.Blue;
                     break;
                  case enuHmiBtnCol.Green:
                     this.tsbRun.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Run__3D__Green;
                     this.tsbRun.Tag = enuHmiBtnCol.Green;
                     break;
                  case enuHmiBtnCol.Orange:
                     this.tsbRun.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Run__3D__Orange;
                     this.tsbRun.Tag = enuHmiBtnCol.Orange;
                     break;
                  case enuHmiBtnCol.Red:
                     this.tsbRun.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Run__3D__Red;
                     this.tsbRun.Tag = enuHmiBtnCol.Red;
                     break;
                  case enuHmiBtnCol.Yellow:
                     this.tsbRun.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Run__3D__Yellow;
                     this.tsbRun.Tag = enuHmiBtnCol.Yellow;
                     break;
               }
               break;

            #endregion


            #region Download and run indicator color ...
            case enuHmiBtnTyp.DownloadRun:
               switch (eReqHmiBtnCol)
               {
                  case enuHmiBtnCol.Blue:
                     this.tsbDlr.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download_Run__3D__Blue;
                     this.tsbDlr.Tag = enuHmiBtnCol.Blue;
                     break;
                  case enuHmiBtnCol.Green:
                     this.tsbDlr.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download_Run__3D__Green;
                     this.tsbDlr.Tag = enuHmiBtnCol.Green;
                     break;
                  case enuHmiBtnCol.Orange:
                     this.tsbDlr.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download_Run__3D__Orange;
                     this.tsbDlr.Tag = enuHmiBtnCol.Orange;

                     break;
                  case enuHmiBtnCol.Red:
                     this.tsbDlr.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download_Run__3D__Red;
                     this.tsbDlr.Tag = enuHmiBtnCol.Red;
                     break;
                  case enuHmiBtnCol.Yellow:
                     this.tsbDlr.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download_Run__3D__Yellow;
                     this.tsbDlr.Tag = enuHmiBtnCol.Yellow;
                     break;
               }
               break;

            #endregion


            #region Reset indicator color ...
            case enuHmiBtnTyp.Reset:
               switch (eReqHmiBtnCol)
               {
                  case enuHmiBtnCol.Blue:
                     this.tsbRst.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Reset__3D__Blue;
                     this.tsbRst.Tag = enuHmiBtnCol.Blue;
                     break;
                  case enuHmiBtnCol.Green:
                     this.tsbRst.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Reset__3D__Green;
                     this.tsbRst.Tag = enuHmiBtnCol.Green;
                     break;
                  case enuHmiBtnCol.Orange:
                     this.tsbRst.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Reset__3D__Orange;
                     this.tsbRst.Tag = enuHmiBtnCol.Orange;
                     break;
                  case enuHmiBtnCol.Red:
                     this.tsbRst.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Reset__3D__Red;
                     this.tsbRst.Tag = enuHmiBtnCol.Red;
                     break;
                  case enuHmiBtnCol.Yellow:
                     this.tsbRst.Image = nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Reset__3D__Yellow;
                     this.tsbRst.Tag = enuHmiBtnCol.Yellow;
                     break;
               }
               break;

            #endregion


            #region Communication status indicator color ...
            // The communication indicator has images for four colors only; Orange is not among
            // them.
            case enuHmiBtnTyp.CommStatus:
               switch (eReqHmiBtnCol)
               {
                  case enuHmiBtnCol.Blue:
                     this.tsbRcs.Image = nspEasyAsuro2p0.Properties.Resources.Comm__panel__Search___blue__32x32__color;
                     this.tsbRcs.Tag = enuHmiBtnCol.Blue;
                     break;
                  case enuHmiBtnCol.Green:
                     this.tsbRcs.Image = nspEasyAsuro2p0.Properties.Resources.Comm__panel__Comm__Okay__green__32x32__color;
                     this.tsbRcs.Tag = enuHmiBtnCol.Green;
                     break;
                  case enuHmiBtnCol.Red:
                     this.tsbRcs.Image = nspEasyAsuro2p0.Properties.Resources.Comm__panel__No_Comm___red__32x32__color;
                     this.tsbRcs.Tag = enuHmiBtnCol.Red;
                     break;
                  case enuHmiBtnCol.Yellow:
                     this.tsbRcs.Image = nspEasyAsuro2p0.Properties.Resources.Comm__panel__Bad_Comm___yellow__32x32__color;
                     this.tsbRcs.Tag = enuHmiBtnCol.Yellow;
                     break;
               }
               break;

               #endregion
         }

         // Pumps messages so the new image is painted even while the UI thread stays busy, for
         // example before a PlaySync sound. Queued clicks and controller passes can also run here.
         Application.DoEvents();
      }

      /// <summary>
      /// Calls vSetHmiButtonXIndicatorToColorY only for the buttons whose Tag differs from the
      /// requested color. Every Tag must already hold an enuHmiBtnCol, as set in the constructor.
      /// </summary>
      private void vUpdateHmiButtonColors(
         enuHmiBtnCol eTsbDldCol,
         enuHmiBtnCol eTsbRunCol,
         enuHmiBtnCol eTsbDlrCol,
         enuHmiBtnCol eTsbRstCol,
         enuHmiBtnCol eTsbRcsCol)
      {

         // Only upon color change a button will be updated (which saves CPU time)
         if ((enuHmiBtnCol)this.tsbDld.Tag != eTsbDldCol) this.vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Download, eTsbDldCol);
         if ((enuHmiBtnCol)this.tsbRun.Tag != eTsbRunCol) this.vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Run, eTsbRunCol);
         if ((enuHmiBtnCol)this.tsbDlr.Tag != eTsbDlrCol) this.vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.DownloadRun, eTsbDlrCol);
         if ((enuHmiBtnCol)this.tsbRst.Tag != eTsbRstCol) this.vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Reset, eTsbRstCol);
         if ((enuHmiBtnCol)this.tsbRcs.Tag != eTsbRcsCol) this.vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.CommStatus, eTsbRcsCol);

         Application.DoEvents();

      }


      /// <summary>
      /// Maps an indicator request to the five button colors. It starts from the current colors,
      /// forces the communication indicator to red as the default, and lets each case override
      /// them. Busy and Passed cases apply the colors at once, play a sound and return. The other
      /// cases fall through to one final update. Only AllDisabled and AllEnabled change the Enabled
      /// state.
      /// </summary>
      public void vHmiButtonIndicatorHandler(enuHmiBtnInd eReqHmiButInd)
      {

         // Before each change is final, let the default  :-)
         enuHmiBtnCol eBtnDld =  ((enuHmiBtnCol)this.tsbDld.Tag);
         enuHmiBtnCol eBtnRun =  ((enuHmiBtnCol)this.tsbRun.Tag);
         enuHmiBtnCol eBtnDlr =  ((enuHmiBtnCol)this.tsbDlr.Tag);
         enuHmiBtnCol eBtnRst =  ((enuHmiBtnCol)this.tsbRst.Tag);
         enuHmiBtnCol eBtnRcs =  ((enuHmiBtnCol)this.tsbRcs.Tag);

         // Any case that does not set the communication color, such as AllDisabled, AllEnabled or
         // an unknown request, leaves the indicator red.
         eBtnRcs = enuHmiBtnCol.Red;

         switch (eReqHmiButInd)
         {

            // The colors stay as they are apart from the forced red indicator; only Enabled is
            // cleared.
            case enuHmiBtnInd.AllDisabled:

               // Initially all buttons are red and 'off'
               this.tsbDld.Enabled = false;
               this.tsbRun.Enabled = false;
               this.tsbDlr.Enabled = false;
               this.tsbRst.Enabled = false;
               this.tsbRcs.Enabled = false;
               break;

            case enuHmiBtnInd.AllEnabled:

               this.tsbDld.Enabled = true;
               this.tsbRun.Enabled = true;
               this.tsbDlr.Enabled = true;
               this.tsbRst.Enabled = true;
               this.tsbRcs.Enabled = true;
               break;

            // Same colors as CommunicationGood.
            case enuHmiBtnInd.AllReady:// comm rx
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Green;

               break;

            case enuHmiBtnInd.AllFailed:
               eBtnDld = enuHmiBtnCol.Red;
               eBtnRun = enuHmiBtnCol.Red;
               eBtnDlr = enuHmiBtnCol.Red;
               eBtnRst = enuHmiBtnCol.Red;
               eBtnRcs = enuHmiBtnCol.Red;

               break;

            case enuHmiBtnInd.CommunicationGood:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Green;


               break;


            // The colors are updated before the blocking sound, so the blue busy state is visible
            // while it plays.
            case enuHmiBtnInd.ProgramDownloadBusy:
               eBtnDld = enuHmiBtnCol.Blue;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Blue;
            
               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);

               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.button_download).PlaySync();

               return;


            // Green download and communication colors, followed by the acknowledge sound.
            case enuHmiBtnInd.ProgramDownloadPassed:
               eBtnDld = enuHmiBtnCol.Green;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Green;

               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);

               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.sound_message_acknowledged).PlaySync();

               return;
            // A failed download turns every button red; the error text is shown by the
            // controller's response handler.
            case enuHmiBtnInd.ProgramDownloadFailed:
               eBtnDld = enuHmiBtnCol.Red;

               eBtnRun = enuHmiBtnCol.Red;
               eBtnDlr = enuHmiBtnCol.Red;
               eBtnRst = enuHmiBtnCol.Red;
               eBtnRcs = enuHmiBtnCol.Red;

               break;





            // Blue run and communication colors while the run sound plays.
            case enuHmiBtnInd.ProgramRunBusy:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Blue;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Blue;
               
               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);

               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.button_run).PlaySync();

               return;

            case enuHmiBtnInd.ProgramRunPassed:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Green;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Green;

               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);
               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.sound_message_acknowledged).PlaySync();

               return;
            case enuHmiBtnInd.ProgramRunFailed:
               eBtnDld = enuHmiBtnCol.Red;

               eBtnRun = enuHmiBtnCol.Red;
               eBtnDlr = enuHmiBtnCol.Red;
               eBtnRst = enuHmiBtnCol.Red;
               eBtnRcs = enuHmiBtnCol.Red;

               break;



            // Blue download-and-run and communication colors while its sound plays.
            case enuHmiBtnInd.ProgramDownloadRunBusy:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Blue;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Blue;
               
               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);

               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.button_download_run).PlaySync();

               return;

            case enuHmiBtnInd.ProgramDownloadRunPassed:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Green;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Green;

               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);
               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.sound_message_acknowledged).PlaySync();

               return;
            case enuHmiBtnInd.ProgramDownloadRunFailed:
               eBtnDld = enuHmiBtnCol.Red;
               eBtnRun = enuHmiBtnCol.Red;
               eBtnDlr = enuHmiBtnCol.Red;
               eBtnRst = enuHmiBtnCol.Red;
               eBtnRcs = enuHmiBtnCol.Red;

               break;





            // Keeps red buttons red and turns the others orange, with reset and communication
            // blue. Example: download green and run red become download orange and run red.
            case enuHmiBtnInd.ProgramWarmResetBusy:

               if (eBtnDld != enuHmiBtnCol.Red) eBtnDld = enuHmiBtnCol.Orange;
               if (eBtnRun != enuHmiBtnCol.Red) eBtnRun = enuHmiBtnCol.Orange;
               if (eBtnDlr != enuHmiBtnCol.Red) eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Blue;
               eBtnRcs = enuHmiBtnCol.Blue;

               break;

            case enuHmiBtnInd.ProgramWarmResetPassed:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Green;
               eBtnRcs = enuHmiBtnCol.Green;

               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);
               new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.sound_message_acknowledged).PlaySync();

               return;
            // On a failed warm reset the colors are applied first, then the no-communication error
            // is reported here.
            case enuHmiBtnInd.ProgramWarmResetFailed:
               eBtnDld = enuHmiBtnCol.Red;
               eBtnRun = enuHmiBtnCol.Red;
               eBtnDlr = enuHmiBtnCol.Red;
               eBtnRst = enuHmiBtnCol.Red;
               eBtnRcs = enuHmiBtnCol.Red;
               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);

               clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.There_is_no_communication_with_the_robot);
               return;



            // Like the warm reset busy case, except that reset changes only from green to orange.
            // The arrow is shown with false, which blocks until its sound ends.
            case enuHmiBtnInd.ProgramAliveRequestBusy:

               if (eBtnDld != enuHmiBtnCol.Red) eBtnDld = enuHmiBtnCol.Orange;
               if (eBtnRun != enuHmiBtnCol.Red) eBtnRun = enuHmiBtnCol.Orange;
               if (eBtnDlr != enuHmiBtnCol.Red) eBtnDlr = enuHmiBtnCol.Orange;
               if (eBtnRst == enuHmiBtnCol.Green) eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Blue;

               vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);

               vShowCommunicationArrow(false);
               return;



            // Returns to the ready colors with a green indicator.
            case enuHmiBtnInd.ProgramAliveRequestPassed:
               eBtnDld = enuHmiBtnCol.Orange;
               eBtnRun = enuHmiBtnCol.Orange;
               eBtnDlr = enuHmiBtnCol.Orange;
               eBtnRst = enuHmiBtnCol.Orange;
               eBtnRcs = enuHmiBtnCol.Green;
               break;

            case enuHmiBtnInd.ProgramAliveRequestFailed:
               eBtnDld = enuHmiBtnCol.Red;
               eBtnRun = enuHmiBtnCol.Red;
               eBtnDlr = enuHmiBtnCol.Red;
               eBtnRst = enuHmiBtnCol.Red;
               eBtnRcs = enuHmiBtnCol.Red;
               break;


            // Test pattern that sets all five colors to green.
            case enuHmiBtnInd.TestAllGreen:
               eBtnDld = enuHmiBtnCol.Green;
               eBtnRun = enuHmiBtnCol.Green;
               eBtnDlr = enuHmiBtnCol.Green;
               eBtnRst = enuHmiBtnCol.Green;
               eBtnRcs = enuHmiBtnCol.Green;
               break;


            // Test pattern that sets all five colors to yellow.
            case enuHmiBtnInd.TestAllYellow:
               eBtnDld = enuHmiBtnCol.Yellow;
               eBtnRun = enuHmiBtnCol.Yellow;
               eBtnDlr = enuHmiBtnCol.Yellow;
               eBtnRst = enuHmiBtnCol.Yellow;
               eBtnRcs = enuHmiBtnCol.Yellow;
               break;

            // Whrong parameter passed
            default:
               // The four command buttons turn yellow, the indicator stays red from the default,
               // and a spoken error follows.
               eBtnDld = enuHmiBtnCol.Yellow;
               eBtnRun = enuHmiBtnCol.Yellow;
               eBtnDlr = enuHmiBtnCol.Yellow;
               eBtnRst = enuHmiBtnCol.Yellow;

               clsSpeakText.vSpeakText("error 345");
               break;
         }


         // Update colors if they changed
         vUpdateHmiButtonColors(eBtnDld, eBtnRun, eBtnDlr, eBtnRst, eBtnRcs);


      }




      /// <summary>
      /// Reports an error and returns false when the placer's token list is empty; otherwise
      /// returns true.
      /// </summary>
      private bool bCheckAndReportUnwantedEmptyTokenList()
      {

         if (_clsF12VioPlc.yaTknLst.Length == 0)
         {
            // No program to store, no program to run ... and we leave.
            clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.No_vio_program_found);
            
            return false;
         }

         return true;
      }

      /// <summary>
      /// Decides on a queued press by looking at the current color of the pressed button. Red
      /// reports no communication, orange or green starts the action, blue means busy. It returns
      /// the next controller state, which is Idle when nothing is to be sent.
      /// </summary>
      private enuSysCtlSte eHandleHmiButtonPress(enuHmiBtnSte ePrsBtn)
      {

         switch (ePrsBtn)
         {
            case enuHmiBtnSte.DownloadPressed:
               {
                  #region Button download ...


                  // The color in the Tag is the button's state; it is never read from the image.
                  enuHmiBtnCol eTsbBtnDldCol = (enuHmiBtnCol)this.tsbDld.Tag;

                  switch (eTsbBtnDldCol)
                  {

                     case enuHmiBtnCol.Red:
                        clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.no_communication_with_the_robot);
                        break;
                     case enuHmiBtnCol.Orange:
                     case enuHmiBtnCol.Green:

                        // The interpreter runs before the download is accepted. Only a true result
                        // sets the busy colors and moves to DownloadRequest.
                        if (_sktRunVioFlowInterpreter(true) == true)
                        {


                           vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramDownloadBusy);
                           return enuSysCtlSte.DownloadRequest;

                        }
                        break;

                     case enuHmiBtnCol.Blue:

                        // The press is dropped with a spoken busy notice.
                        clsSpeakText.vSpeakText("Download Busy");

                        break;
                  }


                  #endregion
               }
               break;



            case enuHmiBtnSte.RunPressed:
               {
                  #region Button run ...

                  // Special case: empty program and command 'Run' has been pressed:
                  // HMI has to take care in this case

                  enuHmiBtnCol eTsbBtnRunCol = (enuHmiBtnCol)this.tsbRun.Tag;

                  switch (eTsbBtnRunCol)
                  {

                     case enuHmiBtnCol.Red:
                        clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.no_communication_with_the_robot);
                        break;
                     case enuHmiBtnCol.Orange:
                     case enuHmiBtnCol.Green:

                        // Run does not call the interpreter; it only checks that a token list
                        // already exists.
                        if (this.bCheckAndReportUnwantedEmptyTokenList() == true)
                        {
                           vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramRunBusy);
                           return enuSysCtlSte.RunRequest;
                        }
                        break;

                     case enuHmiBtnCol.Blue:
                        clsSpeakText.vSpeakText("Run Busy");
                        break;
                  }


                  #endregion
               }
               break;

            case enuHmiBtnSte.DownloadAndRunPressed:
               {
                  #region Button download and run ...

                  enuHmiBtnCol eTsbBtnDlrCol = (enuHmiBtnCol)this.tsbDlr.Tag;

                  switch (eTsbBtnDlrCol)
                  {

                     case enuHmiBtnCol.Red:
                        clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.no_communication_with_the_robot);
                        break;
                     case enuHmiBtnCol.Orange:
                     case enuHmiBtnCol.Green:

                        // Download-and-run runs the interpreter first, in the same way as
                        // download.
                        if (_sktRunVioFlowInterpreter(true) == true)
                        {

                           vHmiButtonIndicatorHandler( enuHmiBtnInd.ProgramDownloadRunBusy);
                           return enuSysCtlSte.DownloadAndRunRequest;

                        }
                        break;

                     case enuHmiBtnCol.Blue:

                        clsSpeakText.vSpeakText("Download Run Busy");
                        break;
                  }
                  #endregion
               }
               break;

            case enuHmiBtnSte.ResetPressed:
               {
                  #region Button reset ...


                  // Reset is accepted even from red, so it is possible to recover after a failure.
                  // Blue is ignored, and any other color falls through to Idle.
                  enuHmiBtnCol eTsbBtnRstCol = (enuHmiBtnCol)this.tsbRst.Tag;
                  switch (eTsbBtnRstCol)
                  {

                     case enuHmiBtnCol.Red:
                     case enuHmiBtnCol.Orange:
                     case enuHmiBtnCol.Green:
                        vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramWarmResetBusy);
                        // The bell plays after the busy colors are shown, and before the request
                        // is sent on the next pass.
                        new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.ngdbell).PlaySync();

                        return enuSysCtlSte.ResetRequest;

                     case enuHmiBtnCol.Blue:
                        return enuSysCtlSte.Idle;

                  }

                  #endregion
               }
               break;

            case enuHmiBtnSte.CommPressed:
               {
                  #region Button communication ...


                  // Red and green start an alive request; blue, yellow and any other color leave
                  // the press without effect.
                  enuHmiBtnCol  eTsbBtnRcsCol = (enuHmiBtnCol)this.tsbRcs.Tag;
                  switch (eTsbBtnRcsCol)
                  {

                     case enuHmiBtnCol.Blue:

                        // Is already busy and is still looking for communication
                        break;

                     case enuHmiBtnCol.Yellow:
                        // Search for noisy communication

                        break;

                     case enuHmiBtnCol.Red:
                     case enuHmiBtnCol.Green:

                        vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramAliveRequestBusy);
                        return enuSysCtlSte.AliveRequest;

                  }
                  #endregion
               }
               break;
            default:
               clsSpeakText.vSpeakText("Development error, F01 1");
               // The controller has no case for this state, so its default branch announces it and
               // stops the controller thread.
               return enuSysCtlSte.UnhandledDevelopmentError;
         }


         return enuSysCtlSte.Idle;
      }


      /// <summary>
      /// One controller step. Idle takes a queued press first, otherwise the first reply flag that
      /// is set. A request state sends its message; a Handle state reports the reply, clears its
      /// flag and returns to Idle. A reply therefore takes two passes: one to select the Handle
      /// state and one to process it.
      /// </summary>
      private void vSystemController()
      {

         byte[] yaTkn;
         stuIrm utsInternalRxModeMessageOut;
         // Shared message that the run, download-and-run, reset and alive states fill in. It is
         // new on every pass.
         utsInternalRxModeMessageOut = new stuIrm();

         // Runs every 100 ms, on the UI thread for the controller thread. Each request state
         // sends exactly one message and falls back to Idle, so a request never repeats on later
         // ticks; replies arrive later through the nullable acknowledge flags.
         switch (_eSysCtlSte)
         {

            case enuSysCtlSte.Idle:
               #region Idle

               // A press outranks any waiting reply, and the return ends this pass.
               if (_eHmiBtnSte != enuHmiBtnSte.NonPressed)
               {

                  // Clicks handled by the DoEvents calls inside this call find the slot still
                  // occupied and are dropped. The slot is emptied only afterwards.
                  _eSysCtlSte = eHandleHmiButtonPress(_eHmiBtnSte);
                  _eHmiBtnSte = enuHmiBtnSte.NonPressed;
                  return;
               }

               else if (_bSgnSysCtlStmPgmDwlAckRcv != null)
               {
                  // Only the state changes here; the reply is handled on the next pass.
                  _eSysCtlSte = enuSysCtlSte.HandleDownloadResponse;
               }

               else if (_bSgnSysCtlStmPgmRunAckRcv != null)
               {
                  _eSysCtlSte = enuSysCtlSte.HandleRunResponse;
               }

               else if (_bSgnSysCtlStmPgmDlrAckRcv != null)
               {
                  _eSysCtlSte = enuSysCtlSte.HandleDownloadRunResponse;
               }

               else if (_bSgnSysCtlStmPgmWrsAckRcv != null)
               {
                  _eSysCtlSte = enuSysCtlSte.HandleWarmResetResponse;
               }

               else if (_bSgnSysCtlStmPgmRarAckRcv != null)
               {
                  _eSysCtlSte = enuSysCtlSte.HandleAliveRequestResponse;
               }
               #endregion
               break;

            case enuSysCtlSte.DownloadRequest:
               #region Download request

               // The token list is read when the message is sent, not when the button was pressed.
               yaTkn = _clsF12VioPlc.yaTknLst;

               if (yaTkn.Length == 0)
               {
                  // An empty list sends nothing and returns to Idle.
                  clsSpeakText.vSpeakText("Sis 41, empty token list");
                  _eSysCtlSte = enuSysCtlSte.Idle;
                  return;
               }

               stuIrm utsIrm;
               utsIrm = new stuIrm();

               utsIrm.eMsgTyp = enuXrmTyp.Program;
               utsIrm.eMsgCmd = enuXrmCmd.ProgramDownloadRequest;
               utsIrm.yaMsgDta = yaTkn;
               // The length is truncated to one byte, so a 300-byte list would be sent with length
               // 44.
               utsIrm.yMsgLen = (byte)yaTkn.Length;


               vF01RxModeOutgoingDataHandler( utsIrm);
               // Back to Idle right after sending; the reply arrives later through the download
               // flag.
               _eSysCtlSte = enuSysCtlSte.Idle;
               #endregion
               break;

            case enuSysCtlSte.RunRequest:
               #region Run request

               // A run request carries no data.
               utsInternalRxModeMessageOut.eMsgTyp = enuXrmTyp.Program;
               utsInternalRxModeMessageOut.eMsgCmd = enuXrmCmd.ProgramRunRequest;
               vF01RxModeOutgoingDataHandler(utsInternalRxModeMessageOut);

               _eSysCtlSte = enuSysCtlSte.Idle;
               #endregion
               break;

            case enuSysCtlSte.DownloadAndRunRequest:
               #region Download and run request

               utsInternalRxModeMessageOut.eMsgTyp = enuXrmTyp.Program;
               utsInternalRxModeMessageOut.eMsgCmd = enuXrmCmd.ProgramDownloadAndRunRequest;
               yaTkn = _clsF12VioPlc.yaTknLst;
               utsInternalRxModeMessageOut.yaMsgDta = yaTkn;
               // An empty list is sent here with length zero; lengths above 255 wrap in the same
               // way as for download.
               utsInternalRxModeMessageOut.yMsgLen  = (byte)yaTkn.Length;

               vF01RxModeOutgoingDataHandler( utsInternalRxModeMessageOut);
               _eSysCtlSte = enuSysCtlSte.Idle;
 
               #endregion
               break;

            case enuSysCtlSte.ResetRequest:
               #region Warm Reset request

               utsInternalRxModeMessageOut.eMsgTyp = enuXrmTyp.Program;
               // The warm reset request also carries no data.
               utsInternalRxModeMessageOut.eMsgCmd = enuXrmCmd.ProgramWarmResetRequest;
               vF01RxModeOutgoingDataHandler(utsInternalRxModeMessageOut);
               
               _eSysCtlSte = enuSysCtlSte.Idle;
               #endregion
               break;

            case enuSysCtlSte.AliveRequest:
               #region Alive request

               utsInternalRxModeMessageOut.eMsgTyp = enuXrmTyp.Program;
               // Alive request with no data; its reply sets the alive flag.
               utsInternalRxModeMessageOut.eMsgCmd = enuXrmCmd.ProgramRobotAliveRequest;
               vF01RxModeOutgoingDataHandler(utsInternalRxModeMessageOut);
               
               _eSysCtlSte = enuSysCtlSte.Idle;

               #endregion
               break;

            case enuSysCtlSte.HandleDownloadResponse:
               #region Handle download response

               // Idle enters this state only when the flag is set; checking again keeps the state
               // until a value is present.
               if (_bSgnSysCtlStmPgmDwlAckRcv != null)
               {
                  if (_bSgnSysCtlStmPgmDwlAckRcv == true)
                  {


                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramDownloadPassed);

                  }
                  else
                  {

                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramDownloadFailed);
                     // After the red colors, a no-communication error is also reported.
                     clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.There_is_no_communication_with_the_robot);
                  }
                  // Clearing the flag before Idle keeps Idle from choosing this reply again.
                  _bSgnSysCtlStmPgmDwlAckRcv = null;

                  _eSysCtlSte = enuSysCtlSte.Idle;
               }
               #endregion
               break;

            case enuSysCtlSte.HandleRunResponse:
               #region Handle Run response

               if (_bSgnSysCtlStmPgmRunAckRcv != null)
               {
                  if (_bSgnSysCtlStmPgmRunAckRcv == true)
                  {
                     // Run success plays the acknowledge sound through the indicator handler.
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramRunPassed);
                   }
                  else
                  {
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramRunFailed);
                  }
                  _bSgnSysCtlStmPgmRunAckRcv = null;

                  _eSysCtlSte = enuSysCtlSte.Idle;
               }
               #endregion
               break;

            case enuSysCtlSte.HandleDownloadRunResponse:
               #region Handle Download and Run response

               if (_bSgnSysCtlStmPgmDlrAckRcv != null)
               {
                  if (_bSgnSysCtlStmPgmDlrAckRcv == true)
                  {
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramDownloadRunPassed);

                   }
                  else
                  {
                     // A failed download-and-run turns all buttons red, with no separate error
                     // message.
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramDownloadRunFailed);
                  }
                  _bSgnSysCtlStmPgmDlrAckRcv = null;

                  _eSysCtlSte = enuSysCtlSte.Idle;
               }
               #endregion
               break;

            case enuSysCtlSte.HandleWarmResetResponse:
               #region Warm reset response

               if (_bSgnSysCtlStmPgmWrsAckRcv != null)
               {
                  if (_bSgnSysCtlStmPgmWrsAckRcv == true)
                  {

                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramWarmResetPassed);

                   }
                  else
                  {

                     // The failure case reports its own no-communication error.
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramWarmResetFailed);
                  }
                  _bSgnSysCtlStmPgmWrsAckRcv = null;

                  _eSysCtlSte = enuSysCtlSte.Idle;
               }
               #endregion
               break;

            case enuSysCtlSte.HandleAliveRequestResponse:
               #region Handle alive request response

               if (_bSgnSysCtlStmPgmRarAckRcv != null)
               {
                  if (_bSgnSysCtlStmPgmRarAckRcv == true)
                  {


                     // A successful alive reply shows the good colors and then the arrow, which
                     // blocks until its sound ends.
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.CommunicationGood);
                     vShowCommunicationArrow(true);

                  }
                  else
                  {

                     // On failure, red colors and a no-communication error.
                     vHmiButtonIndicatorHandler(enuHmiBtnInd.ProgramAliveRequestFailed);
                     clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.There_is_no_communication_with_the_robot);
                  }
                  _bSgnSysCtlStmPgmRarAckRcv = null;

                  _eSysCtlSte = enuSysCtlSte.Idle;
               }

               #endregion
               break;


            // These four states do nothing and leave the state unchanged, so the controller stays
            // in them on every pass.
            case enuSysCtlSte.WaitForMissionEnd:

               break;

            case enuSysCtlSte.MissionEndTimeout:

               break;

            case enuSysCtlSte.RxMissionEnd:

               break;

            case enuSysCtlSte.Dummy:

               break;


            default:
               // Announces the state name in spoken form, for example "Unhandled, Development,
               // Error", and asks the controller thread to stop after this pass.
               clsSpeakText.vSpeakText("Sis 44, State machine, System Controller 1, unhandled state," + sConvertSystemStateMachineStateToAudioTextString(_eSysCtlSte));
               _bThrSysCtlExi = true;



               break;

         }

      }

      private void evtGeneralFunctionTimeoutHandler(object sender, EventArgs e)
      {
         // One-shot: the timer turns itself off when it fires.
         _tmrGenFunTmr.Enabled = false;
      }



      // Event: Tick
      private void evtSystemStateMachineControlTimeoutHandler(object sender, EventArgs e)
      {
         // One-shot: the timeout timer turns itself off when it fires.
         _tmrSysStmCtlTmoTmr.Enabled = false;
      }



      /// <summary>
      /// Disables the timer, enables it, sets the interval to cstProgrammer.iSysStmCtlTmoMsc and
      /// enables it again. Setting Interval while enabled restarts the count, so a full interval is
      /// measured from this call.
      /// </summary>
      private void vSystemStateMachineControlMessageTimerRestart()
      {
         _tmrSysStmCtlTmoTmr.Enabled = false;
         _tmrSysStmCtlTmoTmr.Enabled = true;
         _tmrSysStmCtlTmoTmr.Interval = cstProgrammer.iSysStmCtlTmoMsc;
         _tmrSysStmCtlTmoTmr.Enabled = true;
      }
      private void vSystemStateMachineControlMessageTimerStop()
      {
         // Stopping only clears Enabled; the interval stays.
         _tmrSysStmCtlTmoTmr.Enabled = false;
      }

      #endregion

      #endregion


      private void btnStaRbtStm_Click(object sender, EventArgs e)
      {
         // clsIrm.utsIrm builds the Internal start request, which is sent through the outgoing
         // socket like every other message.
         stuIrm stuRobStmStaReq = clsIrm.utsIrm(enuXrmTyp.Internal, enuXrmCmd.InternalRobotStateMachineStartRequest);
         this.vF01RxModeOutgoingDataHandler(stuRobStmStaReq);
      }

      /// <summary>
      /// Runs the interpreter directly and catches any exception with a message box. It then fills
      /// lbxVioLst with the placer's myDebugList, so the list is shown whether or not the run
      /// failed.
      /// </summary>
      private void btnStaVioItp_Click(object sender, EventArgs e)
      {

         try
         {
            this._sktRunVioFlowInterpreter(true);

         }
         catch
         {
            MessageBox.Show("Error catched");
         }


         this.lbxVioLst.Items.Clear();
          foreach (string str in this._clsF12VioPlc.myDebugList)
          {
             this.lbxVioLst.Items.Add(str);

            }

      }

      private void tmiMaiFilLoa_Click(object sender, EventArgs e)
      {
         // When the handler returns null, the board is left unchanged.
         XmlDocument xmlVioDoc = _clsF16VioFilHdl.xmlF16LoadAllBoardViosFmFile("");
         if (xmlVioDoc != null)
         {
            // The board is cleared before the loaded objects are placed, so nothing from the old
            // program remains.
            _clsF12VioPlc.vClearVioBoard();
            _clsF12VioPlc.bF12GetViosFromXmlDocumentAndPlaceViosOnProgrammingBoard(xmlVioDoc);
         }
      }

      private void tmiMaiFilSav_Click(object sender, EventArgs e)
      {
         // Saves the placer's board through the file handler.
         _clsF16VioFilHdl.vSaveAllBoardViosToFile(_clsF12VioPlc.prpVioPgmBrd);
      }

      private void btnSavVioTooFil_Click(object sender, EventArgs e)
      {
         // Reuses the menu save handler; the arguments are not used.
         tmiMaiFilSav_Click(null, null);
      }

      private void btnLoaVioFrmFile_Click(object sender, EventArgs e)
      {
         // Same behavior as the File, Load menu item.
         XmlDocument xmlVioDoc = _clsF16VioFilHdl.xmlF16LoadAllBoardViosFmFile( "");
         if (xmlVioDoc != null)
         {
            _clsF12VioPlc.vClearVioBoard();
            _clsF12VioPlc.bF12GetViosFromXmlDocumentAndPlaceViosOnProgrammingBoard(xmlVioDoc);
         }
      }

      private void btnShwTknLst_Click(object sender, EventArgs e)
      {
         this.lbxVioLst.Items.Clear();
         // Only writes a fixed notice into the list box.
         this.lbxVioLst.Items.Add("Outcommented due to access problems");
      }

      /// <summary>
      /// Calls the general signal socket and then Application.Exit, which closes every open form.
      /// With no socket plugged it throws instead.
      /// </summary>
      private void frmSysCtl_FormClosed(object sender, FormClosedEventArgs e)
      {
         if (_GenSgnOutSkt != null)
         {

            this._GenSgnOutSkt();

            Application.Exit();


         }
         else
         {
            throw new System.Exception("F01, General Signal socket, no plug detected");
         }



      }

      /// <summary>
      /// Turns the four command buttons orange, updating their Tags as well; the communication
      /// indicator keeps its color.
      /// </summary>
      private void btnClrCtlBtnCol_Click(object sender, EventArgs e)
      {
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Download, enuHmiBtnCol.Orange);
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Run, enuHmiBtnCol.Orange);
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.DownloadRun, enuHmiBtnCol.Orange);
         vSetHmiButtonXIndicatorToColorY(enuHmiBtnTyp.Reset, enuHmiBtnCol.Orange);

      }

      private void frmSysCtl_Shown(object sender, EventArgs e)
      {
         // Pumps pending messages once the form is first shown.
         Application.DoEvents();


      }

      private void btnComPorSetTst_Click(object sender, EventArgs e)
      {
         
      }

      private void btnSpeTst_Click(object sender, EventArgs e)
      {
        
      }

      /// <summary>
      /// Asks the owner to open the comport selection through its socket. If the socket is not
      /// plugged, a message box is shown instead.
      /// </summary>
      private void tmiMaiOptCpt_Click(object sender, EventArgs e)
      {
         if (this._sktFrmCptSelOpnReq != null)
         {
            this._sktFrmCptSelOpnReq();
         }
         else
         {

            MessageBox.Show("F01, Output socket '_sktFrmCptSelOpnReq' is not connected.");
         }
      }

      private void panel5_Paint(object sender, PaintEventArgs e)
      {
         // From this point on, form pixels painted exactly in Color.Gray show as transparent.
         this.TransparencyKey = Color.Gray;
      }

      private void frmSysCtl_MouseDown(object sender, MouseEventArgs e)
      {
      }

      private void pnlVioBkgSpc_MouseDown(object sender, MouseEventArgs e)
      {

      }

      private void tsbVioSta_Click(object sender, EventArgs e)
      {

      }

      private void pnlVioGrd_MouseDown(object sender, MouseEventArgs e)
      {
         // Board clicks go straight to the placer.
         this._clsF12VioPlc.evtVioBoardMouseDown(sender, e);
      }



      /// <summary>
      /// Draws two random offsets: Next(1, 5) gives 1 to 4 and Next(1, 3) gives 1 or 2, and a coin
      /// of 0 from Next(2) makes the value negative. So X1 ends in the range −4 to −1 or 1 to 4.
      /// </summary>
      private void button1_Click(object sender, EventArgs e)
      {


         Random myRnd = new Random();

         int iPosRndX1 = myRnd.Next(1, 5);
         int iPosRndY1 = myRnd.Next(1, 5);

         int iPosRndX2 = myRnd.Next(1, 3);
         int iPosRndY2 = myRnd.Next(1, 3);

         int iSgnFlgX1 = myRnd.Next(2);
         int iSgnFlgY1 = myRnd.Next(2);
         int iSgnFlgX2 = myRnd.Next(2);
         int iSgnFlgY2 = myRnd.Next(2);

         if (iSgnFlgX1 == 0) iPosRndX1 = -1 * iPosRndX1;
         if (iSgnFlgY1 == 0) iPosRndY1 = -1 * iPosRndY1;
         if (iSgnFlgX2 == 0) iPosRndX2 = -1 * iPosRndX2;
         if (iSgnFlgY2 == 0) iPosRndY2 = -1 * iPosRndY2;


      }

      private void frmF01SysCtl_MinimumSizeChanged(object sender, EventArgs e)
      {

      }

      private void btnShwComArr_Click(object sender, EventArgs e)
      {
         // Shows the arrow in the false direction, as the alive request does.
         vShowCommunicationArrow(false);
      }

      /// <summary>
      /// Shows a temporary topmost arrow window centered over the board. It plays a sound
      /// synchronously, then hides and disposes the window. true keeps the image and plays the
      /// standby sound; false rotates the image by 180° and plays the acknowledge request. The
      /// whole call blocks the UI thread, and the controller waiting in Invoke, until the sound
      /// ends.
      /// </summary>
      private void vShowCommunicationArrow(bool bReqArrDir)
      {


         // A new window is built on every call, because the previous one was disposed at the end
         // of its call.
         this._frmComArr = new frmF06CommunicationArrow();


         // The arrow window must contain a PictureBox named pbxComArrUpp with a background image;
         // the cast and the size step depend on both.
         this._pbxComArr = (PictureBox)this._frmComArr.Controls["pbxComArrUpp"];
         // Set its size to the size of the image ...
         this._pbxComArr.Size = this._pbxComArr.BackgroundImage.Size;


         // ... and its location should always be on the upper left corner
         this._pbxComArr.Location = new Point(0, 0);


         // Adjust the Form accordingly
         this._frmComArr.Size = this._pbxComArr.Size;

         // Make the frame visible at the very end.
         this._frmComArr.TopMost = true;

         // Before there will be any assignment we have to check whether we assign the original or the flipped
         // Best is to always start with the original one.
         if (bReqArrDir == false)
         {
            // RotateFlip changes the Image object itself, turning the arrow around.
            this._pbxComArr.BackgroundImage.RotateFlip(RotateFlipType.Rotate180FlipNone);

            Application.DoEvents();
         }

         // Repaints the picture box so the rotated image is drawn before the window is placed.
         _pbxComArr.Refresh();

         // Startside ist der obere Rand, der den Focus hat bzw. bekommt
         Point pntHblFrmLoc = pntCalculateAndGetHubbleFormLocation();


         // Offset that centers the arrow in Panel2. Example: a 1016×680 panel and a 64×64 arrow
         // give (476, 308), which is added to the panel origin.
         Point pntVerLoc;
         pntVerLoc = new Point();

         // Anpassung in W
         pntVerLoc.X = this.spcSysCtl.Panel2.Width / 2 - this._frmComArr.Size.Width / 2;

         // Anpassung in H
         pntVerLoc.Y = this.spcSysCtl.Panel2.Height / 2 - this._frmComArr.Size.Height / 2;



         // Computes the new Location ...
         this._frmComArr.Location = Point.Add(pntHblFrmLoc, (Size)pntVerLoc);


         // Pumps twice so the move is processed before the window is shown.
         Application.DoEvents();
         Application.DoEvents();


         // Just to make it visible by itself
         this._frmComArr.Visible = true;



         // Handle eventuaully already pending Windows messages
         Application.DoEvents();



         // true plays the standby sound, false plays the acknowledge request; both block until the
         // sound ends.
         if (bReqArrDir == true)
         {
            // Die Änderungsrichtung
            //In diesem Fall will Sie von außen zur Mitte hin schauen, als Downlink
            new SoundPlayer(nspEasyAsuro2p0.Properties.Resources.standby).PlaySync();
         }
         else
         {
            // Richtung bleibt.
            // In diesem Fall will Sie von oben nach außen schauen, als Uplink
            new System.Media.SoundPlayer(nspEasyAsuro2p0.Properties.Resources.please_acknowledge).PlaySync();

         }

         // Hide the frame before the method ends
         this._frmComArr.Visible = false;
         // The window is hidden before it is disposed, so it disappears without waiting for the
         // dispose to finish.
         Application.DoEvents();


         // Handle eventuaully already pending Windows messages
         Application.DoEvents();


         // Disposes this call's window; the next call builds a new one.
         this._frmComArr.Dispose();
         // Give Windows time to delete the thing ...

         Application.DoEvents();


      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Releases the designer components. The arrow windows are disposed separately at the end
         // of each vShowCommunicationArrow call.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmF01SysCtl));
         this.mnuStp = new System.Windows.Forms.MenuStrip();
         this.tspMaiMnuFil = new System.Windows.Forms.ToolStripMenuItem();
         this.tmiMaiFilLoa = new System.Windows.Forms.ToolStripMenuItem();
         this.tmiMaiFilSav = new System.Windows.Forms.ToolStripMenuItem();
         this.tspMaiMnuOpt = new System.Windows.Forms.ToolStripMenuItem();
         this.tmiMaiOptCpt = new System.Windows.Forms.ToolStripMenuItem();
         this.spcSysCtl = new System.Windows.Forms.SplitContainer();
         this.tlpVioCom = new System.Windows.Forms.TableLayoutPanel();
         this.tspVioTyp = new System.Windows.Forms.ToolStrip();
         this.tsbVioSta = new System.Windows.Forms.ToolStripButton();
         this.tsbVioSto = new System.Windows.Forms.ToolStripButton();
         this.tsbVioIff = new System.Windows.Forms.ToolStripButton();
         this.tsbVioThn = new System.Windows.Forms.ToolStripButton();
         this.tsbVioEls = new System.Windows.Forms.ToolStripButton();
         this.tsbVioAct = new System.Windows.Forms.ToolStripButton();
         this.tsbVioSns = new System.Windows.Forms.ToolStripButton();
         this.tsbVioGto = new System.Windows.Forms.ToolStripButton();
         this.tsbVioLbl = new System.Windows.Forms.ToolStripButton();
         this.tsbVioDly = new System.Windows.Forms.ToolStripButton();
         this.tsbVioSpd = new System.Windows.Forms.ToolStripButton();
         this.tsbVioDsp = new System.Windows.Forms.ToolStripButton();
         this.tsbVioSwi = new System.Windows.Forms.ToolStripButton();
         this.tsbVioRti = new System.Windows.Forms.ToolStripButton();
         this.tspRbtCom = new System.Windows.Forms.ToolStrip();
         this.tsbRcs = new System.Windows.Forms.ToolStripButton();
         this.tspVioCmd = new System.Windows.Forms.ToolStrip();
         this.tsbDld = new System.Windows.Forms.ToolStripButton();
         this.tsbRun = new System.Windows.Forms.ToolStripButton();
         this.tsbDlr = new System.Windows.Forms.ToolStripButton();
         this.tsbRst = new System.Windows.Forms.ToolStripButton();
         this.pnlVioGrd = new System.Windows.Forms.Panel();
         this.pnlDbgLst = new System.Windows.Forms.Panel();
         this.btnShwTknLst = new System.Windows.Forms.Button();
         this.btnShwVioDtaInnLbx = new System.Windows.Forms.Button();
         this.lbxDbgVioDta = new System.Windows.Forms.ListBox();
         this.lbxVioLst = new System.Windows.Forms.ListBox();
         this.pnlDbgBtn = new System.Windows.Forms.Panel();
         this.comboBox1 = new System.Windows.Forms.ComboBox();
         this.btnSpeTst = new System.Windows.Forms.Button();
         this.btnShwAllStmSts = new System.Windows.Forms.Button();
         this.btnClrCtlBtnCol = new System.Windows.Forms.Button();
         this.btnDbgCbxTst001 = new System.Windows.Forms.Button();
         this.btnStaVioItp = new System.Windows.Forms.Button();
         this.btnSavVioTooFil = new System.Windows.Forms.Button();
         this.btnLoaVioFrmFile = new System.Windows.Forms.Button();
         this.btnDbgRbtTst001 = new System.Windows.Forms.Button();
         this.btnDbgRbtTst002 = new System.Windows.Forms.Button();
         this.btnComPorSetTst = new System.Windows.Forms.Button();
         this.btnDbgRbtTst003 = new System.Windows.Forms.Button();
         this.btnDbgRbtTst004 = new System.Windows.Forms.Button();
         this.btnStaRbtStm = new System.Windows.Forms.Button();
         this.timer1 = new System.Windows.Forms.Timer(this.components);
         this.button1 = new System.Windows.Forms.Button();
         this.btnShwComArr = new System.Windows.Forms.Button();
         this.mnuStp.SuspendLayout();
         this.spcSysCtl.Panel1.SuspendLayout();
         this.spcSysCtl.Panel2.SuspendLayout();
         this.spcSysCtl.SuspendLayout();
         this.tlpVioCom.SuspendLayout();
         this.tspVioTyp.SuspendLayout();
         this.tspRbtCom.SuspendLayout();
         this.tspVioCmd.SuspendLayout();
         this.pnlVioGrd.SuspendLayout();
         this.pnlDbgLst.SuspendLayout();
         this.pnlDbgBtn.SuspendLayout();
         this.SuspendLayout();
         // 
         // mnuStp
         // 
         this.mnuStp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspMaiMnuFil,
            this.tspMaiMnuOpt});
         this.mnuStp.Location = new System.Drawing.Point(0, 0);
         this.mnuStp.Name = "mnuStp";
         this.mnuStp.Size = new System.Drawing.Size(1016, 24);
         this.mnuStp.TabIndex = 1;
         this.mnuStp.Text = "menuStrip1";
         // 
         // tspMaiMnuFil
         // 
         this.tspMaiMnuFil.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiMaiFilLoa,
            this.tmiMaiFilSav});
         this.tspMaiMnuFil.Name = "tspMaiMnuFil";
         this.tspMaiMnuFil.Size = new System.Drawing.Size(35, 20);
         this.tspMaiMnuFil.Text = "File";
         // 
         // tmiMaiFilLoa
         // 
         this.tmiMaiFilLoa.Name = "tmiMaiFilLoa";
         this.tmiMaiFilLoa.Size = new System.Drawing.Size(138, 22);
         this.tmiMaiFilLoa.Text = "Load";
         this.tmiMaiFilLoa.Click += new System.EventHandler(this.tmiMaiFilLoa_Click);
         // 
         // tmiMaiFilSav
         // 
         this.tmiMaiFilSav.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
         this.tmiMaiFilSav.Name = "tmiMaiFilSav";
         this.tmiMaiFilSav.Size = new System.Drawing.Size(138, 22);
         this.tmiMaiFilSav.Text = "Save as ...";
         this.tmiMaiFilSav.Click += new System.EventHandler(this.tmiMaiFilSav_Click);
         // 
         // tspMaiMnuOpt
         // 
         this.tspMaiMnuOpt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiMaiOptCpt});
         this.tspMaiMnuOpt.Name = "tspMaiMnuOpt";
         this.tspMaiMnuOpt.Size = new System.Drawing.Size(56, 20);
         this.tspMaiMnuOpt.Text = "Options";
         // 
         // tmiMaiOptCpt
         // 
         this.tmiMaiOptCpt.Name = "tmiMaiOptCpt";
         this.tmiMaiOptCpt.Size = new System.Drawing.Size(158, 22);
         this.tmiMaiOptCpt.Text = "Select Comport";
         this.tmiMaiOptCpt.Click += new System.EventHandler(this.tmiMaiOptCpt_Click);
         // 
         // spcSysCtl
         // 
         this.spcSysCtl.Dock = System.Windows.Forms.DockStyle.Fill;
         this.spcSysCtl.Location = new System.Drawing.Point(0, 24);
         this.spcSysCtl.Name = "spcSysCtl";
         this.spcSysCtl.Orientation = System.Windows.Forms.Orientation.Horizontal;
         // 
         // spcSysCtl.Panel1
         // 
         this.spcSysCtl.Panel1.BackColor = System.Drawing.SystemColors.Control;
         this.spcSysCtl.Panel1.Controls.Add(this.tlpVioCom);
         this.spcSysCtl.Panel1MinSize = 32;
         // 
         // spcSysCtl.Panel2
         // 
         this.spcSysCtl.Panel2.Controls.Add(this.pnlVioGrd);
         this.spcSysCtl.Panel2MinSize = 0;
         this.spcSysCtl.Size = new System.Drawing.Size(1016, 717);
         this.spcSysCtl.SplitterDistance = 33;
         this.spcSysCtl.TabIndex = 3;
         // 
         // tlpVioCom
         // 
         this.tlpVioCom.AutoSize = true;
         this.tlpVioCom.BackColor = System.Drawing.Color.PaleGreen;
         this.tlpVioCom.ColumnCount = 3;
         this.tlpVioCom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51F));
         this.tlpVioCom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
         this.tlpVioCom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
         this.tlpVioCom.Controls.Add(this.tspVioTyp, 0, 0);
         this.tlpVioCom.Controls.Add(this.tspRbtCom, 2, 0);
         this.tlpVioCom.Controls.Add(this.tspVioCmd, 1, 0);
         this.tlpVioCom.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tlpVioCom.Location = new System.Drawing.Point(0, 0);
         this.tlpVioCom.Name = "tlpVioCom";
         this.tlpVioCom.RowCount = 1;
         this.tlpVioCom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tlpVioCom.Size = new System.Drawing.Size(1016, 33);
         this.tlpVioCom.TabIndex = 6;
         // 
         // tspVioTyp
         // 
         this.tspVioTyp.BackColor = System.Drawing.Color.LightSkyBlue;
         this.tspVioTyp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
         this.tspVioTyp.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tspVioTyp.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this.tspVioTyp.ImageScalingSize = new System.Drawing.Size(32, 32);
         this.tspVioTyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.tspVioTyp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbVioSta,
            this.tsbVioSto,
            this.tsbVioIff,
            this.tsbVioThn,
            this.tsbVioEls,
            this.tsbVioAct,
            this.tsbVioSns,
            this.tsbVioGto,
            this.tsbVioLbl,
            this.tsbVioDly,
            this.tsbVioSpd,
            this.tsbVioDsp,
            this.tsbVioSwi,
            this.tsbVioRti});
         this.tspVioTyp.Location = new System.Drawing.Point(0, 0);
         this.tspVioTyp.Name = "tspVioTyp";
         this.tspVioTyp.Padding = new System.Windows.Forms.Padding(0);
         this.tspVioTyp.Size = new System.Drawing.Size(518, 33);
         this.tspVioTyp.Stretch = true;
         this.tspVioTyp.TabIndex = 4;
         this.tspVioTyp.Text = "toolStrip1";
         // 
         // tsbVioSta
         // 
         this.tsbVioSta.AutoToolTip = false;
         this.tsbVioSta.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioSta.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioSta.Image")));
         this.tsbVioSta.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioSta.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioSta.Name = "tsbVioSta";
         this.tsbVioSta.Size = new System.Drawing.Size(36, 30);
         this.tsbVioSta.Tag = "STA";
         this.tsbVioSta.Text = "toolStripButton1";
         this.tsbVioSta.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioSta.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         this.tsbVioSta.Click += new System.EventHandler(this.tsbVioSta_Click);
         // 
         // tsbVioSto
         // 
         this.tsbVioSto.AutoToolTip = false;
         this.tsbVioSto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioSto.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioSto.Image")));
         this.tsbVioSto.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioSto.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioSto.Name = "tsbVioSto";
         this.tsbVioSto.Size = new System.Drawing.Size(36, 30);
         this.tsbVioSto.Tag = "STO";
         this.tsbVioSto.Text = "toolStripButton1";
         this.tsbVioSto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioSto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioIff
         // 
         this.tsbVioIff.AutoToolTip = false;
         this.tsbVioIff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioIff.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioIff.Image")));
         this.tsbVioIff.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioIff.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioIff.Name = "tsbVioIff";
         this.tsbVioIff.Size = new System.Drawing.Size(36, 30);
         this.tsbVioIff.Tag = "IFF";
         this.tsbVioIff.Text = "toolStripButton2";
         this.tsbVioIff.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioIff.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioThn
         // 
         this.tsbVioThn.AutoToolTip = false;
         this.tsbVioThn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioThn.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioThn.Image")));
         this.tsbVioThn.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioThn.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioThn.Name = "tsbVioThn";
         this.tsbVioThn.Size = new System.Drawing.Size(36, 30);
         this.tsbVioThn.Tag = "THN";
         this.tsbVioThn.Text = "toolStripButton3";
         this.tsbVioThn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioThn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioEls
         // 
         this.tsbVioEls.AutoToolTip = false;
         this.tsbVioEls.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioEls.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioEls.Image")));
         this.tsbVioEls.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioEls.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioEls.Name = "tsbVioEls";
         this.tsbVioEls.Size = new System.Drawing.Size(36, 30);
         this.tsbVioEls.Tag = "ELS";
         this.tsbVioEls.Text = "toolStripButton4";
         this.tsbVioEls.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioEls.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioAct
         // 
         this.tsbVioAct.AutoToolTip = false;
         this.tsbVioAct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioAct.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioAct.Image")));
         this.tsbVioAct.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioAct.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioAct.Name = "tsbVioAct";
         this.tsbVioAct.Size = new System.Drawing.Size(36, 30);
         this.tsbVioAct.Tag = "ACT";
         this.tsbVioAct.Text = "toolStripButton5";
         this.tsbVioAct.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioAct.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioSns
         // 
         this.tsbVioSns.AutoToolTip = false;
         this.tsbVioSns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioSns.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioSns.Image")));
         this.tsbVioSns.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioSns.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioSns.Name = "tsbVioSns";
         this.tsbVioSns.Size = new System.Drawing.Size(36, 30);
         this.tsbVioSns.Tag = "SNS";
         this.tsbVioSns.Text = "toolStripButton6";
         this.tsbVioSns.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioSns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioGto
         // 
         this.tsbVioGto.AutoToolTip = false;
         this.tsbVioGto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioGto.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioGto.Image")));
         this.tsbVioGto.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioGto.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioGto.Name = "tsbVioGto";
         this.tsbVioGto.Size = new System.Drawing.Size(36, 30);
         this.tsbVioGto.Tag = "GTO";
         this.tsbVioGto.Text = "toolStripButton7";
         this.tsbVioGto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioGto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioLbl
         // 
         this.tsbVioLbl.AutoToolTip = false;
         this.tsbVioLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioLbl.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioLbl.Image")));
         this.tsbVioLbl.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioLbl.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioLbl.Name = "tsbVioLbl";
         this.tsbVioLbl.Size = new System.Drawing.Size(36, 30);
         this.tsbVioLbl.Tag = "LBL";
         this.tsbVioLbl.Text = "toolStripButton8";
         this.tsbVioLbl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioLbl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioDly
         // 
         this.tsbVioDly.AutoToolTip = false;
         this.tsbVioDly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioDly.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioDly.Image")));
         this.tsbVioDly.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioDly.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioDly.Name = "tsbVioDly";
         this.tsbVioDly.Size = new System.Drawing.Size(36, 30);
         this.tsbVioDly.Tag = "DLY";
         this.tsbVioDly.Text = "toolStripButton9";
         this.tsbVioDly.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioDly.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioSpd
         // 
         this.tsbVioSpd.AutoToolTip = false;
         this.tsbVioSpd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioSpd.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioSpd.Image")));
         this.tsbVioSpd.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioSpd.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioSpd.Name = "tsbVioSpd";
         this.tsbVioSpd.Size = new System.Drawing.Size(36, 30);
         this.tsbVioSpd.Tag = "SPD";
         this.tsbVioSpd.Text = "toolStripButton10";
         this.tsbVioSpd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioSpd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioDsp
         // 
         this.tsbVioDsp.AutoToolTip = false;
         this.tsbVioDsp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioDsp.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioDsp.Image")));
         this.tsbVioDsp.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioDsp.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioDsp.Name = "tsbVioDsp";
         this.tsbVioDsp.Size = new System.Drawing.Size(36, 30);
         this.tsbVioDsp.Tag = "DSP";
         this.tsbVioDsp.Text = "toolStripButton11";
         this.tsbVioDsp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioDsp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioSwi
         // 
         this.tsbVioSwi.AutoToolTip = false;
         this.tsbVioSwi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioSwi.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioSwi.Image")));
         this.tsbVioSwi.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioSwi.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioSwi.Name = "tsbVioSwi";
         this.tsbVioSwi.Size = new System.Drawing.Size(36, 30);
         this.tsbVioSwi.Tag = "SWI";
         this.tsbVioSwi.Text = "toolStripButton12";
         this.tsbVioSwi.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioSwi.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tsbVioRti
         // 
         this.tsbVioRti.AutoToolTip = false;
         this.tsbVioRti.BackColor = System.Drawing.Color.Transparent;
         this.tsbVioRti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbVioRti.Image = ((System.Drawing.Image)(resources.GetObject("tsbVioRti.Image")));
         this.tsbVioRti.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbVioRti.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbVioRti.Name = "tsbVioRti";
         this.tsbVioRti.Size = new System.Drawing.Size(36, 30);
         this.tsbVioRti.Tag = "RTI";
         this.tsbVioRti.Text = "toolStripButton13";
         this.tsbVioRti.MouseUp += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseUp);
         this.tsbVioRti.MouseDown += new System.Windows.Forms.MouseEventHandler(this.evtVioBtn_MouseDown);
         // 
         // tspRbtCom
         // 
         this.tspRbtCom.AutoSize = false;
         this.tspRbtCom.BackColor = System.Drawing.Color.Gold;
         this.tspRbtCom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.tspRbtCom.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tspRbtCom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this.tspRbtCom.ImageScalingSize = new System.Drawing.Size(32, 32);
         this.tspRbtCom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRcs});
         this.tspRbtCom.Location = new System.Drawing.Point(924, 0);
         this.tspRbtCom.Name = "tspRbtCom";
         this.tspRbtCom.Padding = new System.Windows.Forms.Padding(0);
         this.tspRbtCom.Size = new System.Drawing.Size(92, 33);
         this.tspRbtCom.TabIndex = 7;
         this.tspRbtCom.Text = "toolStrip1";
         // 
         // tsbRcs
         // 
         this.tsbRcs.AutoToolTip = false;
         this.tsbRcs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbRcs.Enabled = false;
         this.tsbRcs.Image = ((System.Drawing.Image)(resources.GetObject("tsbRcs.Image")));
         this.tsbRcs.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbRcs.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbRcs.Name = "tsbRcs";
         this.tsbRcs.Size = new System.Drawing.Size(36, 30);
         this.tsbRcs.Text = "toolStripButton31";
         this.tsbRcs.Click += new System.EventHandler(this.tsbNooCom_Click);
         // 
         // tspVioCmd
         // 
         this.tspVioCmd.AutoSize = false;
         this.tspVioCmd.BackColor = System.Drawing.Color.LightSeaGreen;
         this.tspVioCmd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.tspVioCmd.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tspVioCmd.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this.tspVioCmd.ImageScalingSize = new System.Drawing.Size(64, 32);
         this.tspVioCmd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDld,
            this.tsbRun,
            this.tsbDlr,
            this.tsbRst});
         this.tspVioCmd.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
         this.tspVioCmd.Location = new System.Drawing.Point(518, 0);
         this.tspVioCmd.Name = "tspVioCmd";
         this.tspVioCmd.Padding = new System.Windows.Forms.Padding(0);
         this.tspVioCmd.Size = new System.Drawing.Size(406, 33);
         this.tspVioCmd.Stretch = true;
         this.tspVioCmd.TabIndex = 6;
         this.tspVioCmd.Text = "toolStrip1";
         // 
         // tsbDld
         // 
         this.tsbDld.AutoToolTip = false;
         this.tsbDld.BackColor = System.Drawing.Color.LightSeaGreen;
         this.tsbDld.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbDld.Enabled = false;
         this.tsbDld.Image = global::nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download__3D__Red;
         this.tsbDld.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbDld.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbDld.Name = "tsbDld";
         this.tsbDld.Size = new System.Drawing.Size(68, 30);
         this.tsbDld.Text = "toolStripButton21";
         this.tsbDld.Click += new System.EventHandler(this.tsbDld_Click);
         // 
         // tsbRun
         // 
         this.tsbRun.AutoToolTip = false;
         this.tsbRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbRun.Enabled = false;
         this.tsbRun.Image = global::nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Run__3D__Red;
         this.tsbRun.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbRun.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbRun.Name = "tsbRun";
         this.tsbRun.Size = new System.Drawing.Size(68, 30);
         this.tsbRun.Text = "toolStripButton22";
         this.tsbRun.Click += new System.EventHandler(this.tsbRun_Click);
         // 
         // tsbDlr
         // 
         this.tsbDlr.AutoToolTip = false;
         this.tsbDlr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbDlr.Enabled = false;
         this.tsbDlr.Image = global::nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Download_Run__3D__Red;
         this.tsbDlr.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbDlr.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbDlr.Name = "tsbDlr";
         this.tsbDlr.Size = new System.Drawing.Size(68, 30);
         this.tsbDlr.Text = "toolStripButton23";
         this.tsbDlr.Click += new System.EventHandler(this.tsbDlr_Click);
         // 
         // tsbRst
         // 
         this.tsbRst.AutoToolTip = false;
         this.tsbRst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.tsbRst.Enabled = false;
         this.tsbRst.Image = global::nspEasyAsuro2p0.Properties.Resources.CmdBtn__64x32__Reset__3D__Red;
         this.tsbRst.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
         this.tsbRst.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.tsbRst.Name = "tsbRst";
         this.tsbRst.Size = new System.Drawing.Size(68, 30);
         this.tsbRst.Text = "toolStripButton24";
         this.tsbRst.Click += new System.EventHandler(this.tsbRst_Click);
         // 
         // pnlVioGrd
         // 
         this.pnlVioGrd.BackgroundImage = global::nspEasyAsuro2p0.Properties.Resources.Deep_Space_1920x1080_en_Mars_Met_Asuro_Met_Hubble_01;
         this.pnlVioGrd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.pnlVioGrd.Controls.Add(this.pnlDbgLst);
         this.pnlVioGrd.Controls.Add(this.pnlDbgBtn);
         this.pnlVioGrd.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pnlVioGrd.Location = new System.Drawing.Point(0, 0);
         this.pnlVioGrd.Name = "pnlVioGrd";
         this.pnlVioGrd.Size = new System.Drawing.Size(1016, 680);
         this.pnlVioGrd.TabIndex = 0;
         this.pnlVioGrd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlVioGrd_MouseDown);
         // 
         // pnlDbgLst
         // 
         this.pnlDbgLst.Controls.Add(this.btnShwTknLst);
         this.pnlDbgLst.Controls.Add(this.btnShwVioDtaInnLbx);
         this.pnlDbgLst.Controls.Add(this.lbxDbgVioDta);
         this.pnlDbgLst.Controls.Add(this.lbxVioLst);
         this.pnlDbgLst.Location = new System.Drawing.Point(555, 292);
         this.pnlDbgLst.Name = "pnlDbgLst";
         this.pnlDbgLst.Size = new System.Drawing.Size(449, 296);
         this.pnlDbgLst.TabIndex = 18;
         // 
         // btnShwTknLst
         // 
         this.btnShwTknLst.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.btnShwTknLst.Location = new System.Drawing.Point(307, 264);
         this.btnShwTknLst.Name = "btnShwTknLst";
         this.btnShwTknLst.Size = new System.Drawing.Size(120, 23);
         this.btnShwTknLst.TabIndex = 16;
         this.btnShwTknLst.Text = "Show Token List";
         this.btnShwTknLst.UseVisualStyleBackColor = true;
         this.btnShwTknLst.Click += new System.EventHandler(this.btnShwTknLst_Click);
         // 
         // btnShwVioDtaInnLbx
         // 
         this.btnShwVioDtaInnLbx.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.btnShwVioDtaInnLbx.Location = new System.Drawing.Point(32, 254);
         this.btnShwVioDtaInnLbx.Name = "btnShwVioDtaInnLbx";
         this.btnShwVioDtaInnLbx.Size = new System.Drawing.Size(151, 33);
         this.btnShwVioDtaInnLbx.TabIndex = 5;
         this.btnShwVioDtaInnLbx.Text = "Show Vio Data in ListBox";
         this.btnShwVioDtaInnLbx.UseVisualStyleBackColor = true;
         this.btnShwVioDtaInnLbx.Click += new System.EventHandler(this.btnShwVioDtaInnLbx_Click);
         // 
         // lbxDbgVioDta
         // 
         this.lbxDbgVioDta.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.lbxDbgVioDta.FormattingEnabled = true;
         this.lbxDbgVioDta.Location = new System.Drawing.Point(32, 18);
         this.lbxDbgVioDta.Name = "lbxDbgVioDta";
         this.lbxDbgVioDta.Size = new System.Drawing.Size(105, 225);
         this.lbxDbgVioDta.TabIndex = 4;
         // 
         // lbxVioLst
         // 
         this.lbxVioLst.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.lbxVioLst.Font = new System.Drawing.Font("Courier New", 8.25F);
         this.lbxVioLst.FormattingEnabled = true;
         this.lbxVioLst.ItemHeight = 14;
         this.lbxVioLst.Location = new System.Drawing.Point(167, 18);
         this.lbxVioLst.Name = "lbxVioLst";
         this.lbxVioLst.Size = new System.Drawing.Size(260, 214);
         this.lbxVioLst.TabIndex = 12;
         // 
         // pnlDbgBtn
         // 
         this.pnlDbgBtn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.pnlDbgBtn.Controls.Add(this.comboBox1);
         this.pnlDbgBtn.Controls.Add(this.btnSpeTst);
         this.pnlDbgBtn.Controls.Add(this.btnShwAllStmSts);
         this.pnlDbgBtn.Controls.Add(this.btnClrCtlBtnCol);
         this.pnlDbgBtn.Controls.Add(this.btnDbgCbxTst001);
         this.pnlDbgBtn.Controls.Add(this.btnStaVioItp);
         this.pnlDbgBtn.Controls.Add(this.btnSavVioTooFil);
         this.pnlDbgBtn.Controls.Add(this.btnLoaVioFrmFile);
         this.pnlDbgBtn.Controls.Add(this.btnDbgRbtTst001);
         this.pnlDbgBtn.Controls.Add(this.btnDbgRbtTst002);
         this.pnlDbgBtn.Controls.Add(this.btnComPorSetTst);
         this.pnlDbgBtn.Controls.Add(this.btnDbgRbtTst003);
         this.pnlDbgBtn.Controls.Add(this.btnDbgRbtTst004);
         this.pnlDbgBtn.Controls.Add(this.btnStaRbtStm);
         this.pnlDbgBtn.Location = new System.Drawing.Point(555, 13);
         this.pnlDbgBtn.Name = "pnlDbgBtn";
         this.pnlDbgBtn.Size = new System.Drawing.Size(347, 255);
         this.pnlDbgBtn.TabIndex = 17;
         // 
         // comboBox1
         // 
         this.comboBox1.FormattingEnabled = true;
         this.comboBox1.Location = new System.Drawing.Point(24, 228);
         this.comboBox1.Name = "comboBox1";
         this.comboBox1.Size = new System.Drawing.Size(121, 21);
         this.comboBox1.TabIndex = 20;
         // 
         // btnSpeTst
         // 
         this.btnSpeTst.Location = new System.Drawing.Point(161, 73);
         this.btnSpeTst.Name = "btnSpeTst";
         this.btnSpeTst.Size = new System.Drawing.Size(75, 36);
         this.btnSpeTst.TabIndex = 18;
         this.btnSpeTst.Text = "Speek Test";
         this.btnSpeTst.UseVisualStyleBackColor = true;
         this.btnSpeTst.Click += new System.EventHandler(this.btnSpeTst_Click);
         // 
         // btnShwAllStmSts
         // 
         this.btnShwAllStmSts.Location = new System.Drawing.Point(160, 115);
         this.btnShwAllStmSts.Name = "btnShwAllStmSts";
         this.btnShwAllStmSts.Size = new System.Drawing.Size(75, 60);
         this.btnShwAllStmSts.TabIndex = 17;
         this.btnShwAllStmSts.Text = "Show all state machine states";
         this.btnShwAllStmSts.UseVisualStyleBackColor = true;
         // 
         // btnClrCtlBtnCol
         // 
         this.btnClrCtlBtnCol.Location = new System.Drawing.Point(254, 185);
         this.btnClrCtlBtnCol.Name = "btnClrCtlBtnCol";
         this.btnClrCtlBtnCol.Size = new System.Drawing.Size(75, 53);
         this.btnClrCtlBtnCol.TabIndex = 16;
         this.btnClrCtlBtnCol.Text = "Clear Control Buttons Color";
         this.btnClrCtlBtnCol.UseVisualStyleBackColor = true;
         this.btnClrCtlBtnCol.Click += new System.EventHandler(this.btnClrCtlBtnCol_Click);
         // 
         // btnDbgCbxTst001
         // 
         this.btnDbgCbxTst001.Location = new System.Drawing.Point(24, 15);
         this.btnDbgCbxTst001.Name = "btnDbgCbxTst001";
         this.btnDbgCbxTst001.Size = new System.Drawing.Size(130, 39);
         this.btnDbgCbxTst001.TabIndex = 6;
         this.btnDbgCbxTst001.Text = "Send a single alive message";
         this.btnDbgCbxTst001.UseVisualStyleBackColor = true;
         this.btnDbgCbxTst001.Click += new System.EventHandler(this.btnDbgCbxTst001_Click);
         // 
         // btnStaVioItp
         // 
         this.btnStaVioItp.Location = new System.Drawing.Point(170, 15);
         this.btnStaVioItp.Name = "btnStaVioItp";
         this.btnStaVioItp.Size = new System.Drawing.Size(148, 39);
         this.btnStaVioItp.TabIndex = 11;
         this.btnStaVioItp.Text = "Start Vio Interpreter";
         this.btnStaVioItp.UseVisualStyleBackColor = true;
         this.btnStaVioItp.Click += new System.EventHandler(this.btnStaVioItp_Click);
         // 
         // btnSavVioTooFil
         // 
         this.btnSavVioTooFil.Location = new System.Drawing.Point(172, 215);
         this.btnSavVioTooFil.Name = "btnSavVioTooFil";
         this.btnSavVioTooFil.Size = new System.Drawing.Size(75, 23);
         this.btnSavVioTooFil.TabIndex = 14;
         this.btnSavVioTooFil.Text = "Save Vios";
         this.btnSavVioTooFil.UseVisualStyleBackColor = true;
         this.btnSavVioTooFil.Click += new System.EventHandler(this.btnSavVioTooFil_Click);
         // 
         // btnLoaVioFrmFile
         // 
         this.btnLoaVioFrmFile.Location = new System.Drawing.Point(172, 186);
         this.btnLoaVioFrmFile.Name = "btnLoaVioFrmFile";
         this.btnLoaVioFrmFile.Size = new System.Drawing.Size(75, 23);
         this.btnLoaVioFrmFile.TabIndex = 15;
         this.btnLoaVioFrmFile.Text = "Load Vios";
         this.btnLoaVioFrmFile.UseVisualStyleBackColor = true;
         this.btnLoaVioFrmFile.Click += new System.EventHandler(this.btnLoaVioFrmFile_Click);
         // 
         // btnDbgRbtTst001
         // 
         this.btnDbgRbtTst001.Location = new System.Drawing.Point(24, 60);
         this.btnDbgRbtTst001.Name = "btnDbgRbtTst001";
         this.btnDbgRbtTst001.Size = new System.Drawing.Size(130, 36);
         this.btnDbgRbtTst001.TabIndex = 7;
         this.btnDbgRbtTst001.Text = "Send a single Program Download message";
         this.btnDbgRbtTst001.UseVisualStyleBackColor = true;
         this.btnDbgRbtTst001.Click += new System.EventHandler(this.btnDbgRbtTst001_Click);
         // 
         // btnDbgRbtTst002
         // 
         this.btnDbgRbtTst002.Location = new System.Drawing.Point(24, 102);
         this.btnDbgRbtTst002.Name = "btnDbgRbtTst002";
         this.btnDbgRbtTst002.Size = new System.Drawing.Size(130, 36);
         this.btnDbgRbtTst002.TabIndex = 8;
         this.btnDbgRbtTst002.Text = "Send a single Program Run message";
         this.btnDbgRbtTst002.UseVisualStyleBackColor = true;
         this.btnDbgRbtTst002.Click += new System.EventHandler(this.btnDbgRbtTst002_Click);
         // 
         // btnComPorSetTst
         // 
         this.btnComPorSetTst.Location = new System.Drawing.Point(243, 115);
         this.btnComPorSetTst.Name = "btnComPorSetTst";
         this.btnComPorSetTst.Size = new System.Drawing.Size(75, 65);
         this.btnComPorSetTst.TabIndex = 13;
         this.btnComPorSetTst.Text = "Compoort Set";
         this.btnComPorSetTst.UseVisualStyleBackColor = true;
         this.btnComPorSetTst.Click += new System.EventHandler(this.btnComPorSetTst_Click);
         // 
         // btnDbgRbtTst003
         // 
         this.btnDbgRbtTst003.Location = new System.Drawing.Point(24, 144);
         this.btnDbgRbtTst003.Name = "btnDbgRbtTst003";
         this.btnDbgRbtTst003.Size = new System.Drawing.Size(130, 36);
         this.btnDbgRbtTst003.TabIndex = 9;
         this.btnDbgRbtTst003.Text = "Send a single Program Download/Run message";
         this.btnDbgRbtTst003.UseVisualStyleBackColor = true;
         this.btnDbgRbtTst003.Click += new System.EventHandler(this.btnDbgRbtTst003_Click);
         // 
         // btnDbgRbtTst004
         // 
         this.btnDbgRbtTst004.Location = new System.Drawing.Point(24, 186);
         this.btnDbgRbtTst004.Name = "btnDbgRbtTst004";
         this.btnDbgRbtTst004.Size = new System.Drawing.Size(130, 36);
         this.btnDbgRbtTst004.TabIndex = 10;
         this.btnDbgRbtTst004.Text = "Send a single Program WARM Reset message";
         this.btnDbgRbtTst004.UseVisualStyleBackColor = true;
         this.btnDbgRbtTst004.Click += new System.EventHandler(this.btnDbgRbtTst004_Click);
         // 
         // btnStaRbtStm
         // 
         this.btnStaRbtStm.Location = new System.Drawing.Point(231, 73);
         this.btnStaRbtStm.Name = "btnStaRbtStm";
         this.btnStaRbtStm.Size = new System.Drawing.Size(87, 36);
         this.btnStaRbtStm.TabIndex = 3;
         this.btnStaRbtStm.Text = "Start Robot Statemachine";
         this.btnStaRbtStm.UseVisualStyleBackColor = true;
         this.btnStaRbtStm.Click += new System.EventHandler(this.btnStaRbtStm_Click);
         // 
         // button1
         // 
         this.button1.Location = new System.Drawing.Point(250, 0);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(79, 44);
         this.button1.TabIndex = 4;
         this.button1.Text = "button1";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.Visible = false;
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // btnShwComArr
         // 
         this.btnShwComArr.Location = new System.Drawing.Point(374, 4);
         this.btnShwComArr.Name = "btnShwComArr";
         this.btnShwComArr.Size = new System.Drawing.Size(55, 41);
         this.btnShwComArr.TabIndex = 5;
         this.btnShwComArr.Text = "button3";
         this.btnShwComArr.UseVisualStyleBackColor = true;
         this.btnShwComArr.Visible = false;
         this.btnShwComArr.Click += new System.EventHandler(this.btnShwComArr_Click);
         // 
         // frmF01SysCtl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(1016, 741);
         this.Controls.Add(this.btnShwComArr);
         this.Controls.Add(this.button1);
         this.Controls.Add(this.spcSysCtl);
         this.Controls.Add(this.mnuStp);
         this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.Location = new System.Drawing.Point(100, 100);
         this.MainMenuStrip = this.mnuStp;
         this.MinimumSize = new System.Drawing.Size(1024, 768);
         this.Name = "frmF01SysCtl";
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.Text = "RoViPro V2.0 (EasyAsuro V2.0)";
         this.TopMost = true;
         this.MinimumSizeChanged += new System.EventHandler(this.frmF01SysCtl_MinimumSizeChanged);
         this.Load += new System.EventHandler(this.frmSysCtl_Load);
         this.ResizeBegin += new System.EventHandler(this.frmSysCtl_ResizeBegin);
         this.Shown += new System.EventHandler(this.frmSysCtl_Shown);
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSysCtl_FormClosed);
         this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmSysCtl_MouseDown);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSysCtl_FormClosing);
         this.Resize += new System.EventHandler(this.frmSysCtl_Resize);
         this.ResizeEnd += new System.EventHandler(this.frmSysCtl_ResizeEnd);
         this.mnuStp.ResumeLayout(false);
         this.mnuStp.PerformLayout();
         this.spcSysCtl.Panel1.ResumeLayout(false);
         this.spcSysCtl.Panel1.PerformLayout();
         this.spcSysCtl.Panel2.ResumeLayout(false);
         this.spcSysCtl.ResumeLayout(false);
         this.tlpVioCom.ResumeLayout(false);
         this.tlpVioCom.PerformLayout();
         this.tspVioTyp.ResumeLayout(false);
         this.tspVioTyp.PerformLayout();
         this.tspRbtCom.ResumeLayout(false);
         this.tspRbtCom.PerformLayout();
         this.tspVioCmd.ResumeLayout(false);
         this.tspVioCmd.PerformLayout();
         this.pnlVioGrd.ResumeLayout(false);
         this.pnlDbgLst.ResumeLayout(false);
         this.pnlDbgBtn.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.MenuStrip mnuStp;
      private System.Windows.Forms.ToolStripMenuItem tspMaiMnuFil;
      /// <summary>
      /// Split container whose Panel2 origin and size place the arrow window.
      /// </summary>
      private System.Windows.Forms.SplitContainer spcSysCtl;
      /// <summary>
      /// Board panel handed to the placer; its height drives the reserved bottom height.
      /// </summary>
      private System.Windows.Forms.Panel pnlVioGrd;
      private System.Windows.Forms.Timer timer1;
      private System.Windows.Forms.Button btnStaRbtStm;
      private System.Windows.Forms.TableLayoutPanel tlpVioCom;
      private System.Windows.Forms.ListBox lbxDbgVioDta;
      private System.Windows.Forms.Button btnShwVioDtaInnLbx;
      private System.Windows.Forms.Button btnDbgCbxTst001;
      private System.Windows.Forms.Button btnDbgRbtTst001;
      private System.Windows.Forms.Button btnDbgRbtTst002;
      private System.Windows.Forms.Button btnDbgRbtTst004;
      private System.Windows.Forms.Button btnDbgRbtTst003;
      private System.Windows.Forms.Button btnStaVioItp;
      private System.Windows.Forms.ListBox lbxVioLst;
      private System.Windows.Forms.Button btnComPorSetTst;
      private System.Windows.Forms.ToolStripMenuItem tmiMaiFilLoa;
      private System.Windows.Forms.Button btnLoaVioFrmFile;
      private System.Windows.Forms.Button btnSavVioTooFil;
      private System.Windows.Forms.Button btnShwTknLst;
      private System.Windows.Forms.ToolStripMenuItem tmiMaiFilSav;
      private System.Windows.Forms.Panel pnlDbgBtn;
      /// <summary>
      /// Object-type strip. Its item order must match the enum order for vEnableVioButtonX, and its
      /// height sets the button height and reduces the drawing height.
      /// </summary>
      private System.Windows.Forms.ToolStrip tspVioTyp;
      private System.Windows.Forms.ToolStripButton tsbVioSta;
      private System.Windows.Forms.ToolStripButton tsbVioSto;
      private System.Windows.Forms.ToolStripButton tsbVioIff;
      private System.Windows.Forms.ToolStripButton tsbVioThn;
      private System.Windows.Forms.ToolStripButton tsbVioEls;
      private System.Windows.Forms.ToolStripButton tsbVioAct;
      private System.Windows.Forms.ToolStripButton tsbVioSns;
      private System.Windows.Forms.ToolStripButton tsbVioGto;
      private System.Windows.Forms.ToolStripButton tsbVioLbl;
      private System.Windows.Forms.ToolStripButton tsbVioDly;
      private System.Windows.Forms.ToolStripButton tsbVioSpd;
      private System.Windows.Forms.ToolStripButton tsbVioDsp;
      private System.Windows.Forms.ToolStripButton tsbVioSwi;
      private System.Windows.Forms.ToolStripButton tsbVioRti;
      private System.Windows.Forms.ToolStrip tspRbtCom;
      /// <summary>
      /// Communication indicator; its Tag holds its current color.
      /// </summary>
      private System.Windows.Forms.ToolStripButton tsbRcs;
      private System.Windows.Forms.ToolStrip tspVioCmd;
      /// <summary>
      /// Download button; its Tag holds the enuHmiBtnCol color that eHandleHmiButtonPress switches
      /// on.
      /// </summary>
      private System.Windows.Forms.ToolStripButton tsbDld;
      private System.Windows.Forms.ToolStripButton tsbRun;
      private System.Windows.Forms.ToolStripButton tsbDlr;
      private System.Windows.Forms.ToolStripButton tsbRst;
      private System.Windows.Forms.Panel pnlDbgLst;
      private System.Windows.Forms.Button btnClrCtlBtnCol;
      private System.Windows.Forms.Button btnShwAllStmSts;
      private System.Windows.Forms.Button btnSpeTst;
      private System.Windows.Forms.ToolStripMenuItem tspMaiMnuOpt;
      private System.Windows.Forms.ToolStripMenuItem tmiMaiOptCpt;
      private System.Windows.Forms.ComboBox comboBox1;
      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.Button btnShwComArr;

      #endregion


      #region Communicator form socket events

      /// <summary>
      /// Socket that opens the comport selection, set through the write-only property below and
      /// called by the Options menu item.
      /// </summary>
      dgtFormComportSelectOpenRequest _sktFrmCptSelOpnReq;

      // Properties
      public dgtFormComportSelectOpenRequest  sktFrmCptSelOpnReq { set { _sktFrmCptSelOpnReq = value; } }


      #endregion

   }

}
