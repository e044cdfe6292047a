using System;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Compile-time settings shared across the application: layout sizes, file locations, timeouts
    /// and Win32 values.
    /// </summary>
    class cstProgrammer
    {
        /// <summary>
        /// Numbers of visible block cells in each direction; both are counts, not pixels.
        /// </summary>
        public const int iNofVisHrzVio = 12;
        public const int iNofVisVrtVio = 10;
        /// <summary>
        /// A percentage, so a value of 25 means one quarter.
        /// </summary>
        public const int iMgnDckDstPct = 25;
        public const int iTspHrzSizPix = 32;                        // Size of touchpanel item, horizontal item size in pixels
        public const int iTspVrtSizPix = 32;                        // Size of touchpanel item, vertical item size in pixels
        /// <summary>
        /// Reference screen resolution in pixels, 1024 x 768.
        /// </summary>
        public const int iNofRefScrHrzPix = 1024;
        public const int iNofRefScrVrtPix = 768;
        public const int iNofTspBtnHrzPix = 32;          // Touchpanel button size horizontal size in pixels

        public const string sApplicationName        = "EasyAsuro2.0";
        public const string sVioFilesFolderName     = "Vio files";
        /// <summary>
        /// Relative to the executable folder, so it climbs two directory levels before descending
        /// into Resources.
        /// </summary>
        public const string sSoundsRelativeApplicationPath = "\\..\\..\\Resources\\sounds\\system";

        /// <summary>
        /// With a 500 ms interval and a count of 5, the blinking lasts about 2.5 seconds.
        /// </summary>
        public const int iVioBlkTmrTmoMsc = 500;
        public const int iVioBlkTmrBlkCnt = 5;

        public const string sCmnFilDrvLtr = "Z";
        public const string sCmnFilDirPth = "";
        public const string sCmnFilFilNam = "Project.h";

        /// <summary>
        /// Win32 combo box message that sets the item height; the value is fixed by the Windows
        /// API.
        /// </summary>
        public const int CB_SETITEMHEIGHT = 0x0153;

        /// <summary>
        /// These names must match the Name of the controls on a block panel, because the save code
        /// finds controls by these strings.
        /// </summary>
        public const string sCbx000Nam  = "Cbx000";
        public const string sCbx001Nam  = "Cbx001";
        public const string sCbx002Nam  = "Cbx002";

        public const string sLbl000Nam  = "Lbl000";
        public const string sLbl001Nam  = "Lbl001";
        public const string sLbl002Nam  = "Lbl002";
        public const int iNumberOfMainWindDirections = 4;

        /// <summary>
        /// 0x100 is 256 entries.
        /// </summary>
        public const Int16 iTknLstSizMax = 0x100;


        public const int iCmdBtnPrsTmoMsc = 2000; // Command buttons presses timeout interval time, 2000 mSec
        public const int iRxDwlAckMsgBtnActTmoMsc = 1000; // Receive message button activation timeout, 1000 mSec
        public const int iRbtRunMisTmoMsc = 10000;   // Robot run mission timeout, 10000 mSec
        public const int iSysStmCtlTmoMsc = 100;   // System state machine control loop timeout, 100 mSec

        /// <summary>
        /// The pause between the acknowledge of a warm reset and the alive request that follows it.
        /// </summary>
        public const int iWrsReqVrsAlvReqTmoMsc = 10;      // Waiting for (request version tims alive request)timeout, 10 mSec

        /// <summary>
        /// One error is reported for each run of up to 100 battery-low messages in a row.
        /// </summary>
        public const int iBatLowSeqMsgDetCntForErrRpt = 100;      // Battery low sequence message detection count for error report, 100 messages

        #region Windows32 API Constants
        //Flags for use with Win32 API call to SetWindowPos
        public const uint SWP_NOSIZE = 0x0001;
        /// <summary>
        /// These values are bit flags and can be combined with OR when passed to SetWindowPos.
        /// </summary>
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_SHOWWINDOW = 0x0040;
        public const uint SWP_NOACTIVATE = 0x0010;
        #endregion
    }
}
