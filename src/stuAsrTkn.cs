/*
 * Holds one token table entry: identifier, byte value, type, actor-sensor name, state text, combo
 * box count and label text, each behind a get and set property. As a struct it is copied on
 * assignment, so changing a property on an entry read from a List changes only that copy, and the
 * stored entry has to be replaced as a whole.
 */
namespace nspEasyAsuro2p0
{
    public struct stuAsrTkn
    {
        private string _sTknIde;
        private byte _yTknVal;
        private string _sTknTyp;
        private string _sAsrNam;
        private string _sAsrSte;
        private byte _yCbxCnt;
        private string _sLblTxt;

        /// <summary>
        /// Arguments are stored as given, with no checks; null strings stay null.
        /// </summary>
        public stuAsrTkn(string sTknIde, byte yTknVal, string sTknTyp, string sAsrNam, string sAsrSte, byte yCbxCnt, string sLblTxt)
        {
            this._sTknIde = sTknIde;
            this._yTknVal = yTknVal;
            this._sTknTyp = sTknTyp;
            this._sAsrNam = sAsrNam;
            this._sAsrSte = sAsrSte;
            this._yCbxCnt = yCbxCnt;
            this._sLblTxt = sLblTxt;
        }

        public string sTknIde
        {
            get { return _sTknIde; }
            set { _sTknIde = value; }
        }
        public byte yTknVal
        {
            get { return _yTknVal; }
            set { _yTknVal = value; }
        }
        public string sTknTyp
        {
            get { return _sTknTyp; }
            set { _sTknTyp = value; }
        }
        public string sAsrNam
        {
            get { return _sAsrNam; }
            set { _sAsrNam = value; }
        }
        public string sAsrSte
        {
            get { return _sAsrSte; }
            set { _sAsrSte = value; }
        }
        public byte yCbxCnt
        {
            get { return _yCbxCnt; }
            set { _yCbxCnt = value; }
        }
        public string sLblTxt
        {
            get { return _sLblTxt; }
            set { _sLblTxt = value; }
        }

    }
}
