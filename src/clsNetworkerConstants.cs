namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Networker constants class.
    /// </summary>
    internal class clsNetworkerConstants
    {
        /// <summary>
        /// Number of alive acknowledge timeout max = 3
        /// </summary>
        public const int iNofAlvAckTmoMax = 3;
        /// <summary>
        /// Number of normal package timeout max = 3 
        /// </summary>
        public const int iNofNmlPkgTmoMax = 3;
        /// <summary>
        /// Number of connection alive acknowlege min=1
        /// </summary>
        public const int iNofConAlvAckMin = 1;
        /// <summary>
        /// Number of connection alive acknowlege max=1
        /// </summary>
        public const int iNofConAlvAckMax = 1;
        /// <summary>
        /// Alive message transmite rep millisec = 10000
        /// </summary>
        public const int iAlvMsgTmtRepMsc = 10000;
    }
}
