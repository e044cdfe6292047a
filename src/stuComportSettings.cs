/*
 * Bundles the settings for a System.IO.Ports serial connection into one mutable value type that is
 * filled by its constructor or property setters and read back through the matching getters.
 */
using System.IO.Ports;



namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Being a struct, every assignment or argument pass copies all six fields, so setting a
    /// property on a copy leaves the original unchanged.
    /// </summary>
    public struct stuComportSettings
        {
            #region Private_Property_Declarations
            string _sPortName;
            int    _iBaudRate;
            int    _iDataBits;
            StopBits _eStopBits;
            Parity _eParity;
            Handshake _eHandshake;
            #endregion
  
            #region Public_Interface_Declarations
            /// <summary>
            /// Stores each argument as given, with no range checks; a default instance instead has
            /// a null port name, zero baud rate and data bits, and each enum at its zero value.
            /// </summary>
            public stuComportSettings(string sPorNam, int iBauRat, int iDtaBts, StopBits eStoBts, Parity eParTyp, Handshake eHndShk)
            {
                _sPortName      = sPorNam;
                _iBaudRate      = iBauRat;
                _iDataBits      = iDtaBts;
                _eStopBits      = eStoBts;
                _eParity        = eParTyp;
                _eHandshake     = eHndShk;
            }

            public string sPortName
            {
              get { return _sPortName; }
              set { _sPortName = value; }
            }
            public int iBaudRate
            {
              get { return _iBaudRate; }
              set { _iBaudRate = value; }
            }
            public int iDataBits
            {
              get { return _iDataBits; }
              set { _iDataBits = value; }
            }
            public StopBits eStopBits
            {
              get { return _eStopBits; }
              set { _eStopBits = value; }
            }
            public Parity eParity
            {
              get { return _eParity; }
              set { _eParity = value; }
            }
            public Handshake eHandshake
            {
              get { return _eHandshake; }
              set { _eHandshake = value; }
            }
            #endregion
        }
    }
