using System;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Values shared by the whole program.
    /// </summary>
    static class clsGlbVar
    {
        /// <summary>
        /// Window handle of the main form.
        /// </summary>
        public static IntPtr hRef;
    }
}
