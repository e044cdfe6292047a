/*
 * Builds an internal robot message with only its type and command set; all other fields keep their
 * defaults.
 */
namespace nspEasyAsuro2p0
{
    static class clsIrm
    {
        public static stuIrm utsIrm(enuXrmTyp eMsgTyp, enuXrmCmd eMsgCmd)
        {
            stuIrm utsIrm = new stuIrm();
            utsIrm.eMsgTyp = eMsgTyp;
            utsIrm.eMsgCmd = eMsgCmd;
            return utsIrm;
        }
    }
}
