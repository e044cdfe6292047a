using System.Data.SqlTypes;

namespace nspEasyAsuro2p0
{
    /// <summary> Token data list item. Structure of (all) members shall be public.</summary>
	public struct stuTokenDataListItem
	{
		private byte _yTknTyp;
		private string _sTknTxt;
        private byte _yTknVar;

        // Constructor de stuTokenDataListItem
		public stuTokenDataListItem (byte yTknTyp, string sTknTxt)
		{
			_yTknTyp = yTknTyp;
			_sTknTxt = sTknTxt;
            // A token built with this constructor starts as local, marked by the value 255.
            _yTknVar = 255;
		}
        
        /// <summary>
        /// Original token type 
        /// </summary>
		public byte yTknTyp
		{
			get{return _yTknTyp;}
			set{_yTknTyp = value;}
		}
        /// <summary>
        /// Token text
        /// </summary>
		public string sTknTyp
		{
			get{return _sTknTxt;}
		}
        /// <summary>
        /// Original token order if == 255 then is local
        /// </summary>
        public byte yTknVar
        {
            get { return _yTknVar; }
            set { _yTknVar = value; }
        }
	}

}
