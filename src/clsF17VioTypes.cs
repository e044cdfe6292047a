/*
 * Holds one static table of vio types and two lookups that match entries by their short text,
 * ignoring case. The static constructor fills the table in a fixed order before first use.
 * eFindVioTypeByStringName maps a short text to its enuVioType. vCheckVioButtonsTags binds each
 * toolbar button to the entry named by its Tag, and throws for a button whose Tag matches no
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    public static class clsF17VioTypes
    {
        /// <summary>
        /// This is a value type, so an element read from lstVioTyp is a copy. A setter changes the
        /// list only if the copy is written back, as vCheckVioButtonsTags does.
        /// </summary>
        public struct stuVioTypDta
        {
            private readonly enuVioType _eVioTyp;
            private string _sVioTxt;
            private readonly string _sNxtVio;
            private readonly int _iNofCbx;
            private readonly enuVioFlowDirection _eFlwDir;
            /// <summary>
            /// Starts null and is set only when vCheckVioButtonsTags finds a toolbar button for
            /// this entry.
            /// </summary>
            private ToolStripButton _tbnVioBtn;
            private readonly string _sVioNam;

            public stuVioTypDta(enuVioType eVioTyp, string sVioTxt, string sNxtVio, int iNofCbx, enuVioFlowDirection eFlwDir, string sVioNam)
            {
                _eVioTyp = eVioTyp;
                _sVioTxt = sVioTxt;
                _sNxtVio = sNxtVio;
                _iNofCbx = iNofCbx;
                _eFlwDir = eFlwDir;
                _tbnVioBtn = null;
                _sVioNam = sVioNam;
            }

            public enuVioType eVioTyp
            {
                get { return _eVioTyp; }
            }

            public string sVioTxt
            {
                get { return _sVioTxt; }
                set { _sVioTxt = value; }
            }

            public string sNxtVio
            {
                get { return _sNxtVio; }
            }

            public int iNofCbx
            {
                get { return _iNofCbx; }
            }

            public enuVioFlowDirection eFlwDir
            {
                get { return _eFlwDir; }
            }

            public ToolStripButton tbnVioBtn
            {
                get { return _tbnVioBtn; }
                set { _tbnVioBtn = value; }
            }


            public string sVioNam
            {
                get { return _sVioNam; }
            }
        }

        /// <summary>
        /// Lookups search this list from the start, in the order vInitVioTypesList adds entries.
        /// </summary>
        public static List<stuVioTypDta> lstVioTyp;

        static clsF17VioTypes()
        {
            vInitVioTypesList();
        }

        private static void vInitVioTypesList()
        {
            // A new list replaces any earlier one, so each call rebuilds all fourteen entries.
            lstVioTyp = new List<stuVioTypDta>();
            lstVioTyp.Add(new stuVioTypDta(enuVioType.STA, "Sta", "01100101111100", 0, enuVioFlowDirection.Out, "Start"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.STO, "Sto", "00000000000000", 0, enuVioFlowDirection.Inn, "Stop"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.IFF, "Iff", "00000010000000", 0, enuVioFlowDirection.Inn, "If"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.THN, "Thn", "01100101111101", 0, enuVioFlowDirection.Out, "Then"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.ELS, "Els", "01100101111101", 0, enuVioFlowDirection.Out, "Else"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.ACT, "Act", "01100101111101", 3, enuVioFlowDirection.Udf, "Actor"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.SNS, "Sns", "00011000000000", 3, enuVioFlowDirection.Sns, "Sensor"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.GTO, "Gto", "00000000000000", 1, enuVioFlowDirection.Inn, "Goto"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.LBL, "Lbl", "01100101111101", 1, enuVioFlowDirection.Udf, "Label"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.DLY, "Dly", "01100101111101", 1, enuVioFlowDirection.Udf, "Delay"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.SPD, "Spd", "01100101111100", 1, enuVioFlowDirection.Udf, "Speed"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.DSP, "Dsp", "01100101111100", 2, enuVioFlowDirection.Udf, "Delta-Speed"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.SWI, "Swi", "01100101111101", 0, enuVioFlowDirection.Out, "Switch"));
            lstVioTyp.Add(new stuVioTypDta(enuVioType.RTI, "Rti", "00000000000000", 0, enuVioFlowDirection.Inn, "Return from Interrupt"));
        }

        public static enuVioType eFindVioTypeByStringName(string sVioNam)
        {
            // Both sides are lowercased, so "STA" or "sta" matches the entry "Sta" and returns
            // enuVioType.STA. A null argument throws on ToLower. No match throws.
            for (var iDx = 0; iDx < lstVioTyp.Count; iDx++)
            {
                if (lstVioTyp[iDx].sVioTxt.ToLower() == sVioNam.ToLower())
                {
                    return lstVioTyp[iDx].eVioTyp;
                }
            }

            throw new Exception("Development error: SystemController, requested vio name not found in vio types list");
        }

        public static void vCheckVioButtonsTags(ToolStrip ts)
        {

            // Every item's Tag must be non-null, because ToString is called on it. Every item must
            // be a ToolStripButton, or the cast throws.
            for (var iTspIdx = 0; iTspIdx < ts.Items.Count; iTspIdx++)
            {
                var iLstIdx = 0;
                for (; iLstIdx < lstVioTyp.Count; iLstIdx++)
                {
                    if (ts.Items[iTspIdx].Tag.ToString().ToLower() == lstVioTyp[iLstIdx].sVioTxt.ToLower())
                    {
                        // The list holds structs, so the entry is copied, changed and stored back.
                        // Setting tbnVioBtn on lstVioTyp[iLstIdx] directly would not compile.
                        var u = lstVioTyp[iLstIdx];
                        u.tbnVioBtn = (ToolStripButton)ts.Items[iTspIdx];
                        lstVioTyp[iLstIdx] = u;
                        break;
                    }
                }

                // Check if Vio btn tag found
                if (iLstIdx == lstVioTyp.Count)
                {
                    // iLstIdx reaches Count only when no entry matched, because a match breaks out
                    // of the loop first.
                    throw new Exception("Development error: VioButton tag '" + ts.Items[iTspIdx].Tag + "' is not found in vio type list");
                }
            }
        }
    }
}
