using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Places, connects, moves and deletes vios on the vio programming board.
    /// </summary>
    public class clsF12VioPlacer
    {

        #region miscellaneous public methods and functions

        #region class constructor

        /// <summary>
        /// Sets up an empty board of iHrzFldCnt by iVrtFldCnt fields, remembers the board panel
        /// that hosts all vio panels, derives the board size in pixels and the docking distance,
        /// prepares the blink timer, loads the token table and creates the flow interpreter.
        /// Example: 12 by 10 fields of 80 by 60 pixels give a board of 960 by 600 pixels.
        /// </summary>
        public clsF12VioPlacer(Form frmMai, int iHrzFldCnt, int iVrtFldCnt, int iHrzVioSizPix, int iVrtVioSizPix, Panel pnlVioBrd, frmF01SysCtl clsSysCtl)
        {
            // The system control form supplies button enabling, vio images, flow directions, combo
            // box counts and the rules for which vio type may follow which.
            _clsSysCtl = clsSysCtl;
            _pnlF12VioPgmBrd = pnlVioBrd;

            // init all vio fields to empty
            _vioPbdArr = new clsF11VioObject[iHrzFldCnt, iVrtFldCnt];
            // The loops run y outer and x inner, but the array is indexed [x, y] everywhere, x
            // being the column.
            for (int y = 0; y < iVrtFldCnt; y++)
            {
                for (int x = 0; x < iHrzFldCnt; x++)
                {
                    _vioPbdArr[x, y] = null;
                }
            }

            this._iHrzFldCnt = iHrzFldCnt;
            this._iVrtFldCnt = iVrtFldCnt;
            // Board size in pixels, used by the drag clamp in
            // vCorrectMoveVioToNotAcrossBoardBorder2. Example: 12 fields of 80 pixels give 960.
            // These values are readonly and are not recomputed when a vio size setter is used
            // later.
            this._HrzBrdSizPix = iHrzFldCnt * iHrzVioSizPix;
            this._VrtBrdSizPix = iVrtFldCnt * iVrtVioSizPix;
            this._iHrzVioSizPix = iHrzVioSizPix;
            this._iVrtVioSizPix = iVrtVioSizPix;

            _vioMkr = null;

            _pntCurSelVioGrdLoc = null;

            // Must come after the two size assignments above, because the docking distance is
            // derived from them.
            this.vSetMagneticDistanceInPixels();

            // Drives vio blinking. It stays off until
            // vBlinkExistingViosAtFieldCoordsFromFieldCoordsList starts it, and its Tag then holds
            // the number of blinks, 0 meaning blink until stopped.
            _tmrVioBlk = new Timer();
            this._tmrVioBlk.Enabled = false;
            this._tmrVioBlk.Interval = cstProgrammer.iVioBlkTmrTmoMsc;
            this._tmrVioBlk.Tick += new EventHandler(this.tmrVioBlk_Tick);

            // On load User Defined Conversion Instruction XML file
            try
            {
                // The actor and sensor combo boxes read their item lists from this table. If
                // loading fails, the error is shown and the whole process ends with exit code 1.
                clsTokenTypes.vConvertTokensNodeListToTokensTable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error:");
                Environment.Exit(1);
            }

            // Runs the flow over the board array from a given start field; see
            // bF12RunVioFlowInterpreter.
            _clsF21VioFlwItp = new clsVioFlowInterpreter(_clsSysCtl);
            // Names of all LBL vios; this list is bound as data source of every GTO combo box and
            // is rebound by vReconnectAllGotoViosDataSource whenever it changes.
            _lstLblNam = new List<string>();

        }
        #endregion


        #region externally called functions and methods

        #region user defined types and enums

        /// <summary>
        /// Child node positions inside each Vio element of a program file.
        /// bF12GetViosFromXmlDocumentAndPlaceViosOnProgrammingBoard reads most values by index
        /// rather than by element name, so the child elements must appear in this order.
        /// </summary>
        public enum enuVioFileIndexes
        {
            eVioXfc, // X-field-ref vio
            eVioYfc, // Y-field-ref vio
            eVioXpc, // X-Previous-reference vio
            eVioYpc, // Y-Previous-reference vio
            eVioXn0, // X-Next0-reference vio
            eVioYn0, // Y-Next0-reference vio
            eVioXn1, // X-Next1-reference vio
            eVioYn1, // Y-Next1-reference vio
            eVioTyp, // vio type number
            eVioCb0, // combobox value copy index
            eVioCb1, // combobox value copy index
            eVioCb2, // combobox value copy index
        }

        #endregion


        /// <summary>
        /// Direct access to a board field by column x and row y, with no bounds or null checks: an
        /// out-of-range index throws IndexOutOfRangeException and an empty field reads as null.
        /// Setting a field does not move, link or show the vio's panel.
        /// </summary>
        public clsF11VioObject this[int x, int y]
        {
            get
            {
                return _vioPbdArr[x, y];
            }
            set
            {
                _vioPbdArr[x, y] = value;
            }
        }

        /// <summary>
        /// Field of the vio last pressed with the mouse, taken from the cursor position at
        /// mouse-down; null until the first press on a vio.
        /// </summary>
        public Point? pntCurSelVioGrdLoc
        {
            get
            {
                return _pntCurSelVioGrdLoc;
            }
        }

        /// <summary>
        /// Setting a vio size only stores it. The board size in pixels and the docking distance
        /// keep their earlier values, so vSetMagneticDistanceInPixels and vDrawAllVioObjects are
        /// what apply a new size.
        /// </summary>
        public int iHrzVioSizPix
        {
            set
            {
                _iHrzVioSizPix = value;
            }
        }

        public int iVrtVioSizPix
        {
            set
            {
                _iVrtVioSizPix = value;
            }
        }


        /// <summary>
        /// Type of the vio last pressed or placed, or null when nothing is selected; a click on the
        /// empty board or a deletion clears the selection.
        /// </summary>
        public enuVioType? enuCurSelVioTyp
        {
            get
            {
                if (_vioCurMseSelVio == null)
                {
                    return null;
                }
                else
                {
                    return _vioCurMseSelVio.eVioTyp;
                }
            }
        }


        /// <summary>
        /// Returns the interpreter's token list as the interpreter holds it after its last run.
        /// </summary>
        public byte[] yaTknLst
        {
            get
            {
                return this._clsF21VioFlwItp.yaTknLst;
            }
        }


        /// <summary>
        /// Returns the interpreter's debug lines as the interpreter holds them.
        /// </summary>
        public List<string> myDebugList
        {
            get
            {
                return _clsF21VioFlwItp.myDebugList;
            }
        }


        /// <summary>
        /// Returns the board array itself, not a copy, so any change made by the caller is a board
        /// change.
        /// </summary>
        public clsF11VioObject[,] prpVioPgmBrd
        {
            get
            {
                return _vioPbdArr;
            }
        }


        /// <summary>
        /// The marker vio, or null while no marker is shown; the marker is never stored in the
        /// board array.
        /// </summary>
        public clsF11VioObject prpMkrVio
        {
            get
            {
                return _vioMkr;
            }
        }

        /// <summary>
        /// Scans the board column by column and stops at the first vio that breaks one of three
        /// rules: only LBL, STA and SWI vios may lack a previous link; only STO, RTI, SNS and GTO
        /// vios may lack a first next link; an SNS vio needs both next links. The offending vio
        /// blinks, a message names the rule, and false is returned; true means no vio broke a rule.
        /// </summary>
        public bool bCheckForIllegalVioBrancheEndsRoe()
        {
            int iErrVioChk = 0;
            bool bVioErrLocFnd = false;

            int iVioXcn = 0;
            int iVioYcn = 0;

            // The inner break leaves iVioYcn at the failing row, and the outer break below leaves
            // iVioXcn at its column before the loop can increment it, so both point at the
            // offending vio afterwards. Example: a failure at (3, 5) ends with iVioXcn 3 and
            // iVioYcn 5.
            for (iVioXcn = 0; iVioXcn < _iHrzFldCnt; iVioXcn++)
            {
                for (iVioYcn = 0; iVioYcn < _iVrtFldCnt; iVioYcn++)
                {

                    if (_vioPbdArr[iVioXcn, iVioYcn] != null)
                    {

                        // Rule 1: a missing previous link on a vio that needs one.
                        if (
                            ((_vioPbdArr[iVioXcn,iVioYcn].pntPrvVio == null) && 
                            (_vioPbdArr[iVioXcn,iVioYcn].eVioTyp != enuVioType.LBL) &&
                            (_vioPbdArr[iVioXcn,iVioYcn].eVioTyp != enuVioType.STA) &&
                            (_vioPbdArr[iVioXcn,iVioYcn].eVioTyp != enuVioType.SWI) )
                            )
                        {
                            iErrVioChk = 1;
                            bVioErrLocFnd = true;
                            break;
                        }


                        // Rule 2: a missing first next link. SNS is exempt here so that rule 3 can
                        // report it with a sensor-specific message.
                        if (
                                (
                                (_vioPbdArr[iVioXcn, iVioYcn].pntNxtVio0 == null) &&
                                (_vioPbdArr[iVioXcn, iVioYcn].eVioTyp != enuVioType.STO) &&
                                (_vioPbdArr[iVioXcn, iVioYcn].eVioTyp != enuVioType.RTI) &&
                                (_vioPbdArr[iVioXcn, iVioYcn].eVioTyp != enuVioType.SNS) &&
                                (_vioPbdArr[iVioXcn, iVioYcn].eVioTyp != enuVioType.GTO)
                                )
                           )
                        {
                            iErrVioChk = 2;
                            bVioErrLocFnd = true;
                            break;
                        }

                        // Rule 3: a sensor with either its THEN or its ELSE branch missing.
                        if (
                                (
                                (_vioPbdArr[iVioXcn, iVioYcn].eVioTyp == enuVioType.SNS) &&
                                ((_vioPbdArr[iVioXcn, iVioYcn].pntNxtVio0 == null) ||
                                (_vioPbdArr[iVioXcn, iVioYcn].pntNxtVio1 == null))
                                )
                           )
                        {
                            iErrVioChk = 3;
                            bVioErrLocFnd = true;
                            break;
                        }

                    }

                }
                if (bVioErrLocFnd)
                {
                    break;
                }
            }

            // iErrVioChk stays 0 when the scan finished without a hit; the loop counters then hold
            // their end values and are not used.
            if (iErrVioChk != 0)
            {
                List<Point> lstFldCds;

                lstFldCds = new List<Point>();
                lstFldCds.Add(new Point(iVioXcn, iVioYcn));

                // Blinking is started without an explicit stop, so it ends by itself after the
                // timer's count of blinks; the timer keeps ticking while the modal message box
                // below is open.
                vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstFldCds, false);

                switch (iErrVioChk)
                {
                    case 1:
                        MessageBox.Show("No previous connection to selected Vio found.");
                        break;
                    case 2:
                        MessageBox.Show("No next connection to selected Vio found.");
                        break;
                    case 3:
                        MessageBox.Show("Sensor Vio must have a THEN and an ELSE connected Vio.");
                        break;
                    default:
                        break;
                }

                return false;
            }

            return (true);
        }

        /// <summary>
        /// Validates the board, finds the single start vio and runs the interpreter from it, then
        /// runs the interpreter once more from a single SWITCH INTERRUPT vio if there is one.
        /// Returns false only when the link check or the start check fails; zero or several SWITCH
        /// INTERRUPT vios both skip the second run and still return true, though several also show
        /// an error.
        /// </summary>
        public bool bF12RunVioFlowInterpreter(bool bUnu)
        {
            Point? pntVioStart;
            Point? pntVioWatch;

            if (!bCheckForIllegalVioBrancheEndsRoe())
            {
                return (false);
            }

            pntVioStart = pntHandleCheckingForSingleStartVioRoe();

            if (pntVioStart == null)
            {
                return (false);
            }

            _clsF21VioFlwItp.vF21RunVioFlowInterpreter((Point)pntVioStart, _vioPbdArr, true);


            pntVioWatch = pntHandleCheckingForSingleSwitchInterruptVioRoe();

            if (pntVioWatch == null)
            {
                return (true);
            }

            _clsF21VioFlwItp.vF21RunVioFlowInterpreter((Point)pntVioWatch, _vioPbdArr, false);

            return (true);
        }

        /// <summary>
        /// Docking distance: the mean of the two vio sizes scaled by a percentage, all in integer
        /// arithmetic. Example: sizes 80 and 60 give a mean of 70, and the result is 70 times the
        /// percentage divided by 100, truncated. A dragged vio docks when its edge comes within
        /// this many pixels of a neighbour's edge.
        /// </summary>
        public void vSetMagneticDistanceInPixels()
        {
            _iMgnDckDisPix = ((_iHrzVioSizPix + _iVrtVioSizPix) / 2) * cstProgrammer.iMgnDckDstPct / 100;
        }


        /// <summary>
        /// Removes every vio and the marker and empties the label list. The loops cover the visible
        /// field counts from cstProgrammer, and each panel is disposed before its field is cleared.
        /// Links are not undone, since every vio goes.
        /// </summary>
        public void vClearVioBoard()
        {
            _lstLblNam.Clear();
            for (int x = 0; x < cstProgrammer.iNofVisHrzVio; x++)
            {
                for (int y = 0; y < cstProgrammer.iNofVisVrtVio; y++)
                {
                    if (_vioPbdArr[x, y] != null)
                    {
                        _vioPbdArr[x, y].pnl.Dispose();
                        _vioPbdArr[x, y] = null;
                    }
                }
            }
            this.vDeleteEventuallyExistingMarkerVio();
        }


        /// <summary>
        /// Hides each vio panel in place; the board array and the links stay as they are.
        /// </summary>
        public void vHideAllVios()
        {
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    vio.pnl.Visible = false;
                }
            }
        }


        /// <summary>
        /// Shows each vio panel again; the board array and the links stay as they are.
        /// </summary>
        public void vShowAllVios()
        {
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    vio.pnl.Visible = true;
                }
            }
        }


        /// <summary>
        /// Entry point for a vio button release: places a vio of that type on the marker field,
        /// with lstCbxTxt as the initial combo box texts.
        /// </summary>
        public void vHandleVioButtonMouseUp(enuVioType eVioTyp, List<string> lstCbxTxt)
        {
            this.vHandleVioPlacementOnMarkerVioFieldLocation(eVioTyp, lstCbxTxt);
        }


        /// <summary>
        /// Same effect as vHideAllVios, using Hide on each panel.
        /// </summary>
        public void vHideProgrammingBoardContent()
        {
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    vio.pnl.Hide();
                }
            }
        }


        /// <summary>
        /// Same effect as vShowAllVios, using Show on each panel.
        /// </summary>
        public void vShowProgrammingBoardContent()
        {
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    vio.pnl.Show();
                }
            }
        }


        /// <summary>
        /// Deletes each vio through the full deletion path, so every link is undone, label names
        /// are removed and the marker moves. foreach over a two-dimensional array visits [0,0],
        /// [0,1], ... with the last index fastest, and each deleted field is already empty when
        /// later fields are reached.
        /// </summary>
        public void vDeleteAllVios()
        {
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    this.vHandleDeletingVio(vio.pntFld);
                }
            }
        }
        #endregion


        #region internal (private methods and functions

        #region region vio deleting


        /// <summary>
        /// Removes the vio on field pntFcd. The order matters: the down-type check reads the vio's
        /// links, so it runs before they are cleared on both sides; the LBL name is read from its
        /// combo box before the panel is disposed; only then is the field emptied and the marker
        /// placed on it. An already empty field only shows a message.
        /// </summary>
        private void vHandleDeletingVio(Point pntFcd)
        {
            clsF11VioObject vio;
            ComboBox cbx;

            if (_vioPbdArr[pntFcd.X, pntFcd.Y] == null)
            {
                MessageBox.Show("vHandleDeletingVio() at field [" + pntFcd.X + "," + pntFcd.Y + "], field is allready deleted.");
                return;
            }

            this.vHandleEventuallyDownTypeNeighbourVios(pntFcd);
            this.vHandleDisconnectingVio(_vioPbdArr[pntFcd.X, pntFcd.Y]);
            vio = _vioPbdArr[pntFcd.X, pntFcd.Y];
            if (vio.eVioTyp == enuVioType.LBL)
            {
                cbx = (ComboBox)vio.pnl.Controls["Cbx000"];
                // Drops the label's name so no GTO can still choose it; the rebinding below makes
                // the GTO boxes show the shorter list.
                _lstLblNam.Remove(cbx.Text);
            }
            this.vReconnectAllGotoViosDataSource();
            this.vDeleteVio(pntFcd);
            _vioCurMseSelVio = null;
            // The deleted field is now empty, so the marker goes there and the buttons allowed on
            // it are enabled.
            this.vHandleMarkerVioPlacement(pntFcd);
        }


        /// <summary>
        /// Tells how vio A links to vio B: TailToHead when A's first next link names B's field,
        /// HeadToTail when A's previous link does, otherwise None. A second next link is not looked
        /// at. Both fields must hold vios.
        /// </summary>
        private enuVioConnectionType eGetVioConnectionTypeOfVioAToVioB(Point? pntVia, Point? pntVib)
        {
            clsF11VioObject viaVio;
            clsF11VioObject vibVio;

            viaVio = _vioPbdArr[pntVia.Value.X, pntVia.Value.Y];
            vibVio = _vioPbdArr[pntVib.Value.X, pntVib.Value.Y];

            if (viaVio.pntNxtVio0 != null)
            {
                if (viaVio.pntNxtVio0 == vibVio.pntFld)
                {
                    return (enuVioConnectionType.TailToHead);
                }
            }

            if (viaVio.pntPrvVio != null)
            {
                if (viaVio.pntPrvVio == vibVio.pntFld)
                {
                    return (enuVioConnectionType.HeadToTail);
                }
            }

            return (enuVioConnectionType.None);
        }


        /// <summary>
        /// For every neighbour in the Dwn flow state, the chain of links running away from the
        /// removed vio is searched, and when that chain reaches no vio outside the Dwn state, every
        /// vio on it is set back to Udf. For an Inn or Out vio being removed the search starts from
        /// its own previous or next link; for a Dwn vio it starts at the neighbour, upward if the
        /// neighbour's first next link names the removed vio and downward if its previous link
        /// does.
        /// </summary>
        private void vHandleEventuallyDownTypeNeighbourVios(Point pntFcd)
        {
            // this routine is called just before removing a vio, del or move
            // removing a vio might change the wind direction of the other vio(s) to eventually down type

            Point? pnt;
            List<clsF11VioObject> viosN = this.lstGetListWithNeighbourVioObjects(pntFcd);
            for (int i = 0; i < viosN.Count; i++)
            {
                clsF11VioObject vioB = viosN[i];

                if (vioB.eVioFlwDir == enuVioFlowDirection.Dwn)
                {
                    
                    clsF11VioObject vioA = _vioPbdArr[pntFcd.X, pntFcd.Y];

                    switch (vioA.eVioFlwDir)
                    {
                        case enuVioFlowDirection.Inn:
                            pnt = this._vioPbdArr[pntFcd.X, pntFcd.Y].pntPrvVio;
                            // Example: removed Inn vio C has previous vio B (Dwn), whose previous
                            // vio A (Dwn) has no previous link: the search returns null, so A and
                            // B both become Udf. Were A an Out vio, the search would return A's
                            // field and nothing would change.
                            if (this.pntRecursiveSearchForFirstNonDownVio(pnt, true) == null)
                            {
                                this.vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(pnt, true);
                            }
                            break;
                        case enuVioFlowDirection.Out:
                            pnt = this._vioPbdArr[pntFcd.X, pntFcd.Y].pntNxtVio0;
                            if (this.pntRecursiveSearchForFirstNonDownVio(pnt, false) == null)
                            {
                                this.vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(pnt, false);
                            }
                            break;
                        case enuVioFlowDirection.Dwn:
                            switch (this.eGetVioConnectionTypeOfVioAToVioB(vioB.pntFld, vioA.pntFld))
                            {
                                case enuVioConnectionType.TailToHead:
                                    if (this.pntRecursiveSearchForFirstNonDownVio(vioB.pntFld, true) == null)
                                    {
                                        this.vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(vioB.pntFld, true);
                                    }
                                    break;
                                case enuVioConnectionType.HeadToTail:
                                    if (this.pntRecursiveSearchForFirstNonDownVio(vioB.pntFld, false) == null)
                                    {
                                        this.vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(vioB.pntFld, false);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            MessageBox.Show("Todo: Debug eap203, non Inn/Out vio as RemoveVio found");
                            break;
                    } // end switch for searching vio as RemoveVio
                } // end if vioB to doDown check
            } // for loop

            // check too many DwnVios
            if (viosN.FindAll(vioN => vioN.eVioFlwDir == enuVioFlowDirection.Dwn).Count > 2)
            {
                // More than two Dwn neighbours is reported as an inconsistency; it does not stop
                // the deletion.
                MessageBox.Show("Debug error: more than two Down-type neighbour vios detected");
            }
        }


        /// <summary>
        /// Sets the vio at pnt and each vio reached through its links to Udf, following first next
        /// links when bSeaUppDwn is false and previous links when it is true, until a link is null.
        /// A null start does nothing. Each caller first lets pntRecursiveSearchForFirstNonDownVio
        /// confirm that no non-Dwn vio lies on the same chain.
        /// </summary>
        private void vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(Point? pnt, bool bSeaUppDwn)
        {
            if (pnt == null)
            {
                return;
            }
            clsF11VioObject vio = _vioPbdArr[pnt.Value.X, pnt.Value.Y];
            vio.eVioFlwDir = enuVioFlowDirection.Udf;
            if (!bSeaUppDwn)
            {
                this.vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(vio.pntNxtVio0, bSeaUppDwn);
            }
            else
            {
                this.vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios(vio.pntPrvVio, bSeaUppDwn);
            }
        }


        /// <summary>
        /// Walks the same chain as vRecursiveChangeExistingDownVioFlowStringsToUndefinedVios,
        /// starting with the vio at pnt itself, and returns the field of the first vio not in the
        /// Dwn state. Returns null when pnt is null or the chain ends on a null link with every vio
        /// in the Dwn state.
        /// </summary>
        private Point? pntRecursiveSearchForFirstNonDownVio(Point? pnt, bool bSeaUppDwn)
        {
            if (pnt == null)
            {
                return (null);
            }

            clsF11VioObject vio = _vioPbdArr[pnt.Value.X, pnt.Value.Y];

            if (vio.eVioFlwDir != enuVioFlowDirection.Dwn)
            {
                return (vio.pntFld);
            }

            if (!bSeaUppDwn)
            {
                return (this.pntRecursiveSearchForFirstNonDownVio(vio.pntNxtVio0, bSeaUppDwn));
            }
            else
            {
                return (this.pntRecursiveSearchForFirstNonDownVio(vio.pntPrvVio, bSeaUppDwn));
            }

        }


        /// <summary>
        /// Disposing the panel also removes it from the board panel's controls. Links are not
        /// touched here, so callers disconnect the vio first.
        /// </summary>
        private void vDeleteVio(Point pntFcd)
        {
            _vioPbdArr[pntFcd.X, pntFcd.Y].pnl.Dispose();
            _vioPbdArr[pntFcd.X, pntFcd.Y] = null;
        }


        #endregion

        #region region neighbour fieldcoords

        /// <summary>
        /// Neighbour of pntFcd in direction eWdr, or null when it falls off the board; whether the
        /// field holds a vio is not checked.
        /// </summary>
        private static Point? pntGetInboardNeighbourFieldCoordsInWindDirectionX(Point pntFcd, enuWdr eWdr)
        {
            Point pntNew;

            pntNew = clsF12VioPlacer.pntGetUntestedNeighbourFieldCoordsInWindDirectionX(pntFcd, eWdr);
            if (bCheckForInboardFieldCoords(pntNew))
            {
                return (pntNew);
            }
            else // inboard failed return null
            {
                return null;
            }
        }

        /// <summary>
        /// Function gives a list with found inboard and empty neighbour fieldcoords, from East going clockwise
        /// </summary>
        private List<Point> lstGetListWithEmptyClockwiseEastwardEmptyFieldLocations(Point p)
        {
            Point? pntAll = null;
            List<Point> lstNws = new List<Point>();
            int iOfs = 0;
            for (int i = 0; i < cstProgrammer.iNumberOfMainWindDirections; i++)
            {
                // Starts at EAST and steps the direction value by two, so i = 0, 1, 2, 3 give 2,
                // 4, 6 and 0, that is EAST, SOUT, WEST and NORT; the modulo wraps 8 back to 0.
                iOfs = (2 + i * 2) % 8;
                pntAll = clsF12VioPlacer.pntGetInboardNeighbourFieldCoordsInWindDirectionX(p, (enuWdr)iOfs);
                if (pntAll != null)
                {
                    if (_vioPbdArr[pntAll.Value.X, pntAll.Value.Y] == null)
                    {
                        lstNws.Add((Point)pntAll);
                    }
                }
            }
            return (lstNws);
        }


        /// <summary>
        /// Integer division by the vio size, so any point inside a field maps to that field.
        /// Example: with 80 by 60 pixel vios the board point (170, 130) gives field (2, 2). C#
        /// division truncates toward zero, so x = -10 also gives column 0.
        /// </summary>
        private Point pntConvertBoardPositionToFieldCoords(Point pnt)
        {
            Point pntFcd = new Point();
            pntFcd.X = pnt.X / _iHrzVioSizPix;
            pntFcd.Y = pnt.Y / _iVrtVioSizPix;
            return pntFcd;
        }


        /// <summary>
        /// Field under the mouse cursor, converted from screen to board panel coordinates first, so
        /// the result does not depend on which control raised the event.
        /// </summary>
        private Point pntGetMouseVioFieldCoords()
        {
            Point pntBpm, pntFcd;

            pntBpm = this._pnlF12VioPgmBrd.PointToClient(System.Windows.Forms.Control.MousePosition);
            pntFcd = this.pntConvertBoardPositionToFieldCoords(pntBpm);

            return pntFcd;
        }


        /// <summary>
        /// Returns the vio on field pnt, or null for an empty field.
        /// </summary>
        private clsF11VioObject utsGetVioFromFieldCoords(Point pnt)
        {
            return _vioPbdArr[pnt.X, pnt.Y];
        }


        /// <summary>
        /// Moves one field in direction eWndDir; Y grows downward, so NORT is Y - 1. Point is a
        /// struct passed by value, so the caller's point is unchanged. There is no bounds check:
        /// (0, 0) with NOWE gives (-1, -1). Any other value, such as UNDF, returns the point
        /// unchanged.
        /// </summary>
        private static Point pntGetUntestedNeighbourFieldCoordsInWindDirectionX(Point pnt, enuWdr eWndDir)
        {
            switch (eWndDir)
            {
                case enuWdr.NORT:
                    pnt.Y -= 1;
                    break;
                case enuWdr.NOEA:
                    pnt.X += 1;
                    pnt.Y -= 1;
                    break;
                case enuWdr.EAST:
                    pnt.X += 1;
                    break;
                case enuWdr.SOEA:
                    pnt.X += 1;
                    pnt.Y += 1;
                    break;
                case enuWdr.SOUT:
                    pnt.Y += 1;
                    break;
                case enuWdr.SOWE:
                    pnt.X -= 1;
                    pnt.Y += 1;
                    break;
                case enuWdr.WEST:
                    pnt.X -= 1;
                    break;
                case enuWdr.NOWE:
                    pnt.X -= 1;
                    pnt.Y -= 1;
                    break;
                default:
                    break;
            }

            return (pnt);
        }
        #endregion


        #region region board handling

        /// <summary>
        /// Accepts columns 0 to 11 and rows 0 to 9, a fixed 12 by 10 board independent of the field
        /// counts passed to the constructor.
        /// </summary>
        private static bool bCheckForInboardFieldCoords(Point pnt)
        {
            if (pnt.X < 0 || pnt.X > 11)
            {
                return (false);
            }

            if (pnt.Y < 0 || pnt.Y > 9)
            {
                return (false);
            }

            return (true);
        }


        /// <summary>
        /// True for an empty field; pnt must lie on the board.
        /// </summary>
        private bool bCheckForFreeVioFieldCoords(Point pnt)
        {
            if (_vioPbdArr[pnt.X, pnt.Y] == null)
            {
                return (true);
            }
            return (false);
        }


        /// <summary>
        /// The bounds test comes first, so an off-board point returns false instead of indexing
        /// outside the array.
        /// </summary>
        private bool bCheckForOccupiedInboardFieldCoords(Point pnt)
        {
            if (!bCheckForInboardFieldCoords(pnt))
            {
                return (false);
            }

            if (_vioPbdArr[pnt.X, pnt.Y] != null)
            {
                return (true);
            }
            return (false);
        }


        /// <summary>
        /// False only when a main direction leads off a board edge; diagonal directions are not
        /// tested and return true. The edges are column 11 and row 9, as in
        /// bCheckForInboardFieldCoords.
        /// </summary>
        private static bool bCheckForInboardGridNeighbourLocation(Point pntCurLoc, enuWdr eWndDir)
        {
            if (eWndDir == enuWdr.NORT && pntCurLoc.Y == 0)
            {
                return false;
            }

            if (eWndDir == enuWdr.EAST && pntCurLoc.X == 11)
            {
                return false;
            }

            if (eWndDir == enuWdr.SOUT && pntCurLoc.Y == 9)
            {
                return false;
            }

            if (eWndDir == enuWdr.WEST && pntCurLoc.X == 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the neighbour field in direction eWndDir only if it is on the board, holds a vio
        /// and that vio is an instruction vio; otherwise null. These are the neighbours a dragged
        /// vio can dock to.
        /// </summary>
        private Point? pntGetValidNeighbourInstructionVioLocationInWindDirectionX(Point pntFldCor, enuWdr eWndDir)
        {
            pntFldCor = pntGetUntestedNeighbourFieldCoordsInWindDirectionX(pntFldCor, eWndDir);

            if (!bCheckForInboardFieldCoords(pntFldCor))
            {
                return (null);
            }


            if (bCheckForFreeVioFieldCoords(pntFldCor))
            {
                return (null);
            }
            if (!bCheckForValidInstructionVioInValidFieldCoords(pntFldCor))
            {
                return (null);
            }

            return (pntFldCor);
        }


        /// <summary>
        /// True when loc holds a vio whose type counts as an instruction vio; the empty check comes
        /// first because the type lookup reads the vio.
        /// </summary>
        private bool bCheckForValidInstructionVioInValidFieldCoords(Point loc)
        {
            enuVioType eVioTyp;

            if (bCheckForEmptyFieldCoords(loc))
            {
                return (false);
            }

            eVioTyp = this.enuGetVioTypeFromValidFieldCoords(loc);

            if (!bCheckForInstructionVio(eVioTyp))
            {
                return (false);
            }

            return (true);
        }


        private bool bCheckForEmptyFieldCoords(Point pnt)
        {
            if (_vioPbdArr[pnt.X, pnt.Y] == null)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// loc must hold a vio, otherwise the property access throws.
        /// </summary>
        private enuVioType enuGetVioTypeFromValidFieldCoords(Point loc)
        {
            return _vioPbdArr[loc.X, loc.Y].eVioTyp;
        }


        /// <summary>
        /// Instruction vios are the types ordered before VIO_CNT in the enum.
        /// </summary>
        private static bool bCheckForInstructionVio(enuVioType eVioTyp)
        {
            // instruction vios are for now below 14
            if (eVioTyp < enuVioType.VIO_CNT)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Mouse cursor position in board panel client coordinates.
        /// </summary>
        private Point pntGetMouseLocationInBoard()
        {
            return _pnlF12VioPgmBrd.PointToClient(System.Windows.Forms.Control.MousePosition);
        }

        #endregion

        #region region vio events

        #region vio mouse events
        /// <summary>
        /// A left press picks up a vio: a copy is made and shown in its place for dragging, the
        /// original is hidden and its field cleared, and the glue state starts as Glued if the
        /// field has a neighbour. A right press deletes the vio and, on an empty board, enables
        /// only the START button. The busy flag marks this handler as running, so a mouse move
        /// raised meanwhile, e.g. while a message box is open, is ignored.
        /// </summary>
        private void evtVioObjectMouseDown(Object sender, MouseEventArgs e)
        {
            // Taken from the cursor, not from e.Location, because e.Location is relative to the
            // pressed vio panel.
            _pntCurSelVioGrdLoc = pntGetMouseVioFieldCoords();

            switch (e.Button)
            {
                case MouseButtons.Left:
                    // These messages report another mouse handler still running when a new press
                    // arrives.
                    if (_bMseMovBsy)
                    {
                        MessageBox.Show("Mouse Down (detected during Mouse move)");
                    }
                    if (_bMseUppBsy)
                    {
                        MessageBox.Show("Mouse Up (detected during Mouse move)");
                    }
                    _bMseDwnBsy = true;
                    // Offset of the cursor inside the pressed panel; it is subtracted from later
                    // cursor positions so the dragged copy keeps the same grip point.
                    _pntMseInnVioOfs = e.Location;
                    _vioCurMseSelVio = this.utsGetVioFromFieldCoords((Point)_pntCurSelVioGrdLoc);
                    // The drag copy is a separate object with its own panel, added to the board so
                    // it can move freely over other vios.
                    _vioCurDrgVio = new clsF11VioObject(_vioCurMseSelVio);

                    _pnlF12VioPgmBrd.Controls.Add(_vioCurDrgVio.pnl);

                    _vioCurDrgVio.pnl.Show();
                    _vioCurMseSelVio.pnl.Hide();
                    // A new drag starts without a snap
                    _bSglDrgVioConAlw = false;

                    // Emptying the field lets the move and docking checks treat the vio's own
                    // field as free and keeps the vio from finding itself as a neighbour. Mouse up
                    // writes it back unless the vio moves.
                    this._vioPbdArr[_vioCurMseSelVio.pntFld.X, _vioCurMseSelVio.pntFld.Y] = null;

                    this._bVioPckByMse = true;

                    // check neigbhours for setting magnetic
                    List<Point> lstNws = this.lstGetListWithNeighbourVioFieldCoords((Point)_pntCurSelVioGrdLoc);
                    // Starting Glued keeps the copy still until it leaves docking range, since
                    // mouse move only makes it follow the cursor while Unglued.
                    if (lstNws.Count == 0)
                    {
                        _enuGluSte = enuGlueState.Unglued;
                    }
                    else
                    {
                        _enuGluSte = enuGlueState.Glued;
                    }
                    break;
                case MouseButtons.Right:
                    vHandleDeletingVio((Point)_pntCurSelVioGrdLoc);

                    if (bCheckForEmptyProgrammingBoard())
                    {
                        vEnableOnlyVioButtonTypeX(enuVioType.STA);
                    }

                    break;
                default:
                    break;
            }
            _bMseDwnBsy = false;
        }


        /// <summary>
        /// While a picked vio is dragged with the left button, the copy is clamped to the board,
        /// the field under its centre is recorded and the glue state is updated. Leaving docking
        /// range sets Unglued and the copy follows the cursor; entering it sets Glued once, and if
        /// a vio of this type could be placed on that field with links, the copy snaps to the field
        /// and a linked drop is allowed. While Glued and still in range the copy does not move.
        /// </summary>
        public void evtVioObjectMouseMove(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None)
            {
                return;
            }

            // Only left-button drags are handled.
            if (e.Button == MouseButtons.Middle || e.Button == MouseButtons.Right)
            {
                return;
            }

            // Check for dragging...
            // Allow to process Mouse Move  when the mouse left button is hold down, only
            if (!this._bVioPckByMse)
            {
                return;
            }

            // Ignored while the mouse-down handler is still running.
            if (_bMseDwnBsy)
            {
                return;
            }

            if (_bMseUppBsy)
            {
                MessageBox.Show("Mouse Move (Up) error");
            }

            _bMseMovBsy = true;

            // The clamp and the virtual location helpers below all read this field, so it is set
            // first.
            _MseMovVioDrgBrdLoc = _pnlF12VioPgmBrd.PointToClient(System.Windows.Forms.Control.MousePosition);

            // Sets the dragging state: AcrossBorder when the copy would leave the board, in which
            // case the copy is pinned to the edge and the field and glue updates below are
            // skipped.
            this.vCorrectMoveVioToNotAcrossBoardBorder2();

            switch (_enuDrgSte)
            {
                case enuDraggingState.Normal:
                    {
                        Point pntVct;
                        enuWdr? eMagWdr;
                        List<clsF11VioObject> lstVsqVio;


                        // The field comes from the centre of where the copy would be, so it
                        // changes halfway across a field edge. Example: cursor (300, 200), grip
                        // offset (10, 20), 80 by 60 vios: top-left (290, 180), centre (330, 210),
                        // field (4, 3).
                        pntVct = this.pntGetVirtualDragVioCentreLocation();

                        this._pntMseMovCurDrgVioFcd = this.pntConvertBoardPositionToFieldCoords(pntVct);
                        // The drag copy's field is what mouse up uses as the drop target.
                        this._vioCurDrgVio.pntFld = (Point)this._pntMseMovCurDrgVioFcd;

                        // check for in-range-magnetic-neighbour-vio
                        eMagWdr = this.enuTryFindingRectangleSurroundingMagneticRangedNeighbourVio(this._pntMseMovCurDrgVioFcd);

                        if (eMagWdr == null)
                        {
                            if (_enuGluSte != enuGlueState.Unglued)
                            {
                                _enuGluSte = enuGlueState.Unglued;
                            }
                        }
                        else
                        {
                            if (_enuGluSte == enuGlueState.Unglued)
                            {
                                _enuGluSte = enuGlueState.Glued;

                                // Docking is allowed only when a vio of this type could be placed
                                // on the field with its links; the simulated result is only
                                // checked here, not applied.
                                enuVioType eViaTyp = _vioCurDrgVio.eVioTyp;
                                Point pntViaFcd = _vioCurDrgVio.pntFld;
                                lstVsqVio = lstCreateListWithVirtualModifiedViosByVirtuallyPlacingVioTypeXOnFieldLocationY(eViaTyp, pntViaFcd);
                                if (lstVsqVio != null)
                                {
                                    if (lstVsqVio.Count > 0)
                                    {
                                        // Snap: the copy jumps to the field's top-left corner.
                                        Point pntTgt = this.pntConvertFieldCoordsToFieldLocation(pntViaFcd);
                                        _vioCurDrgVio.pnl.Location = pntTgt;
                                        // Stays set until mouse up, even if the copy later leaves
                                        // docking range; mouse up links only on an empty field.
                                        _bSglDrgVioConAlw = true;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case enuDraggingState.AcrossBorder:
                    break;
                default:
                    break;
            }

            // Only an unglued copy inside the board follows the cursor, offset by the grip point
            // so the panel does not jump to put its corner under the cursor.
            if ((_enuDrgSte == enuDraggingState.Normal) && (_enuGluSte == enuGlueState.Unglued) )
            {
                // where to draw drag vio in board?
                Point pntMseScrVioOfs = this.pntGetMouseLocationInBoard();
                pntMseScrVioOfs.Offset(-_pntMseInnVioOfs.X, -_pntMseInnVioOfs.Y);
                _vioCurDrgVio.pnl.Location = pntMseScrVioOfs;
            }

            _bMseMovBsy = false;
        }


        /// <summary>
        /// Drops the dragged vio. The copy is removed; then, if a snap was allowed and the target
        /// field is empty, the vio moves there and is linked to its neighbours. Without a snap it
        /// moves only to an empty field with no neighbours, losing its links; a target with
        /// neighbours, or one held by another vio, puts the vio back on its old field with its
        /// links kept. The marker is then placed from the selected vio's field.
        /// </summary>
        public void evtVioObjectMouseUp(Object sender, MouseEventArgs e)
        {
            Point pntMouDwnFcd, pntNetVioFcd;
            List<Point> lstNws;

            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (_bMseMovBsy || _bMseDwnBsy)
                    {
                        MessageBox.Show("Mouse Up error");
                    }
                    _bMseUppBsy = true;
                    // Without a picked vio only the marker placement below runs.
                    if (_bVioPckByMse)
                    {
                        // The field last recorded by mouse move for the copy's centre.
                        pntMouDwnFcd = _vioCurDrgVio.pntFld;
                        _vioCurDrgVio.pnl.Dispose();
                        _vioCurDrgVio = null;

                        // A drop over a field that holds another vio never links there
                        if (_bSglDrgVioConAlw && _vioPbdArr[pntMouDwnFcd.X, pntMouDwnFcd.Y] == null)
                        {
                            _bSglDrgVioConAlw = false;
                            // Disconnects the vio, moves it, and links it again from the simulated
                            // placement on the new field.
                            vMoveVioObjectXToFieldLocationY(_vioCurMseSelVio, pntMouDwnFcd);
                        }
                        else
                            if (_vioPbdArr[pntMouDwnFcd.X, pntMouDwnFcd.Y] == null)
                            {
                                lstNws = this.lstGetListWithNeighbourVioFieldCoords(pntMouDwnFcd);
                                if (lstNws.Count == 0)
                                {
                                    // inrange and not allready occupied and no neighbours around target field
                                    vMoveVioObjectXToFreeFieldLocationY(_vioCurMseSelVio, pntMouDwnFcd);
                                }
                                else
                                {
                                    // Back on its old field: the field was emptied at mouse down
                                    // and is refilled here; the vio's own field never changed
                                    // during the drag, so its links still match.
                                    _vioCurMseSelVio.pnl.Show();
                                    pntNetVioFcd = _vioCurMseSelVio.pntFld;
                                    _vioPbdArr[pntNetVioFcd.X, pntNetVioFcd.Y] = _vioCurMseSelVio;
                                }
                            }
                            else
                            {
                                // Target held by another vio: back to the old field with its links
                                // kept.
                                _vioCurMseSelVio.pnl.Show();
                                pntNetVioFcd = _vioCurMseSelVio.pntFld;
                                _vioPbdArr[pntNetVioFcd.X, pntNetVioFcd.Y] = _vioCurMseSelVio;
                            }

                    }

                    // Also refreshes the enabled vio buttons for the marker's new field.
                    this.vHandleMarkerVioPlacement(_vioCurMseSelVio.pntFld);

                    _bVioPckByMse = false;
                    break;
                default:
                    break;
            }
            _bMseUppBsy = false;
        }
        #endregion


        #region region marker vio
        /// <summary>
        /// Creates the marker panel on field pntTgtFldCds, sized like a vio and coloured pale
        /// turquoise, with the type value -1. It is kept only in _vioMkr, never in the board array,
        /// so field checks still see its field as empty. This method does not remove an existing
        /// marker; callers do that first.
        /// </summary>
        public void vF12CreateMarkerVioOnFieldX(Point pntTgtFldCds)
        {
            Panel pnl = new Panel();
            pnl.Width = _iHrzVioSizPix;
            pnl.Height = _iVrtVioSizPix;
            pnl.Left = pntTgtFldCds.X * _iHrzVioSizPix;
            pnl.Top = pntTgtFldCds.Y * _iVrtVioSizPix;
            pnl.BackColor = Color.PaleTurquoise;
            _pnlF12VioPgmBrd.Controls.Add(pnl);
            _vioMkr = new clsF11VioObject(pnl, (enuVioType)(-1), pntTgtFldCds);
            _vioMkr.pntFld = pntTgtFldCds;
        }


        /// <summary>
        /// Does nothing when no marker is shown.
        /// </summary>
        public void vDeleteEventuallyExistingMarkerVio()
        {
            if (_vioMkr == null)
            {
                return;
            }
            _vioMkr.pnl.Dispose();
            _vioMkr = null;
        }
        #endregion


        #region region board events

        /// <summary>
        /// A left press on the board moves the marker to the clicked field, clears the vio
        /// selection, enables only START on an empty board and gives the board panel the focus.
        /// </summary>
        public void evtVioBoardMouseDown(object sender, MouseEventArgs e)
        {
            Point pntFldCor;

            switch (e.Button)
            {
                case MouseButtons.Left:
                    pntFldCor = this.pntGetMouseVioFieldCoords();
                    this.vHandleMarkerVioPlacement(pntFldCor);
                    _vioCurMseSelVio = null;

                    // Overrides the buttons just set by the marker placement, so an empty board
                    // always begins with a START vio.
                    if (bCheckForEmptyProgrammingBoard())
                    {
                        vEnableOnlyVioButtonTypeX(enuVioType.STA);
                    }

                    this._pnlF12VioPgmBrd.Focus();

                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Does nothing for any button.
        /// </summary>
        private void evtVioBoardMouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Leaves exactly one vio button enabled.
        /// </summary>
        private void vEnableOnlyVioButtonTypeX(enuVioType eVioTyp)
        {
            _clsSysCtl.vDisableAllVioButtons();
            _clsSysCtl.vEnableVioButtonX(eVioTyp);
        }

        /// <summary>
        /// Check if there is no vio on the programming board
        /// </summary>
        private bool bCheckForEmptyProgrammingBoard()
        {
            for (int x = 0; x < this._iHrzFldCnt; x++)
            {
                for (int y = 0; y < this._iVrtFldCnt; y++)
                {
                    if (this._vioPbdArr[x,y] != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        #endregion


        #region region object serializing


        /// <summary>
        /// Shows a message box with the method name and does nothing else.
        /// </summary>
        public void vSerializeAllVios()
        {
            MessageBox.Show("vSerializeAllVios");
        }

        /// <summary>
        /// Fields of all START vios, in array enumeration order: x outer, y inner.
        /// </summary>
        private List<Point> lstFindAllStartVios()
        {
            List<Point> lstFcd = new List<Point>();
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    if (vio.eVioTyp == enuVioType.STA)
                    {
                        lstFcd.Add(vio.pntFld);
                    }
                }
            }

            return lstFcd;
        }

        /// <summary>
        /// Fields of all SWITCH INTERRUPT vios, in array enumeration order: x outer, y inner.
        /// </summary>
        private List<Point> lstFindAllSwitchInterruptVios()
        {
            List<Point> lstFcd = new List<Point>();
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    if (vio.eVioTyp == enuVioType.SWI)
                    {
                        lstFcd.Add(vio.pntFld);
                    }
                }
            }

            return lstFcd;
        }

        /// <summary>
        /// Returns the field of the only START vio. No START shows the standard error message;
        /// several make all of them blink while an error box is open, then stop blinking. Both of
        /// these return null.
        /// </summary>
        public Point? pntHandleCheckingForSingleStartVioRoe()
        {
            List<Point> lstFcd = lstFindAllStartVios();
            switch (lstFcd.Count)
            {
                case 0:
                    clsHandleErrorMessage.vHandleErrorMessage(enuHmiErrMsg.No_start_vio_found);
                    return (null);
                case 1:
                    return (lstFcd[0]);
                default:
                    vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstFcd, false);
                    vShowVioErrorMessage("More than one START vio found.");
                    vStopVioBlinking();
                    return (null);
            }
        }

        /// <summary>
        /// Returns the field of the only SWITCH INTERRUPT vio, or null when there is none or there
        /// are several; only the several case blinks them and shows an error.
        /// </summary>
        public Point? pntHandleCheckingForSingleSwitchInterruptVioRoe()
        {
            List<Point> lstFcd = lstFindAllSwitchInterruptVios();
            switch (lstFcd.Count)
            {
                case 0:
                    return (null);
                case 1:
                    return (lstFcd[0]);
                default:
                    vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstFcd, false);
                    vShowVioErrorMessage("More than one SWITCH INTERRUPT vio found.");
                    vStopVioBlinking();
                    return (null);
            }
        }


        /// <summary>
        /// Returns the field of the only occupied main neighbour, or null for none or more than
        /// one.
        /// </summary>
        private Point? pntGetSingleNeighbourVioFieldCoords(Point pntRefFldCds)
        {
            List<Point> lstFcd = this.lstGetListWithNeighbourVioFieldCoords(pntRefFldCds);
            if (lstFcd.Count == 1)
            {
                return (lstFcd[0]);
            }
            return (null);
        }


        /// <summary>
        /// Occupied main neighbours of pntRefFldCds in the order NORT, EAST, SOUT, WEST, skipping
        /// off-board ones. Links are not considered: any vio beside the field counts.
        /// </summary>
        private List<Point> lstGetListWithNeighbourVioFieldCoords(Point pntRefFldCds)
        {
            List<Point> lstNws = new List<Point>();
            List<Point> lstAll = lstGetListWithSurroundingMainInboardFieldCoords(pntRefFldCds);
            foreach (var pnt in lstAll)
            {
                if (_vioPbdArr[pnt.X, pnt.Y] != null)
                {
                    lstNws.Add(pnt);
                }
            }

            return (lstNws);
        }


        /// <summary>
        /// Same neighbours as lstGetListWithNeighbourVioFieldCoords but as vio objects; the order
        /// NORT, EAST, SOUT, WEST decides which neighbour is lstNws[0] in the placement simulation.
        /// </summary>
        private List<clsF11VioObject> lstGetListWithNeighbourVioObjects(Point pntRefFldCds)
        {
            List<clsF11VioObject> lstNws = new List<clsF11VioObject>();
            List<Point> lstPnt = lstGetListWithSurroundingMainInboardFieldCoords(pntRefFldCds);
            foreach (var pnt in lstPnt)
            {
                if (_vioPbdArr[pnt.X, pnt.Y] != null)
                {
                    lstNws.Add(_vioPbdArr[pnt.X, pnt.Y]);
                }
            }

            return (lstNws);
        }


        /// <summary>
        /// Occupied main neighbours other than pntPrvFldCds; a null previous field excludes none.
        /// The sequence check uses it to find the vios that follow a vio by board position.
        /// </summary>
        private List<Point> lstGetListWithNextVioFieldCoords(Point pntRefFldCds, Point? pntPrvFldCds)
        {
            List<Point> lstNws = new List<Point>();
            List<Point> lstAll = lstGetListWithSurroundingMainInboardFieldCoords(pntRefFldCds);
            foreach (var pnt in lstAll)
            {
                if (_vioPbdArr[pnt.X, pnt.Y] != null)
                {
                    // Point compared with Point?: equal only when the nullable holds the same
                    // coordinates.
                    if (pnt != pntPrvFldCds)
                    {
                        lstNws.Add(pnt);
                    }
                }
            }

            return (lstNws);
        }


        /// <summary>
        /// Keeps only the main neighbours inside the fixed 12 by 10 board, the same bounds as
        /// bCheckForInboardFieldCoords.
        /// </summary>
        private static List<Point> lstGetListWithSurroundingMainInboardFieldCoords(Point pntRefFldCds)
        {
            List<Point> lstNws = new List<Point>();

            List<Point> lstTmp = lstGetListWithAllMainWindDirectionsUntestedNeighbourFieldCoords(pntRefFldCds);
            foreach (var pnt in lstTmp)
            {
                if ((pnt.X < 0) || (pnt.X > 11) || (pnt.Y < 0) || (pnt.Y > 9))
                {
                    continue;
                }
                else
                {
                    lstNws.Add(pnt);
                }
            }

            return (lstNws);
        }


        /// <summary>
        /// Steps the direction value by two from NORT to WEST, giving NORT, EAST, SOUT and WEST,
        /// possibly off the board.
        /// </summary>
        private static List<Point> lstGetListWithAllMainWindDirectionsUntestedNeighbourFieldCoords(Point pntRefFldCds)
        {
            List<Point> lstNws = new List<Point>();
            for (enuWdr eWdr = enuWdr.NORT; eWdr <= enuWdr.WEST;eWdr += 2)
            {
                lstNws.Add(pntGetUntestedNeighbourFieldCoordsInWindDirectionX(pntRefFldCds, eWdr));
            }


            return (lstNws);
        }


        #endregion

        #region region blinking vios

        /// <summary>
        /// Stops the timer and makes every listed vio visible again; each listed field must still
        /// hold a vio.
        /// </summary>
        private void vStopVioBlinking()
        {
            this._tmrVioBlk.Enabled = false;
            foreach (Point pnt in _lstVioBlkFldCds)
            {
                _vioPbdArr[pnt.X, pnt.Y].pnl.Visible = true;
            }
        }


        /// <summary>
        /// Starts blinking the vios on the given fields. The list is copied, so later changes by
        /// the caller do not matter; the vios are hidden at once and each tick flips their
        /// visibility. With bBlkCon true the Tag is 0 and blinking lasts until vStopVioBlinking;
        /// otherwise the Tag holds the blink count and the tick handler ends it. Each field must
        /// hold a vio.
        /// </summary>
        private void vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(List<Point> lstFldCds, bool bBlkCon)
        {
            _lstVioBlkFldCds.Clear();
            for (int i = 0; i < lstFldCds.Count; i++)
            {
                _lstVioBlkFldCds.Add(lstFldCds[i]);
            }

            // The counter starts at 1 and the tick handler stops at Tag * 2. Example: a Tag of 3
            // stops on the fifth tick, when the counter reaches 6, with the vios shown three times
            // and left visible.
            _iVioBlkTmrBlkCnt = 1;

            foreach (Point pnt in _lstVioBlkFldCds)
            {
                _vioPbdArr[pnt.X, pnt.Y].pnl.Visible = false;
            }

            // false matches the hidden state just set, so the first tick shows the vios.
            this._bBlkVioOnnOff = false;
            if (bBlkCon)
            {
                _tmrVioBlk.Tag = 0;
            }
            else
            {
                _tmrVioBlk.Tag = cstProgrammer.iVioBlkTmrBlkCnt;
            }

            _tmrVioBlk.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Modal message box titled Vio error; a running blink timer keeps ticking while it is
        /// open.
        /// </summary>
        private static void vShowVioErrorMessage(string sErrMsg)
        {
            MessageBox.Show(sErrMsg, "Vio error");
        }

        /// <summary>
        /// Flips the listed vios' visibility on each tick, skipping fields emptied meanwhile. A Tag
        /// of 0 means blink until stopped from outside; otherwise the timer stops itself once the
        /// counter reaches twice the Tag and leaves the vios visible.
        /// </summary>
        private void tmrVioBlk_Tick(System.Object sender, System.EventArgs e)
        {
            this._bBlkVioOnnOff = !this._bBlkVioOnnOff;
            this._iVioBlkTmrBlkCnt += 1;

            foreach (Point pnt in _lstVioBlkFldCds)
            {
                if (_vioPbdArr[pnt.X, pnt.Y] != null)
                {
                    _vioPbdArr[pnt.X, pnt.Y].pnl.Visible = _bBlkVioOnnOff;
                }
            }

            if ((int)_tmrVioBlk.Tag == 0)
            {
                return;
            }

            if (this._iVioBlkTmrBlkCnt >= ((int)_tmrVioBlk.Tag * 2))
            {
                _tmrVioBlk.Enabled = false;
                foreach (Point pnt in _lstVioBlkFldCds)
                {
                    if (_vioPbdArr[pnt.X, pnt.Y] != null)
                    {
                        _vioPbdArr[pnt.X, pnt.Y].pnl.Visible = true;
                    }
                }
            }
        }


        /// <summary>
        /// True only when the field holds a vio of type eVioTyp; an empty field gives false.
        /// </summary>
        private bool bCheckForVioTypeXinBoardFieldY(enuVioType eVioTyp, Point pntVioBrdFcd)
        {
            if (_vioPbdArr[pntVioBrdFcd.X, pntVioBrdFcd.Y] == null)
            {
                return (false);
            }

            if (eVioTyp == this._vioPbdArr[pntVioBrdFcd.X,pntVioBrdFcd.Y].eVioTyp)
            {
                return (true);
            }

            return (false);
        }


        /// <summary>
        /// Walks the program by board position from pntCurVioFcd, with pntPrvVioFcd as the field it
        /// came from, appending one entry per visited vio to _lstVioItpObj. A sensor needs exactly
        /// two further neighbours and SNS rules that allow THN and ELS; its THEN side is walked
        /// first. STO and GTO end a path. Any other vio needs a further neighbour, and only the
        /// first in NORT, EAST, SOUT, WEST order is followed. A failure blinks, shows a sequence
        /// error and returns false through every level.
        /// </summary>
        private bool bHandleCheckingForValidNextVios(Point pntCurVioFcd, Point pntPrvVioFcd)
        {
            List<Point> lstVioFcd = new List<Point>();
            lstVioFcd.Add(pntCurVioFcd);

            enuVioType eVioTyp = _vioPbdArr[pntCurVioFcd.X, pntCurVioFcd.Y].eVioTyp;
            List<Point> lstNwsVioFcd = this.lstGetListWithNextVioFieldCoords(pntCurVioFcd, pntPrvVioFcd);
            List<enuVioType> lstValVioTyp = _clsSysCtl.lstGetListWithValidNextVioTypes(eVioTyp);

            switch (eVioTyp)
            {
                case enuVioType.SNS:
                    switch (lstNwsVioFcd.Count)
                    {
                        case 0:
                            vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstVioFcd, false);
                            clsErrorMessage.vShowVioBoardVioSequenceErrorMessage("After 'SENSOR' two vios 'THEN' and 'ELSE' are expected.");
                            vStopVioBlinking();
                            return (false);
                        case 2:
                            // lstValVioTyp comes from the system's rules for what may follow the
                            // current type; the neighbours' own types are checked only for THN, to
                            // pick the walk order.
                            if (lstValVioTyp.Contains(enuVioType.THN) && lstValVioTyp.Contains(enuVioType.ELS))
                            {
                                // If the first neighbour is THEN it is walked first; otherwise the
                                // second is taken as THEN and walked first.
                                if (bCheckForVioTypeXinBoardFieldY(enuVioType.THN, lstNwsVioFcd[0]))
                                {
                                    _lstVioItpObj.Add(new stuVioItpObj(eVioTyp, "", ""));
                                    if (!bHandleCheckingForValidNextVios(lstNwsVioFcd[0], pntCurVioFcd))
                                    {
                                        return (false);
                                    }
                                    else
                                    {
                                        if (!bHandleCheckingForValidNextVios(lstNwsVioFcd[1], pntCurVioFcd))
                                        {
                                            return (false);
                                        }
                                    }
                                }
                                else
                                {
                                    _lstVioItpObj.Add(new stuVioItpObj(eVioTyp, "", ""));
                                    if (!bHandleCheckingForValidNextVios(lstNwsVioFcd[1], pntCurVioFcd))
                                    {
                                        return (false);
                                    }
                                    else
                                    {
                                        if (!bHandleCheckingForValidNextVios(lstNwsVioFcd[0], pntCurVioFcd))
                                        {
                                            return (false);
                                        }
                                    }
                                }
                                return (true);
                            }
                            else
                            {
                                vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstNwsVioFcd, false);
                                clsErrorMessage.vShowVioBoardVioSequenceErrorMessage("After 'SENSOR' two vios 'THEN' and 'ELSE' are expected.");
                                vStopVioBlinking();
                                return (false);
                            }
                        default:
                            vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstNwsVioFcd, false);
                            clsErrorMessage.vShowVioBoardVioSequenceErrorMessage("After 'SENSOR' two vios 'THEN' and 'ELSE' are expected.");
                            vStopVioBlinking();
                            return (false);
                    }
                // STO and GTO are path ends: recorded without any neighbour check.
                case enuVioType.STO:
                    _lstVioItpObj.Add(new stuVioItpObj(eVioTyp, "", ""));
                    return (true);
                case enuVioType.GTO:
                    _lstVioItpObj.Add(new stuVioItpObj(eVioTyp, "", ""));
                    return (true);
                default:
                    // No neighbour besides the one it came from: the flow stops here without an
                    // end vio.
                    if (lstNwsVioFcd.Count == 0)
                    {
                        vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstVioFcd, false);
                        clsErrorMessage.vShowVioBoardVioSequenceErrorMessage("Another vio is expected after the '" + this.sGetVioNameFromVioAtFieldX(pntCurVioFcd) + "' vio.");
                        vStopVioBlinking();
                        return (false);
                    }
                    else
                    {
                        _lstVioItpObj.Add(new stuVioItpObj(eVioTyp, "", ""));
                        if (!bHandleCheckingForValidNextVios(lstNwsVioFcd[0], pntCurVioFcd))
                        {
                            return (false);
                        }
                        return (true);

                    }
            }
        }


        /// <summary>
        /// Display name from the vio type table, indexed by the type's enum value, so table
        /// positions must match enum values.
        /// </summary>
        private string sGetVioNameFromVioAtFieldX(Point pntFcd)
        {
            enuVioType type = _vioPbdArr[pntFcd.X, pntFcd.Y].eVioTyp;
            return clsF17VioTypes.lstVioTyp[(int)type].sVioNam;
        }


        /// <summary>
        /// External links go first because they are found through this vio's own links, which the
        /// internal step then clears; in the other order the neighbours would keep links naming
        /// this field.
        /// </summary>
        private void vHandleDisconnectingVio(clsF11VioObject vio)
        {
            vHandleDisconnectingExternalLinks(vio);

            vHandleDisconnectingInternalLinks(vio);
        }


        private void vHandleDisconnectingExternalLinks(clsF11VioObject vioCur)
        {
            this.vDisconnectExternalDownlink(vioCur);

            this.vDisconnectExternalUplinks(vioCur);
        }


        /// <summary>
        /// Clears all three of the vio's own link fields.
        /// </summary>
        private static void vHandleDisconnectingInternalLinks(clsF11VioObject vioCur)
        {
            vDisconnectInternalUplink(vioCur);

            vDisconnectInternalDownlinks(vioCur);
        }


        /// <summary>
        /// Clears whichever next slot of the previous vio points here, or its previous link when
        /// the two are linked head to head. If none points here, the links on the two sides are
        /// out of step and an exception is thrown.
        /// </summary>
        private void vDisconnectExternalDownlink(clsF11VioObject vioCur)
        {
            clsF11VioObject vioA;

            if (vioCur.pntPrvVio != null)
            {
                vioA = _vioPbdArr[vioCur.pntPrvVio.Value.X, vioCur.pntPrvVio.Value.Y];

                if (vioA.pntNxtVio0 == vioCur.pntFld)
                {
                    vioA.pntNxtVio0 = null;
                    return;
                }
                else
                {
                    if (vioA.pntNxtVio1 == vioCur.pntFld)
                    {
                        vioA.pntNxtVio1 = null;
                        return;
                    }
                    else if (vioA.pntPrvVio == vioCur.pntFld)
                    {
                        // Linked previous to previous (head to head)
                        vioA.pntPrvVio = null;
                        return;
                    }
                    else
                    {
                        throw (new Exception("Debug #004, vHandleDisconnectingExternalDownlinks() vio A internal uplink does not match any vio B external downlink"));
                    }
                }
            }
        }


        private static void vDisconnectInternalUplink(clsF11VioObject vioCur)
        {
            vioCur.pntPrvVio = null;
        }


        private static void vDisconnectInternalDownlinks(clsF11VioObject vioCur)
        {
            vioCur.pntNxtVio0 = null;
            vioCur.pntNxtVio1 = null;
        }


        /// <summary>
        /// Clears the link of each next vio that points here: its previous link, or its next link
        /// when the two are linked next to next (tail to tail).
        /// </summary>
        private void vDisconnectExternalUplinks(clsF11VioObject vioCur)
        {
            clsF11VioObject vioA;
            clsF11VioObject vioB;

            if (vioCur.pntNxtVio0 != null)
            {
                vioA = _vioPbdArr[vioCur.pntNxtVio0.Value.X, vioCur.pntNxtVio0.Value.Y];

                if (vioA.pntPrvVio == vioCur.pntFld)
                {
                    vioA.pntPrvVio = null;
                }
                if (vioA.pntNxtVio0 == vioCur.pntFld)
                {
                    vioA.pntNxtVio0 = null;
                }
            }

            if (vioCur.pntNxtVio1 != null)
            {
                vioB = _vioPbdArr[vioCur.pntNxtVio1.Value.X, vioCur.pntNxtVio1.Value.Y];

                if (vioB.pntPrvVio == vioCur.pntFld)
                {
                    vioB.pntPrvVio = null;
                }
                if (vioB.pntNxtVio0 == vioCur.pntFld)
                {
                    vioB.pntNxtVio0 = null;
                }
            }
        }


        // via's are requested vios a and b connecion style number
        private static bool bA1B1(clsF11VioObject via, clsF11VioObject vib)
        {
            // Slot 1 is the previous link and slot 2 the first next link. A1B1 links the two vios
            // head to head, each previous link naming the other. Like every helper below, it
            // changes nothing unless both slots are free and returns whether the link was made.
            if (via.pntPrvVio == null)
            {
                if (vib.pntPrvVio == null)
                {
                    via.pntPrvVio = vib.pntFld;
                    vib.pntPrvVio = via.pntFld;
                    return (true);
                }
            }

            return (false);
        }


        /// <summary>
        /// B flows into A: A's previous link names B and B's first next link names A.
        /// </summary>
        private static bool bA1B2(clsF11VioObject via, clsF11VioObject vib)
        {
            if (via.pntPrvVio == null)
            {
                if (vib.pntNxtVio0 == null)
                {
                    via.pntPrvVio = vib.pntFld;
                    vib.pntNxtVio0 = via.pntFld;
                    return (true);
                }
            }

            return (false);
        }


        /// <summary>
        /// A flows into B: A's first next link names B and B's previous link names A.
        /// </summary>
        private static bool bA2B1(clsF11VioObject via, clsF11VioObject vib)
        {
            if (via.pntNxtVio0 == null)
            {
                if (vib.pntPrvVio == null)
                {
                    via.pntNxtVio0 = vib.pntFld;
                    vib.pntPrvVio = via.pntFld;
                    return (true);
                }
            }

            return (false);
        }


        /// <summary>
        /// Tail to tail: each vio's first next link names the other.
        /// </summary>
        private static bool bA2B2(clsF11VioObject via, clsF11VioObject vib)
        {
            if (via.pntNxtVio0 == null)
            {
                if (vib.pntNxtVio0 == null)
                {
                    via.pntNxtVio0 = vib.pntFld;
                    vib.pntNxtVio0 = via.pntFld;
                    return (true);
                }
            }

            return (false);
        }


        /// <summary>
        /// Same linking as bA2B1; it is the THEN branch of a sensor, which uses the first next
        /// link.
        /// </summary>
        private static bool bA2aB1(clsF11VioObject via, clsF11VioObject vib)
        {
            if (via.pntNxtVio0 == null)
            {
                if (vib.pntPrvVio == null)
                {
                    via.pntNxtVio0 = vib.pntFld;
                    vib.pntPrvVio = via.pntFld;
                    return (true);
                }
            }

            return (false);
        }


        /// <summary>
        /// The ELSE branch of a sensor: A's second next link names B and B's previous link names A.
        /// </summary>
        private static bool bA2bB1(clsF11VioObject via, clsF11VioObject vib)
        {
            if (via.pntNxtVio1 == null)
            {
                if (vib.pntPrvVio == null)
                {
                    via.pntNxtVio1 = vib.pntFld;
                    vib.pntPrvVio = via.pntFld;
                    return (true);
                }
            }

            return (false);
        }


        /// <summary>
        /// Decides by flow direction whether and how two vios may be linked, makes the link through
        /// one of the bA..B.. helpers and returns true on success. Inn as vioA never links. Out
        /// links into an Inn vio, except THEN or ELSE into IFF. A sensor links by the other vio's
        /// type: IFF before it, THEN on its first branch, ELSE on its second. Dwn and Udf try link
        /// patterns in a fixed order, and a Udf vio linked to a directed one becomes Dwn.
        /// </summary>
        private bool bCheckForAndUpdateAllowedConnectionBetweenVioObjectAAndVioObjectB(clsF11VioObject vioA, clsF11VioObject vioB)
        {
            clsF11VioObject vioTmp;

            // After this swap vioA holds the larger flow-direction value, so each pair is handled
            // under one case only, and which vio ends up previous or next follows from the flow
            // directions rather than from argument order.
            if (vioA.eVioFlwDir < vioB.eVioFlwDir)
            {
                vioTmp = vioA;
                vioA = vioB;
                vioB = vioTmp;
            }

            switch (vioA.eVioFlwDir)
            {
                case enuVioFlowDirection.Inn:
                    switch (vioB.eVioFlwDir)
                    {
                        case enuVioFlowDirection.Inn:
                            break;
                        case enuVioFlowDirection.Out:
                            break;
                        default:
                            break;
                    }
                    break;
                case enuVioFlowDirection.Out:
                    switch (vioB.eVioFlwDir)
                    {
                        case enuVioFlowDirection.Out:
                            break;
                        case enuVioFlowDirection.Inn:
                            // THEN and ELSE may flow into any Inn vio except IFF.
                            if ((vioA.eVioTyp == enuVioType.THN) || (vioA.eVioTyp == enuVioType.ELS))
                            {
                                if (vioB.eVioTyp != enuVioType.IFF)
                                {
                                    if (bA2B1(vioA, vioB))
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                if (bA2B1(vioA, vioB))
                                {
                                    return true;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case enuVioFlowDirection.Sns:
                    // For a sensor the other vio's type, not its flow direction, picks the link
                    // slot.
                    switch (vioB.eVioTyp)
                    {
                        case enuVioType.IFF:
                            if (bA1B2(vioA, vioB))
                            {
                                return true;
                            }
                            break;
                        case enuVioType.THN:
                            if (bA2aB1(vioA, vioB))
                            {
                                return true;
                            }
                            break;
                        case enuVioType.ELS:
                            if (bA2bB1(vioA, vioB))
                            {
                                return true;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case enuVioFlowDirection.Dwn:
                    switch (vioB.eVioFlwDir)
                    {
                        case enuVioFlowDirection.Inn:
                            if (bA2B1(vioA, vioB))
                            {
                                return true;
                            }
                            break;
                        case enuVioFlowDirection.Out:
                            if (bA1B2(vioA, vioB))
                            {
                                return true;
                            }
                            break;
                        // Two Dwn vios: A into B is tried before B into A.
                        case enuVioFlowDirection.Dwn:
                            if (bA2B1(vioA, vioB))
                            {
                                return true;
                            }
                            if (bA1B2(vioA, vioB))
                            {
                                return true;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case enuVioFlowDirection.Udf:
                    switch (vioB.eVioFlwDir)
                    {
                        case enuVioFlowDirection.Inn:
                            if (bA2B1(vioA, vioB))
                            {
                                // An undefined vio linked to a directed one becomes Dwn.
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            if (bA1B1(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            break;
                        case enuVioFlowDirection.Out:
                            if (bA1B2(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            if (bA2B2(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            break;
                        case enuVioFlowDirection.Dwn:
                            if (bA2B1(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            if (bA1B1(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            if (bA1B2(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            if (bA2B2(vioA, vioB))
                            {
                                vioA.eVioFlwDir = enuVioFlowDirection.Dwn;
                                return true;
                            }
                            break;
                        case enuVioFlowDirection.Udf:
                            // Two Udf vios: when B lies left of or above A on both axes, B is
                            // tried as the previous vio first; otherwise A is. Neither state
                            // changes. Example: A at (4, 3) and B at (3, 3) tries bA1B2 first,
                            // making B flow into A.
                            if ((vioB.pntFld.X <= vioA.pntFld.X) && (vioB.pntFld.Y <= vioA.pntFld.Y))
                            {
                                if (bA1B2(vioA, vioB))
                                {
                                    return true;
                                }
                                if (bA2B1(vioA, vioB))
                                {
                                    return true;
                                }
                                if (bA1B1(vioA, vioB))
                                {
                                    return true;
                                }
                                if (bA2B2(vioA, vioB))
                                {
                                    return true;
                                }

                            }
                            else
                            {
                                if (bA2B1(vioA, vioB))
                                {
                                    return true;
                                }
                                if (bA1B2(vioA, vioB))
                                {
                                    return true;
                                }
                                if (bA1B1(vioA, vioB))
                                {
                                    return true;
                                }
                                if (bA2B2(vioA, vioB))
                                {
                                    return true;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            return false;
        }


        /// <summary>
        /// Copies the three links and the flow direction from the simulated vio to the board vio;
        /// type, field and panel stay as they are.
        /// </summary>
        private static void vCopyVioConnectionAndFlowDataFromVioAToVioB(clsF11VioObject via, clsF11VioObject vib)
        {
            vib.pntPrvVio = via.pntPrvVio;
            vib.pntNxtVio0 = via.pntNxtVio0;
            vib.pntNxtVio1 = via.pntNxtVio1;
            vib.eVioFlwDir = via.eVioFlwDir;
        }


        /// <summary>
        /// returns true if the provided field coordinates hold no vio
        /// </summary>
        private bool bCheckForEmptyProgrammingField(Point pntFcd)
        {
            if (_vioPbdArr[pntFcd.X, pntFcd.Y] == null)
            {
                return (true);
            }

            return (false);
        }


        /// <summary>
        /// Moves the marker after a click, drop, placement or deletion. On an empty field the
        /// marker goes there and the buttons for the types allowed there are enabled. On an
        /// occupied field the marker goes to the first free allowed neighbour of the flow's open
        /// ends, or of its open beginnings if it has no open end; a sensor with a missing branch
        /// takes priority. With no such field all buttons are disabled. START is never offered once
        /// a START vio exists.
        /// </summary>
        private void vHandleMarkerVioPlacement(Point pntFcd)
        {
            List<Point> lstPnt;

            if (this._vioMkr != null)
            {
                // Same field as the current marker: nothing to recompute.
                if (pntFcd == this._vioMkr.pntFld)
                {
                    return;
                }
            }

            // The marker is removed before the checks, so a failed search leaves no marker at all.
            this.vDeleteEventuallyExistingMarkerVio();

            if (this.bCheckForEmptyProgrammingField(pntFcd))
            {
                List<enuVioType> lstVioTyp = lstGetListWithAllowedVioTypesAtFieldLocationX(pntFcd);
                List<Point> lstPntStart = lstFindAllStartVios();
                if (lstPntStart.Count != 0)
                {
                    lstVioTyp.Remove(enuVioType.STA);
                }
                this._clsSysCtl.vEnableVioButtonsFromVioTypesList(lstVioTyp);
                this.vF12CreateMarkerVioOnFieldX(pntFcd);
                return;
            }
            else
            {
                clsF11VioObject vio;

                // A sensor missing a branch needs a free neighbour where some vio type is allowed;
                // without one it blinks with an error and the marker stays removed. The search
                // here only tests for room.
                if (this._vioPbdArr[pntFcd.X, pntFcd.Y].eVioTyp == enuVioType.SNS)
                {
                    vio = this._vioPbdArr[pntFcd.X, pntFcd.Y];

                    if (vio.pntNxtVio0 == null)
                    {
                        lstPnt = new List<Point>();
                        lstPnt.Add(pntFcd);
                        Point? pnt = this.pntGetFirstClockwiseEastwardAllowedFieldLocations(lstPnt);
                        if (pnt == null)
                        {
                            List<Point> lstPntErr = new List<Point>();
                            lstPntErr.Add(pntFcd);
                            this.vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstPntErr, false);
                            vShowVioErrorMessage("No room for a THEN vio found.");
                            this.vStopVioBlinking();
                            return;
                        }
                    }
                    else
                    {
                        if (vio.pntNxtVio1 == null)
                        {
                            List<Point> lstPnt001 = new List<Point>();
                            lstPnt001.Add(pntFcd);
                            Point? pnt = this.pntGetFirstClockwiseEastwardAllowedFieldLocations(lstPnt001);
                            if (pnt == null)
                            {
                                List<Point> lstPntErr = new List<Point>();
                                lstPntErr.Add(pntFcd);
                                this.vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lstPntErr, false);
                                vShowVioErrorMessage("No room for an ELSE vio found.");
                                this.vStopVioBlinking();
                                return;
                            }
                        }
                    }
                }

                List<Point> lstVioOpenEnd = new List<Point>();
                // Open ends of the flow that contains this vio; a flow without any falls back to
                // its open beginnings.
                this.vGetListWithAllFlowOpenEndFieldLocations(pntFcd, ref lstVioOpenEnd);

                if (lstVioOpenEnd.Count == 0)
                {
                    this.vGetListWithAllFlowOpenBeginFieldLocations(pntFcd, ref lstVioOpenEnd);
                }

                Point? pntMkr;
                // Returns the field of the first listed sensor that has a missing branch, not a
                // free field; the free field is chosen just below.
                Point? pntSns = pntGetFirstOpenFlowEndSensorVioAndReturnCorrespondingMissingFieldLocation(lstVioOpenEnd);
                if (pntSns != null)
                {
                    // A sensor with a missing branch takes priority. The first free neighbour, in
                    // east-first clockwise order, gets the marker; with none free, no field does.
                    List<Point> lstPntSnsEmp = lstGetListWithEmptyClockwiseEastwardEmptyFieldLocations((Point)pntSns);
                    pntMkr = lstPntSnsEmp.Count != 0 ? lstPntSnsEmp[0] : null;
                }
                else
                    pntMkr = pntGetFirstClockwiseEastwardAllowedFieldLocations(lstVioOpenEnd);

                if (pntMkr == null)
                {
                    _clsSysCtl.vDisableAllVioButtons();
                    return;
                }
                else
                {
                    this.vF12CreateMarkerVioOnFieldX((Point)pntMkr);
                    List<enuVioType> lstVioTyp = this.lstGetListWithAllowedVioTypesAtFieldLocationX((Point)pntMkr);
                    List<Point> lstPntStart = lstFindAllStartVios();
                    if (lstPntStart.Count != 0)
                    {
                        lstVioTyp.Remove(enuVioType.STA);
                    }
                    this._clsSysCtl.vEnableVioButtonsFromVioTypesList(lstVioTyp);
                }


            }
        }


        /// <summary>
        /// This function returns the first empty neighbour field location from the single element given in
        /// an input list containing field coordinates
        /// </summary>
        /// <param name="lstSrcFcd"></param>
        /// <returns>Returns field coordinates from the first empty neighbouring field coordinates otherwise null</returns>
        private Point? pntGetFirstClockwiseEastwardAllowedFieldLocations(List<Point> lstSrcFcd)
        {
            // don't mind to allow this function to process more than one single field location for future use
            foreach (Point pntSng in lstSrcFcd)
            {
                // Free neighbours from EAST clockwise; the first where at least one vio type could
                // be placed wins.
                List<Point> lstNwpPnt = this.lstGetListWithEmptyClockwiseEastwardEmptyFieldLocations(pntSng);
                foreach (Point pntNws in lstNwpPnt)
                {
                    List<enuVioType> permittedVioTypes = lstGetListWithAllowedVioTypesAtFieldLocationX(pntNws);
                    if (permittedVioTypes.Count != 0)
                    {
                        return (pntNws);
                    }
                }
            }

            return (null);
        }


        /// <summary>
        /// Collects the fields where the flow starting at pntFcd stops. These are vios with no next
        /// link to follow. Fields already in the list, or already walked (lstPntWlk), are skipped,
        /// which stops a loop of links from recursing forever. An Inn vio counts as an end only if
        /// it is an IFF with no next link. Other Inn vios return without adding anything. A sensor
        /// follows both branches.
        /// </summary>
        private void vGetListWithAllFlowOpenEndFieldLocations(Point pntFcd, ref List<Point> lstPnt, List<Point> lstPntWlk = null)
        {
            lstPntWlk = lstPntWlk ?? new List<Point>();
            if (lstPnt.Contains(pntFcd) || lstPntWlk.Contains(pntFcd))
            {
                return;
            }
            lstPntWlk.Add(pntFcd);

            clsF11VioObject vio = this._vioPbdArr[pntFcd.X, pntFcd.Y];

            switch (vio.eVioFlwDir)
            {
                case enuVioFlowDirection.Inn:
                    if (vio.eVioTyp == enuVioType.IFF)
                    {
                        if (vio.pntNxtVio0 == null)
                        {
                            // An IFF with no next link is itself an open end and falls through to
                            // be added.
                            break;
                        }
                        this.vGetListWithAllFlowOpenEndFieldLocations((Point)vio.pntNxtVio0, ref lstPnt, lstPntWlk);
                    }
                    return;
                case enuVioFlowDirection.Out:
                    if (vio.pntNxtVio0 != null)
                    {
                        this.vGetListWithAllFlowOpenEndFieldLocations((Point)vio.pntNxtVio0, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                // Both branches are followed. When the second branch is missing, the sensor itself
                // is also added after the first branch was walked. Example: with THEN linked and
                // ELSE missing, the list gets the open ends found along the THEN branch followed
                // by the sensor's own field.
                case enuVioFlowDirection.Sns:
                    if (vio.pntNxtVio0 != null)
                    {
                        this.vGetListWithAllFlowOpenEndFieldLocations((Point)vio.pntNxtVio0, ref lstPnt, lstPntWlk);
                    }
                    if (vio.pntNxtVio1 != null)
                    {
                        this.vGetListWithAllFlowOpenEndFieldLocations((Point)vio.pntNxtVio1, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                case enuVioFlowDirection.Dwn:
                    if (vio.pntNxtVio0 != null)
                    {
                        this.vGetListWithAllFlowOpenEndFieldLocations((Point)vio.pntNxtVio0, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                case enuVioFlowDirection.Udf:
                    if (vio.pntNxtVio0 != null)
                    {
                        this.vGetListWithAllFlowOpenEndFieldLocations((Point)vio.pntNxtVio0, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                default:
                    break;
            }

            // A vio with no link to follow is an open end.
            lstPnt.Add(pntFcd);

            return;
        }


        /// <summary>
        /// Scans the list for the first SNS vio lacking either branch and returns that sensor's own
        /// field, or null if there is none. Each listed field must hold a vio.
        /// </summary>
        private Point? pntGetFirstOpenFlowEndSensorVioAndReturnCorrespondingMissingFieldLocation(List<Point> lstPnt)
        {
            clsF11VioObject vio;

            foreach (Point pnt in lstPnt)
            {
                vio = this._vioPbdArr[pnt.X, pnt.Y];
                if (vio.eVioTyp == enuVioType.SNS)
                {
                    if (vio.pntNxtVio0 == null)
                    {
                        return (vio.pntFld);
                    }
                    if (vio.pntNxtVio1 == null)
                    {
                        return (vio.pntFld);
                    }
                }
            }

            return (null);
        }


        /// <summary>
        /// Follows previous links back to where the flow starts and adds that field. An Out vio is
        /// followed back only when it is THEN or ELSE. Any other Out vio is itself the beginning.
        /// A field already walked (lstPntWlk) ends the walk, so a loop of links does not recurse
        /// forever.
        /// </summary>
        private void vGetListWithAllFlowOpenBeginFieldLocations(Point pntFcd, ref List<Point> lstPnt, List<Point> lstPntWlk = null)
        {
            clsF11VioObject vio;

            lstPntWlk = lstPntWlk ?? new List<Point>();
            if (lstPntWlk.Contains(pntFcd))
            {
                return;
            }
            lstPntWlk.Add(pntFcd);

            vio = this._vioPbdArr[pntFcd.X, pntFcd.Y];
            switch (vio.eVioFlwDir)
            {
                case enuVioFlowDirection.Inn:
                    if (vio.pntPrvVio != null)
                    {
                        this.vGetListWithAllFlowOpenBeginFieldLocations((Point)vio.pntPrvVio, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                case enuVioFlowDirection.Out:
                    if ((vio.eVioTyp == enuVioType.THN) || (vio.eVioTyp == enuVioType.ELS))
                    {
                        if (vio.pntPrvVio != null)
                        {
                            this.vGetListWithAllFlowOpenBeginFieldLocations((Point)vio.pntPrvVio, ref lstPnt, lstPntWlk);
                            return;
                        }
                    }
                    break;
                case enuVioFlowDirection.Sns:
                    if (vio.pntPrvVio != null)
                    {
                        this.vGetListWithAllFlowOpenBeginFieldLocations((Point)vio.pntPrvVio, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                case enuVioFlowDirection.Dwn:
                    if (vio.pntPrvVio != null)
                    {
                        this.vGetListWithAllFlowOpenBeginFieldLocations((Point)vio.pntPrvVio, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                case enuVioFlowDirection.Udf:
                    if (vio.pntPrvVio != null)
                    {
                        this.vGetListWithAllFlowOpenBeginFieldLocations((Point)vio.pntPrvVio, ref lstPnt, lstPntWlk);
                        return;
                    }
                    break;
                default:
                    break;
            }

            lstPnt.Add(pntFcd);
        }


        /// <summary>
        /// Links the vio already standing on field pnt to its neighbours by simulating its
        /// placement there and copying the simulated links and flow states onto the board vios, the
        /// vio itself included. A refused placement leaves the vio unlinked and plays a debug
        /// sound. An empty field throws.
        /// </summary>
        private void vConnectVioAtFieldCoordsXWithNeighbourVios(Point pnt)
        {
            clsF11VioObject viaVio, vibVio;
            List<clsF11VioObject> vioNws;

            vibVio = this._vioPbdArr[pnt.X, pnt.Y];
            if (vibVio == null)
            {
                throw new Exception("vConnectVioAtFieldCoordsXWithNeighbourVios, no vio object found");
            }

            enuVioType eVioTyp = vibVio.eVioTyp;

            vioNws = this.lstCreateListWithVirtualModifiedViosByVirtuallyPlacingVioTypeXOnFieldLocationY(eVioTyp, pnt);
            if (vioNws == null)
            {
                clsPlaySound.vPlayWavFileDebug("niet toegestaan, een");
                return;
            }
            else
            {
                switch (vioNws.Count)
                {
                    case 0:
                        clsPlaySound.vPlayWavFileDebug("vio plaatsing nog niet geimplementeerd");
                        return;
                    case 1:
                        // A single entry means no neighbour: only the vio's own simulated state is
                        // copied.
                        vCopyVioConnectionAndFlowDataFromVioAToVioB(vioNws[vioNws.Count - 1], vibVio);
                        break;
                    default:
                        // Each simulated vio, the moved one last, is written to the board vio on
                        // the same field.
                        for (int i = 0; i < vioNws.Count; i++)
                        {
                            viaVio = vioNws[i];
                            vibVio = this._vioPbdArr[viaVio.pntFld.X, viaVio.pntFld.Y];
                            vCopyVioConnectionAndFlowDataFromVioAToVioB(viaVio, vibVio);
                        }
                        break;
                }
            }

        }


        /// <summary>
        /// Moves a vio to another field without linking it: its links are cleared on both sides
        /// first, the old field is emptied and the panel snaps to the new field's corner. The
        /// target field is overwritten without a check.
        /// </summary>
        private void vMoveVioObjectXToFreeFieldLocationY(clsF11VioObject via, Point pntFcb)
        {
            this.vHandleDisconnectingVio(via);
            this._vioPbdArr[via.pntFld.X, via.pntFld.Y] = null;
            this._vioPbdArr[pntFcb.X, pntFcb.Y] = via;
            via.pntFld = pntFcb;
            via.pnl.Location = this.pntConvertFieldCoordsToFieldLocation(pntFcb);
            via.pnl.Show();
        }


        /// <summary>
        /// As vMoveVioObjectXToFreeFieldLocationY, then links the vio to its new neighbours;
        /// linking needs the vio on the board, so it runs last.
        /// </summary>
        private void vMoveVioObjectXToFieldLocationY(clsF11VioObject via, Point pntFcb)
        {
            this.vHandleDisconnectingVio(via);
            this._vioPbdArr[via.pntFld.X, via.pntFld.Y] = null;
            this._vioPbdArr[pntFcb.X, pntFcb.Y] = via;
            via.pntFld = pntFcb;
            via.pnl.Location = this.pntConvertFieldCoordsToFieldLocation(pntFcb);
            via.pnl.Show();
            this.vConnectVioAtFieldCoordsXWithNeighbourVios(pntFcb);
        }


        /// <summary>
        /// Places a vio of type eVioTyp on the marker's field. The marker is removed first so its
        /// panel does not stay under the new vio; on success the marker moves on from the new vio,
        /// and on refusal it is put back on the same field. Nothing happens without a marker.
        /// </summary>
        public void vHandleVioPlacementOnMarkerVioFieldLocation(enuVioType eVioTyp, List<string> lstCbxTxt)
        {
            if (this._vioMkr == null)
            {
                return;
            }

            Point pntFcd = this._vioMkr.pntFld;
            this.vDeleteEventuallyExistingMarkerVio();
            if (this.bHandleVioPlacementOnFieldLocationX(eVioTyp, pntFcd, lstCbxTxt))
            {
                this.vHandleMarkerVioPlacement(pntFcd);
            }
            else
            {
                this.vF12CreateMarkerVioOnFieldX(pntFcd);
            }

        }


        /// <summary>
        /// Simulates the placement and, if it is allowed, creates the vio on the field and copies
        /// the simulated links and flow states onto it and its neighbours. Neighbours that end up
        /// Dwn then have their chains turned to run into or out of the new vio according to its Inn
        /// or Out direction. Returns false when the placement is refused.
        /// </summary>
        private bool bHandleVioPlacementOnFieldLocationX(enuVioType eVioTyp, Point pntFcd, List<string> lstCbxTxt)
        {
            List<clsF11VioObject> vioNws;

            vioNws = lstCreateListWithVirtualModifiedViosByVirtuallyPlacingVioTypeXOnFieldLocationY(eVioTyp, pntFcd);
            if (vioNws == null)
            {
                clsPlaySound.vPlayWavFileDebug("niet toegestaan, een");
                return false;
            }
            else
            {
                switch (vioNws.Count)
                {
                    case 0:
                        clsPlaySound.vPlayWavFileDebug("vio plaatsing nog niet geimplementeerd");
                        return false;
                    case 1:
                        clsF11VioObject vioPlaCur;
                        // With no neighbours the single entry is the new vio's own simulated
                        // state.
                        vioPlaCur = this.vioF12CreateAndShowVioAtFieldX(vioNws[0].pntFld, eVioTyp, lstCbxTxt);
                        vCopyVioConnectionAndFlowDataFromVioAToVioB(vioNws[vioNws.Count - 1], vioPlaCur);
                        break;
                    default:
                        // The last entry is always the simulated new vio, so its field is the
                        // target field.
                        this.vioF12CreateAndShowVioAtFieldX(vioNws[vioNws.Count - 1].pntFld, eVioTyp, lstCbxTxt);
                        clsF11VioObject vioOut, vioTgt, vioTmp;
                        vioTmp = vioNws[vioNws.Count - 1];
                        vioTgt = this._vioPbdArr[vioTmp.pntFld.X, vioTmp.pntFld.Y];

                        for (int i = 0; i < vioNws.Count; i++)
                        {
                            vioTmp = vioNws[i];
                            clsF11VioObject vioB = this._vioPbdArr[vioTmp.pntFld.X, vioTmp.pntFld.Y];
                            vCopyVioConnectionAndFlowDataFromVioAToVioB(vioTmp, vioB);
                        }
                        // Neighbours only; the new vio is the last entry and is skipped.
                        for (int i = 0; i < vioNws.Count - 1; i++)
                        {
                            vioTmp = vioNws[i];

                            vioOut = this._vioPbdArr[vioTmp.pntFld.X, vioTmp.pntFld.Y];
                            if (vioOut.eVioFlwDir == enuVioFlowDirection.Dwn)
                            {
                                switch (vioTgt.eVioFlwDir)
                                {
                                    case enuVioFlowDirection.Inn:
                                        this.vRecursiveSwapDownVioPrevNextConnectionsAccordingInnOutVioType(vioTgt.pntFld, vioOut.pntFld, true);
                                        break;
                                    case enuVioFlowDirection.Out:
                                        this.vRecursiveSwapDownVioPrevNextConnectionsAccordingInnOutVioType(vioTgt.pntFld, vioOut.pntFld, false);
                                        break;
                                    default:
                                        break;
                                } // end switch
                            } // end if
                        }
                        break;
                }
            }
            return true;
        }


        /// <summary>
        /// Exchanges the previous link with the first next link, turning the vio around in a chain;
        /// the second next link stays.
        /// </summary>
        private void vSwapVioPrevNextConnections(clsF11VioObject vio)
        {
            Point? pnt;

            pnt = vio.pntPrvVio;
            vio.pntPrvVio = vio.pntNxtVio0;
            vio.pntNxtVio0 = pnt;
        }
        

        /// <summary>
        /// Walks a chain of Dwn or Udf vios away from the vio at pntPrvVio, starting with the one
        /// at pntCurVio. With bInn true each vio's first next link must name the vio it was reached
        /// from, so the chain flows into the start; with false its previous link must. A vio
        /// pointing the wrong way has its two links exchanged; each is set to Dwn, and the walk
        /// continues through the other link until that link is null or reaches a vio in another
        /// state.
        /// </summary>
        private void vRecursiveSwapDownVioPrevNextConnectionsAccordingInnOutVioType(Point pntPrvVio, Point pntCurVio, bool bInn)
        {
            Point? pnt;

            clsF11VioObject vio = _vioPbdArr[pntPrvVio.X, pntPrvVio.Y];
            clsF11VioObject curvio = _vioPbdArr[pntCurVio.X, pntCurVio.Y];

            if ((curvio.eVioFlwDir != enuVioFlowDirection.Dwn) && (curvio.eVioFlwDir != enuVioFlowDirection.Udf))
            {
                return;
            }

            if (bInn)
            {
                if (!((curvio.pntNxtVio0 != null) && (curvio.pntNxtVio0 == vio.pntFld)))
                {
                    this.vSwapVioPrevNextConnections(curvio);
                }

                pnt = curvio.pntPrvVio;
            }
            else
            {
                if (!((curvio.pntPrvVio != null) && (curvio.pntPrvVio == vio.pntFld)))
                {
                    this.vSwapVioPrevNextConnections(curvio);
                }

                pnt = curvio.pntNxtVio0;
            }

            curvio.eVioFlwDir = enuVioFlowDirection.Dwn;


            if (pnt != null)
            {
                clsF11VioObject nxtvio = _vioPbdArr[pnt.Value.X, pnt.Value.Y];
                this.vRecursiveSwapDownVioPrevNextConnectionsAccordingInnOutVioType(curvio.pntFld, nxtvio.pntFld, bInn);
            }
        }

        /// <summary>
        /// Simulates placing a vio of type eViaTyp on field pntViaFcd and returns the vios whose
        /// links or flow states would change, ending with the new vio; null means the placement is
        /// refused. The new vio and the neighbours are new clsF11VioObject instances on which the
        /// links are written, and callers decide whether to copy them back. No neighbour gives only
        /// the new vio; one must link; two must lie on opposite sides and both link; three are
        /// allowed only for an SNS among IFF, THEN and ELSE; four are refused.
        /// </summary>
        private List<clsF11VioObject> lstCreateListWithVirtualModifiedViosByVirtuallyPlacingVioTypeXOnFieldLocationY(enuVioType eViaTyp, Point pntViaFcd)
        {
            clsF11VioObject viaVio, vibVio, vicVio;
            List<clsF11VioObject> vioCHanged = new List<clsF11VioObject>();

            // The new vio starts with the flow direction its type has in the vio type table.
            viaVio = new clsF11VioObject(eViaTyp, clsF17VioTypes.lstVioTyp[(int)eViaTyp].eFlwDir, pntViaFcd);

            List<clsF11VioObject> lstNws = this.lstGetListWithNeighbourVioObjects(pntViaFcd);

            switch (lstNws.Count)
            {
                case 0:
                    vioCHanged.Add(viaVio);
                    return (vioCHanged);
                default:
                    break;
            }

            vibVio = new clsF11VioObject(lstNws[0], false);

            switch (lstNws.Count)
            {
                case 1:
                    if (this.bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(viaVio, vibVio) == false)
                    {
                        return (null);
                    }

                    vioCHanged.Add(vibVio);
                    break;
                case 2:
                    enuVioType eVioAd, eVioBd;
                    enuWdr eWdrA, eWdrB;

                    eVioAd = lstNws[0].eVioTyp;
                    eVioBd = lstNws[1].eVioTyp;

                    // An IFF beside a THEN or an ELSE marks a sensor's place, so only an SNS may
                    // go between them.
                    if (((eVioAd == enuVioType.IFF) && (eVioBd == enuVioType.THN)) ||
                        ((eVioAd == enuVioType.THN) && (eVioBd == enuVioType.IFF)) ||
                        ((eVioAd == enuVioType.IFF) && (eVioBd == enuVioType.ELS)) ||
                        ((eVioAd == enuVioType.ELS) && (eVioBd == enuVioType.IFF)))
                    {
                        if (viaVio.eVioTyp != enuVioType.SNS)
                        {
                            return (null);
                        }
                    }

                    eWdrA = eCalculateWinddirectionFromFieldCoodsAToFieldCoordsB(pntViaFcd, lstNws[0].pntFld);
                    eWdrB = eCalculateWinddirectionFromFieldCoodsAToFieldCoordsB(pntViaFcd, lstNws[1].pntFld);
                    // Two neighbours at right angles give a diagonal here and the placement is
                    // refused; only neighbours on opposite sides, e.g. WEST and EAST, whose values
                    // differ by 4, go on to linking.
                    enuWdr? eWdrW = eCalculateIntermediateWinddirectionFromEvenNeighbourWinddirectionsXAndY(eWdrA, eWdrB);

                    if (eWdrW != null)
                    {
                        Point pntAll = clsF12VioPlacer.pntGetUntestedNeighbourFieldCoordsInWindDirectionX(pntViaFcd, (enuWdr)eWdrW);
                        if (this._vioPbdArr[pntAll.X, pntAll.Y] != null)
                        {
                            return null;
                        }
                        return null;
                    }


                    vibVio = new clsF11VioObject(lstNws[0], false);
                    if (this.bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(viaVio, vibVio) == false)
                    {
                        return (null);
                    }

                    vioCHanged.Add(vibVio);

                    vicVio = new clsF11VioObject(lstNws[1], false);
                    if (this.bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(viaVio, vicVio) == false)
                    {
                        return (null);
                    }
                    vioCHanged.Add(vicVio);

                    break;
                case 3:
                    // check eVioTyp of vioA must be SNS
                    if (viaVio.eVioTyp != enuVioType.SNS)
                    {
                        return (null);
                    }

                    bool bFld = false;
                    List<enuVioType> lstNwvVio = new List<enuVioType>();
                    foreach (clsF11VioObject vioX in lstNws)
                    {
                        lstNwvVio.Add(vioX.eVioTyp);
                    }
                    if ( (!lstNwvVio.Contains(enuVioType.IFF)) || (!lstNwvVio.Contains(enuVioType.THN)) || (!lstNwvVio.Contains(enuVioType.ELS)) )
                    {
                        return (null);
                    }

                    // check line arround vioA - it is 3 window size line from the placed vioA
                    enuWdr eWdrAa;
                    // Chooses a side from the sensor's one border or free main side, tested in the
                    // order west border, east border, north border, south border, then free field
                    // east, west, south, north; the chosen side is the opposite one. Example: a
                    // sensor in row 0 gives SOUT.
                    if (pntViaFcd.X == 0)
                    {
                        eWdrAa = enuWdr.EAST;
                    }
                    else if (pntViaFcd.X == 11)
                    {
                        eWdrAa = enuWdr.WEST;
                    }
                    else if (pntViaFcd.Y == 0)
                    {
                        eWdrAa = enuWdr.SOUT;
                    }
                    else if (pntViaFcd.Y == 9)
                    {
                        eWdrAa = enuWdr.NORT;
                    }
                    else if (_vioPbdArr[pntViaFcd.X + 1, pntViaFcd.Y] == null)
                    {
                        eWdrAa = enuWdr.WEST;
                    }
                    else if (_vioPbdArr[pntViaFcd.X - 1, pntViaFcd.Y] == null)
                    {
                        eWdrAa = enuWdr.EAST;
                    }
                    else if (_vioPbdArr[pntViaFcd.X, pntViaFcd.Y + 1] == null)
                    {
                        eWdrAa = enuWdr.NORT;
                    }
                    else if (_vioPbdArr[pntViaFcd.X, pntViaFcd.Y - 1] == null)
                    {
                        eWdrAa = enuWdr.SOUT;
                    }
                    else
                    {
                        eWdrAa = enuWdr.UNDF;
                        MessageBox.Show("Error if/then/else 2");
                    }

                    // The two diagonal fields flanking the chosen side must be empty. Example:
                    // SOUT for a sensor at (5, 0) checks (6, 1) and (4, 1).
                    switch (eWdrAa)
                    {
                        case enuWdr.NORT:
                            if (_vioPbdArr[pntViaFcd.X - 1, pntViaFcd.Y - 1] != null)
                            {
                                bFld = true;
                            }
                            if (_vioPbdArr[pntViaFcd.X + 1, pntViaFcd.Y - 1] != null)
                            {
                                bFld = true;
                            }

                            break;
                        case enuWdr.EAST:
                            if (_vioPbdArr[pntViaFcd.X + 1, pntViaFcd.Y - 1] != null)
                            {
                                bFld = true;
                            }
                            if (_vioPbdArr[pntViaFcd.X + 1, pntViaFcd.Y + 1] != null)
                            {
                                bFld = true;
                            }
                            break;
                        case enuWdr.SOUT:
                            if (_vioPbdArr[pntViaFcd.X + 1, pntViaFcd.Y + 1] != null)
                            {
                                bFld = true;
                            }
                            if (_vioPbdArr[pntViaFcd.X - 1, pntViaFcd.Y + 1] != null)
                            {
                                bFld = true;
                            }
                            break;
                        case enuWdr.WEST:
                            if (_vioPbdArr[pntViaFcd.X - 1, pntViaFcd.Y + 1] != null)
                            {
                                bFld = true;
                            }
                            if (_vioPbdArr[pntViaFcd.X - 1, pntViaFcd.Y - 1] != null)
                            {
                                bFld = true;
                            }
                            break;
                        default:
                            bFld = true;
                            break;
                    }

                    if (bFld)
                    {
                        return (null);
                    }


                    // Last index of each type among the three neighbours; the contains check above
                    // ensures each one is found.
                    int iIffCnt = -1, iThnCnt = -1, iElsCnt = -1;
                    for (int i = 0; i < lstNws.Count; i++)
                    {
                        if (lstNws[i].eVioTyp == enuVioType.IFF)
                        {
                            iIffCnt = i;
                        }
                        if (lstNws[i].eVioTyp == enuVioType.THN)
                        {
                            iThnCnt = i;
                        }
                        if (lstNws[i].eVioTyp == enuVioType.ELS)
                        {
                            iElsCnt = i;
                        }
                    }



                    // IFF, THEN and ELSE must each link to the sensor, or the whole placement is
                    // refused.
                    clsF11VioObject vioIff = new clsF11VioObject(lstNws[iIffCnt], false);
                    if (this.bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(viaVio, vioIff) == false)
                    {
                        return (null);
                    }
                    vioCHanged.Add(vioIff);

                    clsF11VioObject vioThn = new clsF11VioObject(lstNws[iThnCnt], false);
                    if (this.bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(viaVio, vioThn) == false)
                    {
                        return (null);
                    }
                    vioCHanged.Add(vioThn);

                    clsF11VioObject vioEls = new clsF11VioObject(lstNws[iElsCnt], false);
                    if (this.bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(viaVio, vioEls) == false)
                    {
                        return (null);
                    }
                    vioCHanged.Add(vioEls);

                    break;
                default:
                    return (null);
            }

            vioCHanged.Add(viaVio);

            return (vioCHanged);
        }


        /// <summary>
        /// Two vios may be linked only if the system's next-type rules let one type follow the
        /// other, in either order; the flow-direction rules then decide and make the link.
        /// </summary>
        private bool bCheckIfTwoViosCanConnectAndUpdateVioConnectionsAndFlow(clsF11VioObject via, clsF11VioObject vib)
        {
            if ((_clsSysCtl.bCheckForValidNextVioType(via.eVioTyp, vib.eVioTyp)) || (_clsSysCtl.bCheckForValidNextVioType(vib.eVioTyp, via.eVioTyp)))
            {
                return (this.bCheckForAndUpdateAllowedConnectionBetweenVioObjectAAndVioObjectB(via, vib));
            }
            else
            {
                return (false);
            }
        }


        /// <summary>
        /// Even direction values are the main directions NORT, EAST, SOUT and WEST; odd values are
        /// diagonals.
        /// </summary>
        private static bool bCheckForRectangularWinddirection(enuWdr eWdr)
        {
            if ((int)eWdr % 2 != 0)
            {
                return (false);
            }
            return (true);
        }


        /// <summary>
        /// For two main directions one step apart, returns the diagonal between them, for example
        /// EAST (2) and SOUT (4) give SOEA (3): the smaller value plus one. NORT (0) and WEST (6),
        /// which differ by 6, give NOWE (7). Other pairs return null.
        /// </summary>
        private static enuWdr? eCalculateIntermediateWinddirectionFromEvenNeighbourWinddirectionsXAndY(enuWdr eWda, enuWdr eWdb)
        {
            if (!clsF12VioPlacer.bCheckForRectangularWinddirection(eWda))
            {
                return (null);
            }

            if (!clsF12VioPlacer.bCheckForRectangularWinddirection(eWdb))
            {
                return (null);
            }

            if (eWda == eWdb)
            {
                return (null);
            }

            if ((Math.Abs((int)eWda - (int)eWdb) != 2) && (Math.Abs((int)eWda - (int)eWdb) != 6))
            {
                return (null);
            }

            if (Math.Abs((int)eWda - (int)eWdb) == 6)
            {
                return (enuWdr.NOWE);
            }

            if (eWda < eWdb)
            {
                return (eWda + 1);
            }
            else
            {
                return (eWdb + 1);
            }
        }


        /// <summary>
        /// Direction from field A to field B by the signs of the coordinate differences, Y growing
        /// downward; distance is ignored. Example: from (5, 5), B at (6, 5) gives EAST and B at (7,
        /// 2) gives NOEA. Equal fields give UNDF.
        /// </summary>
        private static enuWdr eCalculateWinddirectionFromFieldCoodsAToFieldCoordsB(Point fca, Point fcb)
        {
            if (fcb.X == fca.X && fcb.Y < fca.Y) return enuWdr.NORT;
            if (fcb.X > fca.X && fcb.Y < fca.Y) return enuWdr.NOEA;
            if (fcb.X > fca.X && fcb.Y == fca.Y) return enuWdr.EAST;
            if (fcb.X > fca.X && fcb.Y > fca.Y) return enuWdr.SOEA;
            if (fcb.X == fca.X && fcb.Y > fca.Y) return enuWdr.SOUT;
            if (fcb.X < fca.X && fcb.Y > fca.Y) return enuWdr.SOWE;
            if (fcb.X < fca.X && fcb.Y == fca.Y) return enuWdr.WEST;
            if (fcb.X < fca.X && fcb.Y < fca.Y) return enuWdr.NOWE;

            return enuWdr.UNDF;
        }


        /// <summary>
        /// Checks that the flow through pntFcd has no open end; any open ends found blink while an
        /// error box is shown, and false is returned.
        /// </summary>
        public bool bCheckForCompletedVioFlow(Point pntFcd)
        {
            List<Point> lst = new List<Point>();
            this.vGetListWithAllFlowOpenEndFieldLocations(pntFcd, ref lst);
            if (lst.Count != 0)
            {
                this.vBlinkExistingViosAtFieldCoordsFromFieldCoordsList(lst, false);
                vShowVioErrorMessage("No connected Next-Vio found.");
                this.vStopVioBlinking();
                return (false);
            }
            return (true);
        }


        /// <summary>
        /// Runs the marker placement for field (2, 0).
        /// </summary>
        public void vTest001()
        {
            vHandleMarkerVioPlacement(new Point(2, 0));
        }

        public void vTest002()
        {
        }

        /// <summary>
        /// Message box followed by DoEvents, which processes window messages queued meanwhile.
        /// </summary>
        private static void MBS(string s)
        {
            MessageBox.Show(s);
            Application.DoEvents();
        }

        /// <summary>
        /// This function calculates the fieldcoordinates determined by the Vio panel given as input argument
        /// </summary>
        private Point pntGetFieldCoordsFromCentreOfVioPanelX(Panel pnl)
        {
            // Example: a panel at left 170, top 130 with 80 by 60 vios has its centre at (210,
            // 160), which is field (2, 2).
            Point pntTmp = new Point(pnl.Left + _iHrzVioSizPix / 2, pnl.Top + _iVrtVioSizPix / 2);
            return (pntGetFieldCoordsFromBoardPosition(pntTmp));
        }

        /// <summary>
        /// Top-left pixel of a field, the inverse of the divisions in
        /// pntConvertBoardPositionToFieldCoords. Example: field (2, 2) with 80 by 60 vios gives
        /// (160, 120).
        /// </summary>
        private Point pntConvertFieldCoordsToFieldLocation(Point pntSrc)
        {
            Point pntTgt = new Point();

            pntTgt.X = pntSrc.X * _iHrzVioSizPix;
            pntTgt.Y = pntSrc.Y * _iVrtVioSizPix;

            return (pntTgt);
        }

        private Point pntGetFieldCoordsFromBoardPosition(Point pntBrd)
        {
            return (new Point(pntBrd.X / _iHrzVioSizPix, pntBrd.Y / _iVrtVioSizPix));
        }

        /// <summary>
        /// Stores the selected vio in the field under its panel's centre, updating its field when
        /// that differs, and snaps the panel to the field's corner.
        /// </summary>
        private void vPutDragVioIntoMouseSelectedField()
        {
            Point pntOld = _vioCurMseSelVio.pntFld;
            Point pntNew = pntGetFieldCoordsFromCentreOfVioPanelX(_vioCurMseSelVio.pnl);
            if (pntNew != pntOld)
            {
                this._vioPbdArr[pntNew.X, pntNew.Y] = this._vioCurMseSelVio;
                _vioPbdArr[pntNew.X, pntNew.Y].pntFld = new Point(pntNew.X, pntNew.Y);
            }
            else
            {
                _vioPbdArr[pntNew.X, pntNew.Y] = this._vioCurMseSelVio;
            }

            Point pntVioPbdZer = pntConvertFieldCoordsToFieldLocation(_vioPbdArr[pntNew.X, pntNew.Y].pntFld);
            _vioPbdArr[pntNew.X, pntNew.Y].pnl.Location = pntVioPbdZer;
        }


        /// <summary>
        /// Clamps where the drag copy would go to the board and records in _enuDrgSte whether that
        /// was needed; only a clamped copy is moved here. Example: 12 fields of 80 pixels make a
        /// 960 pixel board; a left edge at 900 gives 900 + 80 &gt; 959, so the copy is pinned at 11
        /// * 80 = 880.
        /// </summary>
        private void vCorrectMoveVioToNotAcrossBoardBorder2()
        {
            Point dlt = this.pntGetVirtualDragVioLefttopLocation();

            this._enuDrgSte = enuDraggingState.Normal;

            if (dlt.X < 0)
            {
                dlt.X = 0;
                this._enuDrgSte = enuDraggingState.AcrossBorder;
            }
            if (dlt.Y < 0)
            {
                dlt.Y = 0;
                this._enuDrgSte = enuDraggingState.AcrossBorder;
            }
            if (dlt.X + _iHrzVioSizPix > _HrzBrdSizPix - 1)
            {
                dlt.X = (_iHrzFldCnt - 1) * _iHrzVioSizPix;
                this._enuDrgSte = enuDraggingState.AcrossBorder;
            }
            if (dlt.Y + _iVrtVioSizPix > _VrtBrdSizPix - 1)
            {
                dlt.Y = (_iVrtFldCnt - 1) * _iVrtVioSizPix;
                this._enuDrgSte = enuDraggingState.AcrossBorder;
            }

            if (_enuDrgSte == enuDraggingState.AcrossBorder)
            {
                _vioCurDrgVio.pnl.Location = dlt;
            }
        }

        /// <summary>
        /// Centre of the selected vio's own panel, not of the drag copy.
        /// </summary>
        private Point pntGetDragVioCentreLocation()
        {
            Point pntLtp;

            pntLtp = _vioCurMseSelVio.pnl.Location;
            pntLtp.Offset(_iHrzVioSizPix / 2, _iVrtVioSizPix / 2);

            return (pntLtp);
        }

        //Ofs = offset
        private Point pntGetVirtualDragVioCentreLocation()
        {
            Point pntA0 = new Point();

            // Cursor minus grip offset is where the copy's top-left would be; adding half a vio
            // gives its centre, unclamped.
            pntA0.X = _MseMovVioDrgBrdLoc.X - _pntMseInnVioOfs.X + _iHrzVioSizPix / 2;
            pntA0.Y = _MseMovVioDrgBrdLoc.Y - _pntMseInnVioOfs.Y + _iVrtVioSizPix / 2;

            return (pntA0);
        }

        /// <summary>
        /// Unclamped top-left where the drag copy would be for the current cursor position.
        /// </summary>
        private Point pntGetVirtualDragVioLefttopLocation()
        {
            Point pntA0 = new Point();

            pntA0.X = _MseMovVioDrgBrdLoc.X - _pntMseInnVioOfs.X;
            pntA0.Y = _MseMovVioDrgBrdLoc.Y - _pntMseInnVioOfs.Y;

            return (pntA0);
        }

        /// <summary>
        /// Field under the unclamped centre of the drag copy.
        /// </summary>
        private Point pntGetVirtualDragVioFieldCoords()
        {
            Point pntA0 = this.pntGetVirtualDragVioCentreLocation();

            return (pntGetFieldCoordsFromBoardPosition(pntA0));
        }

        /// <summary>
        /// Looks at the four main neighbours of the field under the copy, in order NORT, EAST,
        /// SOUT, WEST, and returns the first direction holding an instruction vio whose facing edge
        /// is within docking distance of the copy; null if there is none.
        /// </summary>
        private enuWdr? enuTryFindingRectangleSurroundingMagneticRangedNeighbourVio(Point? pFldCor)
        {
            // start with the instruction vio
            Point pntFld;
            for (enuWdr eWdr = enuWdr.NORT; eWdr <= enuWdr.WEST; eWdr += 2)
            {
                Point? pntTmp = this.pntGetValidNeighbourInstructionVioLocationInWindDirectionX((Point)pFldCor, eWdr);
                if (pntTmp == null)
                {
                    continue;
                }

                pntFld = pntConvertFieldCoordsToFieldLocation((Point)pntTmp);
                Point pntDgv = this.pntGetVirtualDragVioLefttopLocation();
                if (bCheckWindDirectionForMagneticInRangeVio(eWdr, pntDgv, pntFld))
                {
                    // stop if correct wind direction is found
                    return (eWdr);
                }

            }

            return (null);
        }

        /// <summary>
        /// Compares the moving copy's edge that faces the fixed vio with the fixed vio's near edge,
        /// along the direction's axis only. NORT: the copy's top must lie strictly within
        /// _iMgnDckDisPix of the fixed vio's bottom. Example with 60 pixel high vios and a distance
        /// of 14: a fixed vio at top 120 has its bottom at 180, so a copy top from 167 to 193 is in
        /// range.
        /// </summary>
        private bool bCheckWindDirectionForMagneticInRangeVio(enuWdr eWdr, Point pntMovVioLoc, Point pntFixVioLoc)
        {
            switch (eWdr)
            {
                case enuWdr.NORT:
                    if (pntMovVioLoc.Y < pntFixVioLoc.Y + _iVrtVioSizPix + _iMgnDckDisPix && pntMovVioLoc.Y > pntFixVioLoc.Y + _iVrtVioSizPix - _iMgnDckDisPix)
                    {
                        return true;
                    }
                    break;
                case enuWdr.EAST:
                    // EAST: the copy's right edge near the fixed vio's left edge.
                    if (pntMovVioLoc.X + _iHrzVioSizPix > pntFixVioLoc.X - _iMgnDckDisPix && pntMovVioLoc.X + _iHrzVioSizPix < pntFixVioLoc.X + _iMgnDckDisPix)
                    {
                        return true;
                    }
                    break;
                case enuWdr.SOUT:
                    // SOUT: the copy's bottom edge near the fixed vio's top edge.
                    if (pntMovVioLoc.Y + _iVrtVioSizPix > pntFixVioLoc.Y - _iMgnDckDisPix && pntMovVioLoc.Y + _iVrtVioSizPix < pntFixVioLoc.Y + _iMgnDckDisPix)
                    {
                        return true;
                    }
                    break;
                case enuWdr.WEST:
                    // WEST: the copy's left edge near the fixed vio's right edge.
                    if (pntMovVioLoc.X < pntFixVioLoc.X + _iHrzVioSizPix + _iMgnDckDisPix && pntMovVioLoc.X > pntFixVioLoc.X + _iHrzVioSizPix - _iMgnDckDisPix)
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }

            return (false);
        }


        /// <summary>
        /// Lays out every vio panel again from its field and the current vio size, e.g. after a
        /// size change through the setters.
        /// </summary>
        public void vDrawAllVioObjects()
        {
            foreach (clsF11VioObject vio in _vioPbdArr)
            {
                if (vio != null)
                {
                    vHandleDrawingExistingVioAtFieldX(vio.pntFld);
                }
            }
        }


        /// <summary>
        /// The field must hold a vio; an empty one throws.
        /// </summary>
        private void vHandleDrawingExistingVioAtFieldX(Point pntFcd)
        {
            clsF11VioObject vio;
            vio = _vioPbdArr[pntFcd.X, pntFcd.Y];
            if (vio == null)
            {
                throw (new Exception("method 'vHandleDrawingExistingVioAtFieldX' called with empty field location"));
            }

            this.vSetVioPanelSizeAndVioBoardPosition(vio);
            
            return;
        }

        /// <summary>
        /// Example: field (3, 2) with 80 by 60 vios puts an 80 by 60 panel at (240, 120).
        /// </summary>
        private void vCalculateAndSetVioPanelLocationAndVioPanelSize(clsF11VioObject vio)
        {
            Panel pnl = vio.pnl;
            pnl.Left = vio.pntFld.X * _iHrzVioSizPix;
            pnl.Top = vio.pntFld.Y * _iVrtVioSizPix;
            pnl.Width = _iHrzVioSizPix;
            pnl.Height = _iVrtVioSizPix;
        }


        /// <summary>
        /// The control names are how later code finds the controls: layout, deletion and the label,
        /// GTO and actor/sensor handlers all look them up by name on the vio panel.
        /// </summary>
        private ComboBox cbxCreateCombobox000(Panel pnl)
        {
            ComboBox cbx = new ComboBox();
            cbx.Name = "Cbx000";
            pnl.Controls.Add(cbx);
            return (cbx);
        }


        private ComboBox cbxCreateCombobox001(Panel pnl)
        {
            ComboBox cbx = new ComboBox();
            cbx.Name = "Cbx001";
            pnl.Controls.Add(cbx);
            return (cbx);
        }


        private ComboBox cbxCreateCombobox002(Panel pnl)
        {
            ComboBox cbx = new ComboBox();
            cbx.Name = "Cbx002";
            pnl.Controls.Add(cbx);
            return (cbx);
        }


        private TextBox tbxCreateTextBox002(Panel pnl)
        {
            TextBox tbx = new TextBox();
            tbx.Name = "Cbx002";
            pnl.Controls.Add(tbx);
            return (tbx);
        }


        private Label lblCreateLabel000(Panel pnl)
        {
            Label lbl = new Label();
            lbl.Name = "Lbl000";
            pnl.Controls.Add(lbl);
            return (lbl);
        }


        private Label lblCreateLabel001(Panel pnl)
        {
            Label lbl = new Label();
            lbl.Name = "Lbl001";
            pnl.Controls.Add(lbl);
            return (lbl);
        }


        private Label lblCreateLabel002(Panel pnl)
        {
            Label lbl = new Label();
            lbl.Name = "Lbl002";
            pnl.Controls.Add(lbl);
            return (lbl);
        }


        /// <summary>
        /// Builds the speed choices in cm/s from fixed wheel and step constants. With these
        /// constants the full-turn count is 50 * 5 = 250, the lowest divisor 1000 / 250 = 4 and the
        /// highest 1000 / (4 * 5) = 50. The loop runs i from 50 down to 4 computing 1000 / i / 5 in
        /// integers: i = 50 gives 4, i = 20 gives 10, i = 4 gives 50.
        /// </summary>
        private List<string> lstCreateListWithUniqueValidRobotSpeedsInCentimetersPerSecond()
        {
            uint uiDrvWhlNrmDiaMil = 50;
            uint uiStpFdeSizMilMS = 5;
            uint uiStpCntFullRev = uiDrvWhlNrmDiaMil * uiStpFdeSizMilMS;

            uint uiNofMicroStepsPerSecondHighest = 1000;
            uint uiStpFdeDiv = 4;

            uint uiStepFadeTimeLowest = uiNofMicroStepsPerSecondHighest / uiStpCntFullRev;
            uint uiStepFadeTimeHighest = uiNofMicroStepsPerSecondHighest / (uiStpFdeDiv * uiStpFdeSizMilMS);

            uint uiTmp;
            // fill speed array
            List<string> lstSpdCmps = new List<string>();
            uint uiPcpCmps = 0; // cmps = centimeters per seconds
            // The list starts with "0", then the distinct speeds rising from 4 to 50; index 7 is
            // "10", the default of a new SPD vio.
            lstSpdCmps.Add("0");
            // i is unsigned, but the loop ends at 4, so it never wraps below zero.
            for (uint i = uiStepFadeTimeHighest; i >= uiStepFadeTimeLowest; i -= 1)
            {
                uiTmp = uiNofMicroStepsPerSecondHighest / i / uiStpFdeSizMilMS;
                // Values never fall as i falls, so comparing with the previous value is enough to
                // drop duplicates. Example: i = 50 and i = 49 both give 4, and only one 4 is kept.
                if (uiTmp != uiPcpCmps)
                {
                    // enter this point the first time
                    lstSpdCmps.Add(uiTmp.ToString());
                    uiPcpCmps = uiTmp;
                }
            }

            return (lstSpdCmps);
        }


        /// <summary>
        /// Gives "-50" to "-1", then "0", then "+1" to "+50": 101 entries, with "0" at index 50.
        /// </summary>
        private List<string> lstCreateListWithUniqueValidRobotDeltaSpeedsInUnits()
        {
            List<string> lstDltUni = new List<string>();
            for (int i = 50; i > 0; i--)
            {
                lstDltUni.Add("-" + i.ToString());
            }
            lstDltUni.Add("0");
            for (int i = 1; i <= 50; i++)
            {
                lstDltUni.Add("+" + i.ToString());
            }

            return (lstDltUni);
        }


        /// <summary>
        /// Adds the combo boxes and labels a vio type needs to its panel and fills them, using
        /// saved texts from lstCbxTxt when it is not empty; their layout happens later in
        /// vSetVioPanelSizeAndVioBoardPosition. STA, STO, IFF, THN, ELS, SWI and RTI get no
        /// controls.
        /// </summary>
        private void vEventuallyAddAdditionalControlsToVioPanelObjectX(clsF11VioObject vio, List<string> lstCbxTxt)
        {
            ComboBox cbx000;
            ComboBox cbx001;
            ComboBox cbx002;

            int iCnt, iAsrCnt, iLblCnt;

            switch (vio.eVioTyp)
            {
                case enuVioType.STA:
                case enuVioType.STO:
                case enuVioType.IFF:
                case enuVioType.THN:
                case enuVioType.ELS:
                case enuVioType.SWI:
                case enuVioType.RTI:
                    break;
                case enuVioType.LBL:
                    cbx000 = cbxCreateCombobox000(vio.pnl);
                    if (lstCbxTxt.Count != 0)
                    {
                        cbx000.Text = lstCbxTxt[0];
                    }
                    // Tag keeps the last committed label name, so a rename can remove the old name
                    // from the label list.
                    cbx000.Tag = cbx000.Text;
                    cbx000.Leave += new EventHandler(this.evtLabelVioComboBox000_Leave);
                    cbx000.KeyPress += new KeyPressEventHandler(this.evtLabelVioComboBox000_KeyPress);
                    break;
                case enuVioType.GTO:
                    cbx000 = cbxCreateCombobox000(vio.pnl);
                    // Its own binding context, so each GTO keeps its own chosen label
                    cbx000.BindingContext = new BindingContext();
                    // For a GTO the saved texts are every label name known when it was saved,
                    // followed by its chosen label.
                    iCnt = lstCbxTxt.Count;
                    if (iCnt == 0)
                    {
                        break;
                    }

                    // last one is text itself
                    iLblCnt = iCnt - 1;

                    // After the loop iAsrCnt equals iLblCnt, the index of the chosen label.
                    // Example: texts "A", "B", "A" add A and B to the label list and select "A".
                    for (iAsrCnt = 0; iAsrCnt < iLblCnt; iAsrCnt++)
                    {
                        // Every loaded GTO holds all label names; each name goes in the list once
                        if (!_lstLblNam.Contains(lstCbxTxt[iAsrCnt]))
                        {
                            _lstLblNam.Add(lstCbxTxt[iAsrCnt]);
                        }
                    }

                    cbx000.DropDownStyle = ComboBoxStyle.DropDownList;
                    // DropDownList limits a GTO to the existing label names.
                    cbx000.DataSource = _lstLblNam;

                    cbx000.SelectedItem = lstCbxTxt[iAsrCnt];

                    break;
                case enuVioType.SPD:
                    cbx000 = cbxCreateCombobox000(vio.pnl);
                    lblCreateLabel000(vio.pnl);
                    cbx000.DataSource = lstCreateListWithUniqueValidRobotSpeedsInCentimetersPerSecond();
                    if (lstCbxTxt.Count != 0)
                    {
                        cbx000.SelectedItem = lstCbxTxt[0];
                    }
                    else
                    {
                        // Index 7 of the speed list is "10".
                        cbx000.SelectedIndex = 7;
                    }

                    cbx001 = cbxCreateCombobox001(vio.pnl);
                    lblCreateLabel001(vio.pnl);
                    // Each combo box gets its own list instance, so the two selections stay
                    // independent.
                    cbx001.DataSource = lstCreateListWithUniqueValidRobotSpeedsInCentimetersPerSecond();
                    if (lstCbxTxt.Count != 0)
                    {
                        cbx001.SelectedItem = lstCbxTxt[1];
                    }
                    else
                    {
                        cbx001.SelectedIndex = 7;
                    }

                    break;
                case enuVioType.DSP:
                    cbx000 = cbxCreateCombobox000(vio.pnl);
                    lblCreateLabel000(vio.pnl);
                    cbx000.DataSource = lstCreateListWithUniqueValidRobotDeltaSpeedsInUnits();
                    if (lstCbxTxt.Count != 0)
                    {
                        cbx000.SelectedItem = lstCbxTxt[0];
                    }
                    else
                    {
                        // Index 50 of the delta list is "0".
                        cbx000.SelectedIndex = 50;
                    }

                    cbx001 = cbxCreateCombobox001(vio.pnl);
                    lblCreateLabel001(vio.pnl);
                    cbx001.DataSource = this.lstCreateListWithUniqueValidRobotDeltaSpeedsInUnits();
                    if (lstCbxTxt.Count != 0)
                    {
                        cbx001.SelectedItem = lstCbxTxt[1];
                    }
                    else
                    {
                        cbx001.SelectedIndex = 50;
                    }

                    break;
                case enuVioType.DLY:
                    cbx000 = cbxCreateCombobox000(vio.pnl);
                    lblCreateLabel000(vio.pnl);

                    for (iAsrCnt = 0; iAsrCnt < 256; iAsrCnt++)
                    {
                        cbx000.Items.Add(iAsrCnt.ToString());
                    }

                    // Default 0, replaced by the saved value when there is one.
                    cbx000.SelectedIndex = 0;
                    if (lstCbxTxt.Count != 0)
                    {
                        // A loaded delay selects its saved value
                        cbx000.SelectedItem = lstCbxTxt[0];
                    }

                    break;
                default:
                    if ((vio.eVioTyp == enuVioType.ACT) || (vio.eVioTyp == enuVioType.SNS))
                    {
                        cbx000 = cbxCreateCombobox000(vio.pnl);
                        // Choosing an actor or sensor type refills the state list; choosing a
                        // state shows or hides the value box.
                        cbx000.SelectedIndexChanged += new EventHandler(this.evtActorSensorVioComboBox000_SelectedIndexChanged);
                        cbx001 = cbxCreateCombobox001(vio.pnl);
                        cbx001.SelectedIndexChanged += new EventHandler(this.evtActorSensorVioComboBox001_SelectedIndexChanged);
                        cbx002 = cbxCreateCombobox002(vio.pnl);
                        lblCreateLabel002(vio.pnl);
                        if (vio.eVioTyp == enuVioType.ACT)
                        {
                            cbx000.DataSource = clsTokenTypes.lstGetListWithAllDifferentActorTypes();
                            // Changing the type index raises the type box's SelectedIndexChanged,
                            // which fills the state box, so a state index can be set next.
                            cbx000.SelectedIndex = 1;
                            cbx001.SelectedIndex = 2;
                        }
                        else
                        {
                            cbx000.DataSource = clsTokenTypes.lstGetListWithAllDifferentSensorTypes();
                        }

                        // Empty saved texts leave the defaults in place.
                        if (lstCbxTxt.Count != 0)
                        {
                            if (lstCbxTxt[0] != "")
                            {
                                cbx000.Text = lstCbxTxt[0];
                            }
                            if ((lstCbxTxt.Count > 1) && (lstCbxTxt[1] != ""))
                            {
                                cbx001.Text = lstCbxTxt[1];
                            }
                            if ((lstCbxTxt.Count > 2) && (lstCbxTxt[2] != ""))
                            {
                                cbx002.Text = lstCbxTxt[2];
                            }
                        }

                        // Overrides the count from the system control: these two types always have
                        // three boxes.
                        vio.iNofCbx = 3;
                    }
                    else
                    {
                        // Any other type gets one empty combo box and a message.
                        cbxCreateCombobox000(vio.pnl);
                        System.Windows.Forms.MessageBox.Show("Undefined token found in function 'vEventuallyAddAdditionalControlsToVioPanelObjectX'");
                    }

                    break;
            }
        }

        /// <summary>
        /// Lays out a combo box in row iPosNum of its panel, its width iWdtFac tenths of the panel
        /// with the factor clamped to 1 to 10. Example with an 80 by 60 panel: font height (60 - 8)
        /// / 3 / 2 = 8; row 1 sits at 60 / 4 - 2 = 13; width factor 6 gives 78 / 10 * 6 = 42.
        /// </summary>
        private void vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(ComboBox cbx, int iPosNum, int iWdtFac)
        {
            int iRelLef = 1;
            int iRelTop = 0;
            int iWdt;
            // The division happens in integers before the result becomes a float, so fractions are
            // lost.
            float fHgt = (this._iVrtVioSizPix - 8) / 3 / 2;

            cbx.Left = iRelLef;
            cbx.Top = iRelTop + ((this._iVrtVioSizPix / 4) * iPosNum) - (2 * iPosNum);
            iWdt = cbx.Parent.Width - (2 * iRelLef);

            if (iWdtFac == 0)
            {
                iWdtFac = 1;
            }
            if (iWdtFac > 10)
            {
                iWdtFac = 10;
            }
            iWdt = (iWdt / 10) * iWdtFac;
            cbx.Width = iWdt;
            cbx.Font = new Font("Arial", fHgt, GraphicsUnit.Pixel);
            // The visible box height is set through a window message, two pixels taller than the
            // font.
            vSetControlHeightByWindowsMessage(cbx, (int)fHgt + 2);
        }

        /// <summary>
        /// Places a label on the right four tenths of its panel in row iPosNum. Example with an 80
        /// by 60 panel: left 80 / 10 * 6 = 48, width 78 * 4 / 10 - 2 = 29, row 1 top 15 - 1 + 1 =
        /// 15, height 60 / 4 = 15.
        /// </summary>
        private void vInitLabelOnVioPanelAtVerticalPositionXWithTextY(Label lbl, int iPosNum, string sLblTxt)
        {
            int iRelLef = 1;
            int iRelTop = 0;
            float fHgt = (this._iVrtVioSizPix - 8) / 3 / 2;
            lbl.Left = (lbl.Parent.Width / 10)*6;
            lbl.Text = sLblTxt;
            lbl.Top = iRelTop + ((this._iVrtVioSizPix / 4) * iPosNum) - iPosNum;
            lbl.Top += 1;
            lbl.Width = ((lbl.Parent.Width - (2 * iRelLef)) * 4) / 10;
            lbl.Width -= 2;
            lbl.Font = new Font("Arial", fHgt, GraphicsUnit.Pixel);
            lbl.Height = lbl.Parent.Height / 4;
        }

        /// <summary>
        /// This method sets vio panel size and vio board location from the vio field coordinates
        /// and lays out the controls on the vio panel.
        /// </summary>
        private void vSetVioPanelSizeAndVioBoardPosition(clsF11VioObject vio)
        {
            ComboBox cbx000, cbx001, cbx002;
            Panel pnl;
            Label lbl000, lbl001, lbl002;

            pnl = vio.pnl;
            vCalculateAndSetVioPanelLocationAndVioPanelSize(vio);

            // Controls[name] gives null for a name not on the panel; each case below uses only the
            // controls its type created.
            cbx000 = (ComboBox)pnl.Controls["Cbx000"];
            cbx001 = (ComboBox)pnl.Controls["Cbx001"];
            cbx002 = (ComboBox)pnl.Controls["Cbx002"];

            lbl000 = (Label)pnl.Controls["Lbl000"];
            lbl001 = (Label)pnl.Controls["Lbl001"];
            lbl002 = (Label)pnl.Controls["Lbl002"];

            switch (vio.eVioTyp)
            {
                case enuVioType.STA:
                case enuVioType.STO:
                case enuVioType.IFF:
                case enuVioType.THN:
                case enuVioType.ELS:
                    break;
                case enuVioType.LBL:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 10);
                    break;
                case enuVioType.GTO:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 10);
                    break;
                case enuVioType.SPD:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 6);
                    vInitLabelOnVioPanelAtVerticalPositionXWithTextY(lbl000, 0, "cm/s");
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx001, 1, 6);
                    vInitLabelOnVioPanelAtVerticalPositionXWithTextY(lbl001, 1, "cm/s");
                    break;
                case enuVioType.DSP:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 6);
                    vInitLabelOnVioPanelAtVerticalPositionXWithTextY(lbl000, 0, "units");
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx001, 1, 6);
                    vInitLabelOnVioPanelAtVerticalPositionXWithTextY(lbl001, 1, "units");
                    break;
                case enuVioType.DLY:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 5);
                    vInitLabelOnVioPanelAtVerticalPositionXWithTextY(lbl000, 0, "0.1 s");
                    break;
                case enuVioType.ACT:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 10);
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx001, 1, 10);
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx002, 2, 5);
                    vInitLabelOnVioPanelAtVerticalPositionXWithTextY(lbl002, 2, "");
                    break;
                case enuVioType.SNS:
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx000, 0, 10);
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx001, 1, 10);
                    vInitComboBoxOnVioPanelAtVerticalPositionXWidthY(cbx002, 2, 5);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Simulates placing every type from the vio type table on pntFcd and lists the types the
        /// simulation accepts; this list decides which vio buttons are enabled for the marker.
        /// </summary>
        private List<enuVioType> lstGetListWithAllowedVioTypesAtFieldLocationX(Point pntFcd)
        {
            List<clsF11VioObject> vioNws;

            List<enuVioType> lstVio = new List<enuVioType>();

            for (int vioTypeIndex = 0; vioTypeIndex < clsF17VioTypes.lstVioTyp.Count; vioTypeIndex++)
            {
                enuVioType eViaTyp = clsF17VioTypes.lstVioTyp[vioTypeIndex].eVioTyp;
                vioNws = lstCreateListWithVirtualModifiedViosByVirtuallyPlacingVioTypeXOnFieldLocationY(eViaTyp, pntFcd);
                if ((vioNws != null) && (vioNws.Count != 0))
                {
                    lstVio.Add((enuVioType)vioTypeIndex);
                }
            }

            return (lstVio);
        }

        /// <summary>
        /// Puts vio on the empty field pnt: sets its field, lays out the panel, stores it, makes it
        /// the selected vio, sets its button image as a stretched background and shows it. An
        /// occupied field throws, so a loaded file with two vios on one field stops there.
        /// </summary>
        private void vF12PlaceVioXOnBoardFieldY(clsF11VioObject vio, Point pnt)
        {
            if (_vioPbdArr[pnt.X, pnt.Y] != null)
            {
                throw (new Exception("Field [" + pnt.X.ToString() + "," + pnt.Y.ToString() + "] allready occupied."));
            }

            vio.pntFld = pnt;
            vSetVioPanelSizeAndVioBoardPosition(vio);
            _vioPbdArr[pnt.X, pnt.Y] = vio;
            _vioCurMseSelVio = vio;
            vio.pnl.BackgroundImage = _clsSysCtl.imgGetVioButtonImageFromVioType(vio.eVioTyp);
            vio.pnl.BackgroundImageLayout = ImageLayout.Stretch;
            vio.pnl.Show();
        }

        /// <summary>
        /// Creates a vio of type eVioTyp whose panel is already on the board and wired to the vio
        /// mouse handlers, with flow direction and combo box count from the system control; the
        /// panel stays hidden until placed.
        /// </summary>
        private clsF11VioObject vioCreateBasicVioObjectTypeX(enuVioType eVioTyp, List<string> lstCbxTxt)
        {
            Panel pnl = new Panel();
            pnl.Hide();
            clsF11VioObject vio = new clsF11VioObject(pnl, eVioTyp);
            vio.eVioFlwDir = _clsSysCtl.eGetVioFlowDirection(eVioTyp);
            vio.iNofCbx = _clsSysCtl.iGetNumberOfComboBoxes(eVioTyp);

            pnl.MouseDown += new MouseEventHandler(evtVioObjectMouseDown);
            pnl.MouseUp += new MouseEventHandler(evtVioObjectMouseUp);
            pnl.MouseMove += new MouseEventHandler(this.evtVioObjectMouseMove);
            
            _pnlF12VioPgmBrd.Controls.Add(pnl);

            this.vEventuallyAddAdditionalControlsToVioPanelObjectX(vio, lstCbxTxt);

            return vio;
        }

        /// <summary>
        /// Creates, places and shows a vio; links are left to the caller.
        /// </summary>
        private clsF11VioObject vioF12CreateAndShowVioAtFieldX(Point pnt, enuVioType eVioTyp, List<string> lstCbxTxt)
        {
            clsF11VioObject vio = this.vioCreateBasicVioObjectTypeX(eVioTyp, lstCbxTxt);
            vF12PlaceVioXOnBoardFieldY(vio, pnt);

            //if logic if vio handling
            if (vio.pnl.Controls["Cbx001"] != null)
            {
                ComboBox cbx001 = (ComboBox)vio.pnl.Controls["Cbx001"];
                // Run again after placement because the handler decides whether the panel belongs
                // to an ACT vio by scanning the board, which holds the vio only from
                // vF12PlaceVioXOnBoardFieldY on.
                evtActorSensorVioComboBox001_SelectedIndexChanged(cbx001, null);
            }
            return (vio);
        }

        /// <summary>
        /// A List&lt;string&gt; raises no change events, so each GTO combo box is unbound and bound
        /// again to show the current label names.
        /// </summary>
        private void vReconnectAllGotoViosDataSource()
        {
            ComboBox cbx;

            foreach (clsF11VioObject vioTmp in _vioPbdArr)
            {
                if (vioTmp != null)
                {
                    if (vioTmp.eVioTyp == enuVioType.GTO)
                    {
                        cbx = (ComboBox)vioTmp.pnl.Controls["Cbx000"];
                        cbx.DataSource = null;
                        cbx.DataSource = _lstLblNam;
                    }
                }
            }
        }


        /// <summary>
        /// Commits a label name typed into an LBL vio. A non-empty name already used by another LBL
        /// vio is refused with a message and the focus returns to the box, leaving the list
        /// unchanged. Otherwise the previous name kept in Tag is removed if it changed, the new
        /// name is added if it is not empty and not yet present, and all GTO boxes are rebound.
        /// </summary>
        private void vHandleLabelVioAddingUniqueComboBoxTextToComboBoxItemsList(ComboBox cbx)
        {
            string sCbx = cbx.Text;
            ComboBox cbxTmp;

            foreach (clsF11VioObject vioTmp in _vioPbdArr)
            {
                if (vioTmp != null)
                {
                    if (vioTmp.eVioTyp == enuVioType.LBL)
                    {
                        // The box's own vio is skipped, so keeping the same name is no conflict.
                        if (vioTmp.pnl != (Panel)cbx.Parent)
                        {
                            cbxTmp = (ComboBox)vioTmp.pnl.Controls["Cbx000"];
                            if (cbxTmp.Text != "")
                            {
                                if (cbxTmp.Text == cbx.Text)
                                {
                                    MessageBox.Show("Vio label name '" + sCbx + "' allready used in another LBL vio.");
                                    cbx.Focus();
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            if (sCbx != cbx.Tag.ToString())
            {
                _lstLblNam.Remove(cbx.Tag.ToString());
            }

            if ((sCbx != "") && (!_lstLblNam.Contains(sCbx)))
            {
                _lstLblNam.Add(sCbx);
                cbx.Tag = sCbx;
            }

            vReconnectAllGotoViosDataSource();
        }

        /// <summary>
        /// Leaving the box is the moment a label name is committed; key presses are not handled.
        /// </summary>
        private void evtLabelVioComboBox000_Leave(object sender, EventArgs e)
        {
            ComboBox cbx = (ComboBox)sender;
            vHandleLabelVioAddingUniqueComboBoxTextToComboBoxItemsList(cbx);
        }

        private void evtLabelVioComboBox000_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void evtLabelVioComboBox000_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the state box with the states of the chosen actor or sensor type.
        /// </summary>
        private void evtActorSensorVioComboBox000_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbx000 = (ComboBox)sender;
            ComboBox cbx001 = (ComboBox)cbx000.Parent.Controls["Cbx001"];
            List<string> lstAsr = clsTokenTypes.lstGetListWithAsrRelatedStates(cbx000.Text);
            cbx001.DataSource = lstAsr; 
        }

        /// <summary>
        /// Shows the value box that fits the chosen state and hides it otherwise. For an ACT vio
        /// set to one of the three LED types it offers 0 to 255 with unit 0.1s; a Forward or
        /// Backward state offers 0 to 255 with unit cm; Equal, Less or Greater offers 0 to 255
        /// without a unit label. A new box defaults to 10, or to 100 for a comparison; a box
        /// already holding a number keeps it.
        /// </summary>
        private void evtActorSensorVioComboBox001_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbx001 = (ComboBox)sender;
            ComboBox cbx000 = (ComboBox)cbx001.Parent.Controls["Cbx000"];
            ComboBox cbx002 = (ComboBox)cbx001.Parent.Controls["Cbx002"];
            Label lbl = (Label)cbx001.Parent.Controls["Lbl002"];

            if (cbx002 != null)
            {
                cbx002.Visible = false;
                lbl.Visible = false;
            }

            bool bAct = false;
            // The board is scanned for the vio that owns this panel; before placement none is
            // found.
            for (int x = 0; x < this._iHrzFldCnt; x++)
            {
                for (int y = 0; y < this._iVrtFldCnt; y++)
                {
                    if (this._vioPbdArr[x, y] != null)
                    {
                        if ((this._vioPbdArr[x, y].pnl == cbx001.Parent) && (this._vioPbdArr[x, y].eVioTyp == enuVioType.ACT))
                        {
                            bAct = true;
                        }
                    }
                }
            }
            if (bAct)
            {
                if ((cbx000.SelectedItem.ToString() == "System Led") || (cbx000.SelectedItem.ToString() == "Back Leds") || (cbx000.SelectedItem.ToString() == "Track Led"))
                {
                    cbx002.Items.Clear();
                    for (int iCnt = 0; iCnt < 256; iCnt++)
                    {
                        cbx002.Items.Add(iCnt.ToString());
                    }

                    if (cbx002.Text == "")
                    {
                        cbx002.SelectedIndex = 10;
                    }
                    else
                    {
                        // Item n holds the text n, so the old value keeps its place. Example: a
                        // text "25" selects index 25, whose item is "25".
                        cbx002.SelectedIndex = Convert.ToInt32(cbx002.Text);
                    }
                    cbx002.Visible = true;

                    lbl.Text = "0.1s";
                    lbl.Visible = true;
                }
            }

            if ((cbx001.SelectedItem.ToString() == "Forward") || (cbx001.SelectedItem.ToString() == "Backward"))
            {
                cbx002.Items.Clear();
                for (int iCnt = 0; iCnt < 256; iCnt++)
                {
                    cbx002.Items.Add(iCnt.ToString());
                }

                if (cbx002.Text == "")
                {
                    cbx002.SelectedIndex = 10;
                }
                else
                {
                    cbx002.SelectedIndex = Convert.ToInt32(cbx002.Text);
                }
                cbx002.Visible = true;

                lbl.Text = "cm";
                lbl.Visible = true;
            }
            else if ((cbx001.SelectedItem.ToString() == "Equal") || (cbx001.SelectedItem.ToString() == "Less") || (cbx001.SelectedItem.ToString() == "Greater"))
            {
                cbx002.Items.Clear();
                for (int iCnt = 0; iCnt < 256; iCnt++)
                {
                    cbx002.Items.Add(iCnt.ToString());
                }

                if (cbx002.Text == "")
                {
                    // A comparison defaults to 100 and leaves the unit label hidden.
                    cbx002.SelectedIndex = 100;
                }
                else
                {
                    cbx002.SelectedIndex = Convert.ToInt32(cbx002.Text);
                }
                cbx002.Visible = true;
            }
        }


        #region test for mouse hover

        private static void evtTest001(object sender, EventArgs e)
        {
            MessageBox.Show("Test event");
        }


        /// <summary>
        /// Counter shown in the board control named lblXps by evtTest002.
        /// </summary>
        private int _iActCnt;
        private void evtTest002(object sender, EventArgs e)
        {
            _iActCnt++;
            _pnlF12VioPgmBrd.Controls["lblXps"].Text = _iActCnt.ToString();
        }


        /// <summary>
        /// Writes the mouse position into board controls named lblXps and lblYps.
        /// </summary>
        private void evtMainFormMouseMove(Object sender, MouseEventArgs e)
        {
            _pnlF12VioPgmBrd.Controls["lblXps"].Text = e.X.ToString();
            _pnlF12VioPgmBrd.Controls["lblYps"].Text = e.Y.ToString();
        }


        private void evtMainFormMouseHover(Object sender, EventArgs e)
        {
            MessageBox.Show("evtMainFormMouseHover1");
        }


        private void evtVioBoardMouseMove(Object sender, MouseEventArgs e)
        {
            if (sender == null)
            {
            }
        }


        private void evtVioPanelLeave(Object sender, EventArgs e)
        {
            MessageBox.Show("evtVioPanelLeave");
        }

        /// <summary>
        /// Same as evtMainFormMouseMove, for a vio panel.
        /// </summary>
        private void evtVioPanelMouseMove(Object sender, MouseEventArgs e)
        {
            _pnlF12VioPgmBrd.Controls["lblXps"].Text = e.X.ToString();
            _pnlF12VioPgmBrd.Controls["lblYps"].Text = e.Y.ToString();
        }
        #endregion
        #endregion

        #region static methods and functions



        /// <summary>
        /// Win32 SendMessage, used here to send a combo box message by window handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Reading ctl.Handle creates the window if needed; the Refresh afterwards repaints the box
        /// at its new height.
        /// </summary>
        private static void vSetControlHeightByWindowsMessage(Control ctl, int newHeight)
        {
            // CB_SETITEMHEIGHT with a wParam of -1 sets the height of the combo box's selection
            // field, not of the list items.
            SendMessage((int)ctl.Handle, cstProgrammer.CB_SETITEMHEIGHT, (IntPtr)(-1), (IntPtr)newHeight);
            ctl.Refresh();
        }

        #endregion

        #region vio programming window object instance variables


        /// <summary>
        /// Parent of all vio panels, the marker and the drag copy; its client coordinates are the
        /// board pixel coordinates used throughout.
        /// </summary>
        private System.Windows.Forms.Panel _pnlF12VioPgmBrd;
        private Point? _pntCurSelVioGrdLoc = null;


        // all vio panel objects für vio programming panel are stored in various lists, due to C# language solution
        // vio panels:
        private readonly clsF11VioObject[,] _vioPbdArr; // array with vio panels for fast field access

        // housekeeping parameters of visual vio's in 2d-array and in programming window
        private int _iHrzVioSizPix;
        /// <summary>
        /// Vio size in pixels; it can change through the setters, unlike the board size derived
        /// from it.
        /// </summary>
        private int _iVrtVioSizPix;
        private readonly int _iHrzFldCnt;
        private readonly int _iVrtFldCnt;
        /// <summary>
        /// Board size in pixels, fixed at construction.
        /// </summary>
        private readonly int _HrzBrdSizPix;
        private readonly int _VrtBrdSizPix;

        /// <summary>
        /// current mouse selected vio
        /// </summary>
        private clsF11VioObject _vioCurMseSelVio;
        /// <summary>
        /// The copy dragged with the mouse; created at left mouse-down and disposed at mouse-up.
        /// </summary>
        private clsF11VioObject _vioCurDrgVio;

        /// <summary>
        /// field coords of the dragged vio as constrained by the vio programming board
        /// (updated by evtVioObjectMouseMove)
        /// </summary>
        private Point? _pntMseMovCurDrgVioFcd = null;

        /// <summary>
        /// dragging state 
        /// </summary>
        private enuDraggingState _enuDrgSte= enuDraggingState.Normal;
        /// <summary>
        /// Last cursor position in board coordinates during a drag.
        /// </summary>
        private Point _MseMovVioDrgBrdLoc = new Point(0, 0) ;
        /// <summary>
        /// Cursor offset inside the pressed vio panel at mouse-down.
        /// </summary>
        private Point _pntMseInnVioOfs = new Point(0, 0) ;
        /// <summary>
        /// Glued while the drag copy sits at a docking position; see evtVioObjectMouseMove.
        /// </summary>
        private enuGlueState _enuGluSte = enuGlueState.Unglued;
        /// <summary>
        /// Docking distance in pixels, set by vSetMagneticDistanceInPixels.
        /// </summary>
        private int _iMgnDckDisPix;

        /// <summary>
        /// Marker vio, null when none is shown.
        /// </summary>
        private clsF11VioObject _vioMkr;

        private string _sLstSavVioPgmFilePath = String.Empty;

        /// <summary>
        /// Flow interpreter, created in the constructor.
        /// </summary>
        private clsVioFlowInterpreter _clsF21VioFlwItp;

        /// <summary>
        /// Entries appended by bHandleCheckingForValidNextVios in walk order.
        /// </summary>
        private readonly List<stuVioItpObj> _lstVioItpObj = new List<stuVioItpObj>();

        /// <summary>
        /// _bVioPckByMse: a vio is being dragged. _bSglDrgVioConAlw: the current drag snapped at a
        /// field where the vio can be placed with links. The three busy flags mark a mouse handler
        /// in progress.
        /// </summary>
        private bool _bVioPckByMse = false, _bSglDrgVioConAlw = false, _bMseDwnBsy = false, _bMseMovBsy = false, _bMseUppBsy = false;

        /// <summary>
        /// Fields that blink; the tick and stop methods work on this list.
        /// </summary>
        private readonly List<Point> _lstVioBlkFldCds = new List<Point>();

        /// <summary>
        /// label names of the LBL vios
        /// </summary>
        private List<string> _lstLblNam;

        /// <summary>
        /// used to call lstGetListWithValidNextVioTypes
        /// </summary>
        private frmF01SysCtl _clsSysCtl;

        /// <summary>
        /// Blink timer; its Tag holds the blink count, 0 for endless blinking.
        /// </summary>
        private readonly Timer _tmrVioBlk;
        /// <summary>
        /// Current visibility of the blinking vios.
        /// </summary>
        private bool _bBlkVioOnnOff;
        /// <summary>
        /// Ticks counted from 1; the timer stops at twice the Tag.
        /// </summary>
        private int _iVioBlkTmrBlkCnt;


        #endregion

        #region new xml functions


        /// <summary>
        /// Creates a vio for each Vio element in the document from its field, links, type name and
        /// combo box texts, then writes the saved links straight onto the vio without link checks.
        /// An occupied field throws, and so does a malformed number through int.Parse. Returns true
        /// once every element has been read.
        /// </summary>
        public bool bF12GetViosFromXmlDocumentAndPlaceViosOnProgrammingBoard(XmlDocument xmlDoc)
        {
            XmlNodeList _VioNde = xmlDoc.GetElementsByTagName("Vio");
            foreach (XmlNode nd in _VioNde)
            {
                Point pntFcd = new Point(int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioXfc].InnerText), int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioYfc].InnerText));
                Point? pntPrv, pntNx0, pntNx1;
                // An empty X text means no link; the Y text is then not read.
                if (nd.ChildNodes[(int)enuVioFileIndexes.eVioXpc].InnerText == "")
                {
                    pntPrv = null;
                }
                else
                {
                    pntPrv = new Point(int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioXpc].InnerText), int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioYpc].InnerText));
                }
                if (nd.ChildNodes[(int)enuVioFileIndexes.eVioXn0].InnerText == "")
                {
                    pntNx0 = null;
                }
                else
                {
                    pntNx0 = new Point(int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioXn0].InnerText), int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioYn0].InnerText));
                }
                if (nd.ChildNodes[(int)enuVioFileIndexes.eVioXn1].InnerText == "")
                {
                    pntNx1 = null;
                }
                else
                {
                    pntNx1 = new Point(int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioXn1].InnerText), int.Parse(nd.ChildNodes[(int)enuVioFileIndexes.eVioYn1].InnerText));
                }
                string sTyp = nd.ChildNodes[(int)enuVioFileIndexes.eVioTyp].InnerText;
                // The type is stored by name and looked up in the vio type table.
                enuVioType eVio = clsF17VioTypes.eFindVioTypeByStringName(sTyp);
                List<string> lstCob = new List<string>();
                switch (eVio)
                {
                    case enuVioType.STA:
                        break;
                    case enuVioType.STO:
                        break;
                    case enuVioType.IFF:
                        break;
                    case enuVioType.THN:
                        break;
                    case enuVioType.ELS:
                        break;
                    case enuVioType.ACT:
                    case enuVioType.SNS:
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb0].InnerText);
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb1].InnerText);
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb2].InnerText);
                        break;
                    case enuVioType.GTO:
                        // A GTO has a Cbx000 child for each label name known when it was saved
                        // plus one for its chosen label, last; they are collected by element name,
                        // not by position.
                        foreach (XmlNode nde in nd)
                        {
                            if (nde.Name == "Cbx000")
                            {
                                lstCob.Add(nde.InnerText);
                            }
                        }
                        break;
                    case enuVioType.LBL:
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb0].InnerText);
                        break;
                    case enuVioType.DLY:
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb0].InnerText);
                        break;
                    case enuVioType.SPD:
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb0].InnerText);
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb1].InnerText);
                        break;
                    case enuVioType.DSP:
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb0].InnerText);
                        lstCob.Add(nd.ChildNodes[(int)enuVioFileIndexes.eVioCb1].InnerText);
                        break;
                    case enuVioType.SWI:
                        break;
                    case enuVioType.RTI:
                        break;
                    default:
                        MessageBox.Show("Debug: (Loading) Vio type not handled by switch statement");
                        break;
                }
                // Creating the vio also fills its combo boxes from lstCob; the links are set
                // afterwards, so the vios they name need not exist yet.
                vioF12CreateAndShowVioAtFieldX(pntFcd, eVio, lstCob);
                clsF11VioObject vio = this._vioPbdArr[pntFcd.X, pntFcd.Y];
                vio.pntPrvVio = pntPrv;
                vio.pntNxtVio0 = pntNx0;
                vio.pntNxtVio1 = pntNx1;
            }

            return (true);
        }


        /// <summary>
        /// Delegate type for a method that enables the vio buttons allowed after a given vio type.
        /// </summary>
        public delegate void dgtEnableNextValidVioButtons(enuVioType eVioTyp);
        #endregion
        #endregion
        #endregion
    }
}
