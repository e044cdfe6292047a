/*
 * Loads actor and sensor token definitions from an embedded XML resource and answers lookups over
 * them. The static constructor parses the resource once, and vConvertTokensNodeListToTokensTable
 * then fills the shared token list. The query methods read only that list, so until it has run
 * they return empty lists and yGetTokenTypeFromActorSensorNameAndState throws.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;


namespace nspEasyAsuro2p0
{
    public static class clsTokenTypes
    {
        private static XmlDocument _XmlDoc;
        /// <summary>
        /// Filled by vConvertTokensNodeListToTokensTable; each call appends, so a second call lists
        /// every token twice.
        /// </summary>
        public static List<stuAsrTkn> _lstAsrTkn;

        static clsTokenTypes()
        {
            _lstAsrTkn = new List<stuAsrTkn>();
            _XmlDoc = new XmlDocument();
            _XmlDoc.InnerXml = global::nspEasyAsuro2p0.Properties.Resources.VioTypes;
        }

        public static void vConvertTokensNodeListToTokensTable()
        {
            string sTknIde;
            string sTknTyp;
            string sAsrNam;
            string sAsrSte;
            byte yTknVal;
            byte yCbxCnt;
            string sLblTxt;

            // Index of the language both among a sactor's children and among a state's text
            // attributes; English selects 0.
            int category;


            // Obtain link/language for changing active language to English, Dutch or German
            string test_language = "english";

            if (test_language == "english") { category = 0; }
            else if (test_language == "dutch") { category = 1; }
            else if (test_language == "german") { category = 2; }
            else { category = 9; }


            XmlNodeList nlSactrLs = _XmlDoc.GetElementsByTagName("sactor");
            foreach (XmlNode xnSactr in nlSactrLs)
            {
                // Attributes are read by position, so their order in the XML matters: identifier,
                // type, combo box count, and then a label only when the count is above 2.
                sTknIde = xnSactr.Attributes[0].Value;
                sTknTyp = xnSactr.Attributes[1].Value;
                yCbxCnt = System.Convert.ToByte(xnSactr.Attributes[2].Value);
                // A sactor with no label attribute gets no label, not the one before it
                sLblTxt = "";
                if (yCbxCnt > 2)
                {
                    sLblTxt = xnSactr.Attributes[3].Value;
                }

                XmlNodeList xnAllChildNodes = xnSactr.ChildNodes;
                // The name comes from the child at the language's index, for example the first
                // child for English, and is shared by all states of this sactor.
                sAsrNam = xnAllChildNodes[category].Attributes[1].Value;
                foreach (XmlNode xnState in xnAllChildNodes)
                {
                    if (xnState.Name == "state")
                    {
                        // The token value is read as hexadecimal, so "1A" gives 26; a value above
                        // FF throws OverflowException.
                        yTknVal = System.Convert.ToByte(xnState.Attributes[1].Value, 16);

                        // State text for the chosen language starts at the third attribute, so
                        // English reads Attributes[2].
                        sAsrSte = xnState.Attributes[2 + category].Value;


                        // One entry per state, so a sactor with three states yields three entries
                        // that share name, type, count and label.
                        _lstAsrTkn.Add(new stuAsrTkn(sTknIde, yTknVal, sTknTyp, sAsrNam, sAsrSte, yCbxCnt, sLblTxt));
                    }
                }
            }
        }




        /// <summary>
        /// ASR tokens count as both actors and sensors; each name appears once, in first-seen
        /// order.
        /// </summary>
        public static System.Collections.Generic.List<string> lstGetListWithAllDifferentActorTypes()
        {
            List<string> lstActrNam = new List<string>();

            foreach (stuAsrTkn stuAsrTkn in _lstAsrTkn)
            {
                if (stuAsrTkn.sTknTyp == "ACT" || stuAsrTkn.sTknTyp == "ASR")
                {
                    if (!lstActrNam.Contains(stuAsrTkn.sAsrNam) == true)
                    {
                        lstActrNam.Add(stuAsrTkn.sAsrNam);
                    }
                }
            }
            return lstActrNam;
        }

        public static System.Collections.Generic.List<string> lstGetListWithAllDifferentSensorTypes()
        {
            List<string> lstSnrNam = new List<string>();

            foreach (stuAsrTkn stuAsrTkn in _lstAsrTkn)
            {
                if (stuAsrTkn.sTknTyp == "SNS" || stuAsrTkn.sTknTyp == "ASR")
                {
                    if (!lstSnrNam.Contains(stuAsrTkn.sAsrNam) == true)
                    {
                        lstSnrNam.Add(stuAsrTkn.sAsrNam);
                    }
                }
            }
            return lstSnrNam;
        }

        /// <summary>
        /// Returns every state with that name in list order, duplicates included; an unknown name
        /// gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<string> lstGetListWithAsrRelatedStates(string sAsr)
        {
            List<string> lstAsrSte = new List<string>();

            foreach (stuAsrTkn stuAsrTkn in _lstAsrTkn)
            {
                if (stuAsrTkn.sAsrNam == sAsr)
                {
                    lstAsrSte.Add(stuAsrTkn.sAsrSte);
                }
            }
            return lstAsrSte;
        }



        /// <summary>
        /// Returns the value of the first entry that matches both name and state; no match throws.
        /// </summary>
        public static byte yGetTokenTypeFromActorSensorNameAndState(string sNam, string sSte)
        {
            foreach (stuAsrTkn stuAsrTkn in _lstAsrTkn)
            {
                if (stuAsrTkn.sAsrNam == sNam)
                {
                    if (stuAsrTkn.sAsrSte == sSte)
                    {
                        return stuAsrTkn.yTknVal;
                    }
                }
            }
            throw new Exception("Development error: ASR name/state combination " + sNam + "/" + sSte + " is not found in token list");
        }



        public static void vTest001()
        {
        }
    }
}
