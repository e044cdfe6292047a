/*
 * Protocol constants for the packer; yChkSumCmpByt is the value every package's byte sum must
 * equal.
 */
namespace nspEasyAsuro2p0
{
    class clsUnPackerConstants
    {
        public const int iNumOfPkgFraChr = 4;       // STX,LEN,STE,ETX
        public const int iNumOfPkgMsgChr = 7;       // NUM,SDR,ADS,MSG-NUM,MSG-TYP,MSG-CMD,MSG-LEN
        public const byte yNumOfPkgDtaChrMax = 20;
        public const byte yChkSumCmpByt = 0xAA;
    }
}
