/*
 * Turns a grid of linked vio blocks into a flat byte program plus a text listing of it.
 * vF21RunVioFlowInterpreter clears the label and jump lists and walks the block chain from a start
 * cell through yHandleSingleVioFlowBranch, which appends token items, records label addresses and
 * pending jumps, and recurses into both branches of every sensor block. vResolveTokenListJumps
 * then writes target addresses into the recorded placeholder items, and
 * vConvertTokenItemListToTokenList flattens the items to bytes and appends the address of the last
 * switch token. These steps share the list fields, so they have to run in that order; yaTknLst and
 * myDebugList expose the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace nspEasyAsuro2p0
{
    class clsVioFlowInterpreter
    {
        private bool _b;
        private String _s = String.Empty;
        /// <summary>
        /// Labels met during the walk; each pairs a label name with the token index at which the
        /// code after that label begins.
        /// </summary>
        private List<stuLabelDataListItem> _lstLblDta;
        /// <summary>
        /// Token items in program order; an item's index in this list is its byte address in the
        /// finished program, and addresses are stored in byte fields.
        /// </summary>
        private List<stuTokenDataListItem> _lstTknDta;
        /// <summary>
        /// Pending jumps: each holds the index of a placeholder item to patch, plus either a label
        /// name (goto) or a direct target address (sensor else-branch).
        /// </summary>
        private List<stuJumpDataListItem> _lstJmpDta;
        /// <summary>
        /// Listing lines, rebuilt on each run.
        /// </summary>
        private List<string> _lstInsDbg;
        /// <summary>
        /// Flattened program: one byte per token item, followed by the switch token address.
        /// </summary>
        private List<byte> _ylTkn;
        /// <summary>
        /// Form used to look up display names of vio types for the token comments.
        /// </summary>
        private frmF01SysCtl _clsSysCtl;

        public clsVioFlowInterpreter(frmF01SysCtl clsSysCtl)
        {
            _clsSysCtl = clsSysCtl;
            _lstLblDta = new List<stuLabelDataListItem>();
            _lstJmpDta = new List<stuJumpDataListItem>();
            _lstTknDta = new List<stuTokenDataListItem>();
            _lstInsDbg = new List<string>();
            _ylTkn = new List<byte>();
        }

        public byte[] yaTknLst
        {
            get
            {
                // Returns a fresh copy, so a caller changing the array leaves _ylTkn untouched;
                // before any run it is empty.
                byte[] yaTknLst = new byte[_ylTkn.Count];
                for (int i = 0; i < _ylTkn.Count; i++)
                {
                    yaTknLst[i] = _ylTkn[i];
                }
                return yaTknLst;
            }
        }

        public List<string> myDebugList
        {
            // Hands out the live list, not a copy; the next run clears and refills it.
            get { return _lstInsDbg; }
        }

        /// <summary>
        /// Each item contributes only its yTknTyp byte, since arguments and patched addresses are
        /// kept in that field too; ySwiTknAdr goes last. Example: items STA, STO with no switch
        /// block give three bytes, STA, STO, 0.
        /// </summary>
        private void vConvertTokenItemListToTokenList(byte ySwiTknAdr)
        {
            _ylTkn.Clear();
            foreach (stuTokenDataListItem myTokenDataListItem in _lstTknDta)
            {
                _ylTkn.Add(myTokenDataListItem.yTknTyp);
            }
            _ylTkn.Add(ySwiTknAdr);
        }

        /// <summary>
        /// When bClrTknDtaLst is false the new flow is appended after tokens from an earlier run,
        /// and its label and jump addresses count from the start of the whole list because they
        /// come from _lstTknDta.Count. Labels and jumps are cleared every time, so a goto only
        /// finds labels reached in this run.
        /// </summary>
        public void vF21RunVioFlowInterpreter(Point pntSta, clsF11VioObject[,] vioPgmArr, bool bClrTknDtaLst)
        {
            _lstJmpDta.Clear();
            _lstLblDta.Clear();
            if (bClrTknDtaLst)
            {
                _lstTknDta.Clear();
            }
            // ySwiTknAdr comes back as 0 when no SWI block was reached.
            byte ySwiTknAdr = yHandleSingleVioFlowBranch(pntSta, vioPgmArr);
            // Jumps are patched before flattening, because flattening copies yTknTyp values as
            // they are at that moment.
            vResolveTokenListJumps();
            vConvertTokenItemListToTokenList(ySwiTknAdr);

            _lstInsDbg.Clear();
            int iTknAdr = 0;
            _lstInsDbg.Add("Adr Tkn  Var Typ Comment");
            // The listing numbers every token item, as the byte list holds them.
            foreach (stuTokenDataListItem dataListItem in _lstTknDta)
            {
                _lstInsDbg.Add(iTknAdr.ToString("X2") + ": " + dataListItem.yTknTyp.ToString("X2") + ", " + dataListItem.yTknVar.ToString("X2") + "= " + dataListItem.yTknTyp.ToString("X2") + ", " + dataListItem.sTknTyp);
                iTknAdr++;
            }
        }

        private void vRecursieTest(int i)
        {
            if (_b)
            {
                return;
            }
            i++;
            if (i > 3)
            {
                _b = true;
                return;
            }
            _s = _s + "001a = " + i.ToString() + Environment.NewLine;
            vRecursieTest(i);
            _s = _s + "001b = " + i.ToString() + Environment.NewLine;
        }

        Byte? yCheckIfLabelListContainsLabelX(String sLblNam)
        {
            // Exact, case-sensitive name match; with duplicate names the first label wins. The
            // result is an index into the label list, not a token address, and null means no label
            // has that name.
            for (int i = 0; i < _lstLblDta.Count; i++)
            {
                if (_lstLblDta[i].sLblNam == sLblNam)
                {
                    return (Byte)i;
                }
            }
            return null;
        }

        /// <summary>
        /// For gotos the label's token address replaces the placeholder's yTknTyp; if no label has
        /// that name the placeholder keeps its COM_TKN_ARG value. For sensor jumps the stored
        /// address is written directly. Each item is read, changed and stored back at the same
        /// index.
        /// </summary>
        private void vResolveTokenListJumps()
        {
            foreach (var myJumpDataListItem in _lstJmpDta)
            {
                if (myJumpDataListItem.sLblNam != null)
                {
                    Byte? yLblLstIdx = yCheckIfLabelListContainsLabelX(myJumpDataListItem.sLblNam);
                    if (yLblLstIdx != null)
                    {
                        stuTokenDataListItem myGotoAddressToken = _lstTknDta[myJumpDataListItem.yJmpAdr];
                        myGotoAddressToken.yTknTyp = _lstLblDta[(Byte)yLblLstIdx].yLblAdr;
                        _lstTknDta[myJumpDataListItem.yJmpAdr] = myGotoAddressToken;
                    }
                }
                else //goto or if statement is to be resolved
                {
                    stuTokenDataListItem myGotoAddressToken = _lstTknDta[myJumpDataListItem.yJmpAdr];
                    myGotoAddressToken.yTknTyp = myJumpDataListItem.yLblAdr;
                    _lstTknDta[myJumpDataListItem.yJmpAdr] = myGotoAddressToken;
                }
            }
        }

        /// <summary>
        /// Integer division of 1000 by five times the speed. Example: 20 cm/s gives 1000 / 100 =
        /// 10, 3 cm/s gives 1000 / 15 = 66; the largest result, 200, comes from 1 cm/s, and 0 cm/s
        /// is mapped to 0 instead of dividing by zero.
        /// </summary>
        private byte yConvertRobotSpeedInCentimeterPerSecondsToOdoCycleTimeInMilliSeconds(int iRbtSpd)
        {
            //Odo Cycle Time defines the time between two IR reflections detected by the odometer timer interrupt
            int OdoCycleTimeInMilliSeconds; //we need to convert the robot speed in cm/s into the odo cycle time in ms
            int iOdoCycTimReprConstnt = 5;//Used for conversion from cm/s into the scaled ticks
            int iOnSeconds = 1000;
            if (iRbtSpd == 0)
            {
                OdoCycleTimeInMilliSeconds = 0;
            }
            else
            {
                OdoCycleTimeInMilliSeconds = iOnSeconds / (iRbtSpd * iOdoCycTimReprConstnt);
            }
            return Convert.ToByte(OdoCycleTimeInMilliSeconds);
        }

        /// <summary>
        /// Follows pntNxtVio0 from block to block, appending tokens, until a STO, GTO, RTI or SNS
        /// block ends the branch. Returns the highest SWI token index found here or in
        /// sub-branches, or 0. Every followed pntNxtVio0 must be set, since casting a null Point?
        /// throws, and an unknown vio type throws as well.
        /// </summary>
        private byte yHandleSingleVioFlowBranch(Point pntVio, clsF11VioObject[,] vioPgmArr)
        {
            clsF11VioObject curVio;
            string s_Name;
            string s_Stat;
            byte yTknTyp;
            byte yArg;
            byte ySwiTknAdr = 0;
            bool bVioFlwEnd = false;
            while (true)
            {
                curVio = vioPgmArr[pntVio.X, pntVio.Y];
                switch (curVio.eVioTyp)
                {
                    case enuVioType.STA:
                        // Start token only; the walk continues with the next block.
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_STA, _clsSysCtl.sFindVioNameByVioType(enuVioType.STA)));
                        pntVio = (Point)curVio.pntNxtVio0;
                        break;
                    case enuVioType.STO:
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_STO, _clsSysCtl.sFindVioNameByVioType(enuVioType.STO)));
                        // Stop ends this branch.
                        bVioFlwEnd = true;
                        break;
                    case enuVioType.IFF:
                        //primarily blank spider-web control vio - no verbose information required
                        pntVio = (Point)curVio.pntNxtVio0;
                        break;
                    case enuVioType.LBL:
                        // A label emits no token: its address is the current count, the index the
                        // next token will get. Example: with four tokens so far the label points
                        // at index 4.
                        stuLabelDataListItem myLabelDataListItem = new stuLabelDataListItem();
                        ComboBox cbx000 = (ComboBox)curVio.pnl.Controls["Cbx000"];
                        myLabelDataListItem.sLblNam = cbx000.Text;
                        myLabelDataListItem.yLblAdr = (Byte)_lstTknDta.Count;
                        _lstLblDta.Add(myLabelDataListItem);
                        pntVio = (Point)curVio.pntNxtVio0;
                        break;
                    case enuVioType.GTO:
                        // GTO is followed by an ARG placeholder whose index is recorded for
                        // patching; the branch ends because control continues at the label.
                        stuJumpDataListItem myJumpDataListItem = new stuJumpDataListItem();
                        ComboBox cbxGtoLbl = (ComboBox)curVio.pnl.Controls["Cbx000"];
                        myJumpDataListItem.sLblNam = cbxGtoLbl.Text;
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_GTO, _clsSysCtl.sFindVioNameByVioType(enuVioType.GTO)));
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_ARG, "GotoAddress"));
                        myJumpDataListItem.yJmpAdr = (byte)(_lstTknDta.Count - 1);
                        _lstJmpDta.Add(myJumpDataListItem);
                        bVioFlwEnd = true;
                        break;
                    case enuVioType.SWI:
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_SWI, _clsSysCtl.sFindVioNameByVioType(enuVioType.SWI)));
                        ySwiTknAdr = (byte)(_lstTknDta.Count - 1);//if there is more than 1 swi, then this is going to be over-written -> but this way we get the pot of the last swi which is what we want
                        pntVio = (Point)curVio.pntNxtVio0;
                        break;
                    case enuVioType.RTI:
                        // Return ends this branch.
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_RTI, _clsSysCtl.sFindVioNameByVioType(enuVioType.RTI)));
                        bVioFlwEnd = true;
                        break;
                    case enuVioType.ACT:
                        // The token type comes from the actor's name and state and is ORed with
                        // the CMD_Actua flag.
                        s_Name = curVio.pnl.Controls["Cbx000"].Text;
                        s_Stat = curVio.pnl.Controls["Cbx001"].Text;
                        yTknTyp = clsTokenTypes.yGetTokenTypeFromActorSensorNameAndState(s_Name, s_Stat);
                        yTknTyp = (byte)(yTknTyp | (byte)enuTokenTypes.CMD_Actua);
                        _lstTknDta.Add(new stuTokenDataListItem(yTknTyp, "Do: " + s_Name + "," + s_Stat));
                        // A hidden Cbx002 means the action takes no argument; 0 is written so
                        // every actor token is still followed by one argument byte.
                        if (curVio.pnl.Controls["Cbx002"].Visible == true)
                        {
                            ComboBox cbx002 = (ComboBox)curVio.pnl.Controls["Cbx002"];
                            yArg = Convert.ToByte(cbx002.SelectedItem);
                        }
                        else
                        {
                            yArg = 0;
                        }
                        _lstTknDta.Add(new stuTokenDataListItem(yArg, ""));
                        // Driving adds two engine bytes, left then right. Stop and any state not
                        // listed leave both at 0.
                        if (s_Name == "Driving")
                        {
                            byte yLeft = 0;
                            byte yRght = 0;
                            switch (s_Stat)
                            {
                                case "Stop":
                                    break;
                                case "Forward":
                                    yLeft = 107;
                                    yRght = 107;
                                    if (yArg == 0)
                                    {
                                        // Forward or backward with argument 0 clears
                                        // XES_FLG_DST_CNT_REQ in both engine bytes.
                                        yLeft &= (byte)~Convert.ToByte(enuRobotEngineControlRegisterFlags.XES_FLG_DST_CNT_REQ);//if zero, delete distance control bit
                                        yRght &= (byte)~Convert.ToByte(enuRobotEngineControlRegisterFlags.XES_FLG_DST_CNT_REQ);//if zero, delete distance control bit
                                    }
                                    break;
                                case "Backward":
                                    yLeft = 95;
                                    yRght = 95;
                                    if (yArg == 0)
                                    {
                                        yLeft &= (byte)~Convert.ToByte(enuRobotEngineControlRegisterFlags.XES_FLG_DST_CNT_REQ);//if zero, delete distance control bit
                                        yRght &= (byte)~Convert.ToByte(enuRobotEngineControlRegisterFlags.XES_FLG_DST_CNT_REQ);//if zero, delete distance control bit
                                    }
                                    break;
                                case "Turn Left":
                                    yLeft = 95;
                                    yRght = 111;
                                    break;
                                case "Turn Right":
                                    yLeft = 111;
                                    yRght = 95;
                                    break;
                                case "Rotate Left":
                                    yLeft = 95;
                                    yRght = 111;
                                    break;
                                case "Rotate Right":
                                    yLeft = 111;
                                    yRght = 95;
                                    break;
                                default:
                                    break;
                            }
                            _lstTknDta.Add(new stuTokenDataListItem(yLeft, ""));
                            _lstTknDta.Add(new stuTokenDataListItem(yRght, ""));
                        }
                        pntVio = (Point)curVio.pntNxtVio0;
                        break;
                    case enuVioType.SNS:
                        s_Name = curVio.pnl.Controls["Cbx000"].Text;
                        s_Stat = curVio.pnl.Controls["Cbx001"].Text;
                        yTknTyp = clsTokenTypes.yGetTokenTypeFromActorSensorNameAndState(s_Name, s_Stat);
                        // Sensor tokens carry no CMD_Actua flag, unlike actor tokens.
                        _lstTknDta.Add(new stuTokenDataListItem(yTknTyp, "If: " + s_Name + "," + s_Stat));
                        if (curVio.pnl.Controls["Cbx002"].Visible == true)
                        {
                            ComboBox cbx002 = (ComboBox)curVio.pnl.Controls["Cbx002"];
                            yArg = Convert.ToByte(cbx002.SelectedItem);
                        }
                        else
                        {
                            yArg = 0;
                        }
                        _lstTknDta.Add(new stuTokenDataListItem(yArg, "Sensor argument"));
                        // This "Else,Goto" item is itself the placeholder: its yTknTyp is later
                        // overwritten with the else-branch address.
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_IFF, "Else,Goto"));
                        stuJumpDataListItem myIfJumpDataListItem = new stuJumpDataListItem();
                        myIfJumpDataListItem.yJmpAdr = (byte)(_lstTknDta.Count - 1);
                        // The block at pntNxtVio0 is only a connector; its own pntNxtVio0 starts
                        // the then-branch, whose tokens directly follow the placeholder.
                        clsF11VioObject myVioObjectH = vioPgmArr[((Point)curVio.pntNxtVio0).X, ((Point)curVio.pntNxtVio0).Y];
                        ySwiTknAdr = Math.Max(ySwiTknAdr, yHandleSingleVioFlowBranch((Point)myVioObjectH.pntNxtVio0, vioPgmArr));
                        clsF11VioObject myVioObjectI = vioPgmArr[((Point)curVio.pntNxtVio1).X, ((Point)curVio.pntNxtVio1).Y];
                        // The else address is the count after the then-branch is finished.
                        // Example: placeholder at 7 and a then-branch of five tokens (8 to 12)
                        // give 13, where the else-branch tokens start.
                        myIfJumpDataListItem.yLblAdr = (byte)_lstTknDta.Count;
                        _lstJmpDta.Add(myIfJumpDataListItem);
                        // The highest swi address found is kept, since the last swi has the highest
                        // index.
                        ySwiTknAdr = Math.Max(ySwiTknAdr, yHandleSingleVioFlowBranch((Point)myVioObjectI.pntNxtVio0, vioPgmArr));
                        // Both successors have been walked, so this branch ends.
                        bVioFlwEnd = true;
                        break;
                    case enuVioType.DLY:
                        {
                            _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_DLY, _clsSysCtl.sFindVioNameByVioType(enuVioType.DLY)));
                            ComboBox cbxDly = (ComboBox)curVio.pnl.Controls["Cbx000"];
                            // Convert.ToByte throws if the selection is above 255 or not numeric.
                            yArg = Convert.ToByte(cbxDly.SelectedItem);
                            _lstTknDta.Add(new stuTokenDataListItem(yArg, "Delay value"));
                            pntVio = (Point)curVio.pntNxtVio0;
                        }
                        break;
                    case enuVioType.SPD:
                        {
                            _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_SPD, _clsSysCtl.sFindVioNameByVioType(enuVioType.SPD)));
                            ComboBox cbx00 = (ComboBox)curVio.pnl.Controls["Cbx000"];
                            yArg = Convert.ToByte(cbx00.SelectedItem);
                            // Each speed in cm/s becomes a cycle time; example: 20 gives 10.
                            yArg = yConvertRobotSpeedInCentimeterPerSecondsToOdoCycleTimeInMilliSeconds(yArg);
                            _lstTknDta.Add(new stuTokenDataListItem(yArg, "Speed Left"));
                            ComboBox cbx01 = (ComboBox)curVio.pnl.Controls["Cbx001"];
                            yArg = Convert.ToByte(cbx01.SelectedItem);
                            yArg = yConvertRobotSpeedInCentimeterPerSecondsToOdoCycleTimeInMilliSeconds(yArg);
                            _lstTknDta.Add(new stuTokenDataListItem(yArg, "Speed Rght"));
                            pntVio = (Point)curVio.pntNxtVio0;
                        }
                        break;
                    case enuVioType.DSP:
                        _lstTknDta.Add(new stuTokenDataListItem((Byte)enuTokenTypes.COM_TKN_DSP, _clsSysCtl.sFindVioNameByVioType(enuVioType.DSP)));
                        ComboBox cbxDspLft = (ComboBox)curVio.pnl.Controls["Cbx000"];
                        // The delta is negated and stored as a two's-complement byte: 5 becomes
                        // -5, then 251; -5 becomes 5; 0 stays 0.
                        int iDelt = Convert.ToInt32(cbxDspLft.SelectedItem);
                        iDelt *= -1;
                        if (iDelt < 0)
                        {
                            iDelt += 256; //inverted delta speed signed byte to unsigned byte conversion
                        }
                        yArg = Convert.ToByte(iDelt);
                        _lstTknDta.Add(new stuTokenDataListItem(yArg, "Delta Speed Left"));
                        ComboBox cbxDspRgt = (ComboBox)curVio.pnl.Controls["Cbx001"];
                        iDelt = Convert.ToInt32(cbxDspRgt.SelectedItem);
                        iDelt *= -1;
                        if (iDelt < 0)
                        {
                            iDelt += 256; //inverted delta speed signed byte to unsigned byte conversion
                        }
                        yArg = Convert.ToByte(iDelt);
                        _lstTknDta.Add(new stuTokenDataListItem(yArg, "Delta Speed Rght"));
                        pntVio = (Point)curVio.pntNxtVio0;
                        break;
                    default:
                        // The whole run stops here, leaving the lists partly filled.
                        throw new Exception("Vio Interpreter: unknown vio type detected");
                }
                if (bVioFlwEnd)
                {
                    break;
                }
            }
            // Only meaningful for the outermost call; nested calls feed it into Math.Max.
            return ySwiTknAdr;
        }
    }
}
