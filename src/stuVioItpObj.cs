/*
 * Holds an enuVioType value together with two strings in one mutable value type, set all at once
 * by the constructor or one by one through the properties.
 */
namespace nspEasyAsuro2p0
{
    public struct stuVioItpObj
    {
        #region Private_Property_Declarations
        enuVioType _eVioTyp;
        string _sCbx001;
        string _sCbx002;
        #endregion


        #region Public_Interface_Declarations
        /// <summary>
        /// Copies the three arguments unchanged; a default instance has null strings and the enum's
        /// zero value.
        /// </summary>
        public stuVioItpObj(enuVioType eVioTyp, string sCbx001, string sCbx002)
        {
            _eVioTyp = eVioTyp;
            _sCbx001 = sCbx001;
            _sCbx002 = sCbx002;
        }
            public enuVioType eVioTyp
            {
                get { return _eVioTyp; }
                set { _eVioTyp = value; }
            }
            public string sCbx001
            {
                get { return _sCbx001; }
                set { _sCbx001 = value; }
            }
            public string sCbx002
            {
                get { return _sCbx002; }
                set { _sCbx002 = value; }
            }
            #endregion
    }
}
