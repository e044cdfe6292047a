using System.Speech.Synthesis;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Speaks the program's reports; the callers put commas in the texts for pauses.
    /// </summary>
    static class clsSpeakText
    {
        private static readonly SpeechSynthesizer _oSpkSyn = new SpeechSynthesizer();

        public static void vSpeakText(string sTxt)
        {
            // Asynchronous, so no controller thread waits on the speech.
            _oSpkSyn.SpeakAsync(sTxt);
        }

        public static void vSpeakInternalRobotMessageTypeAndCommand(stuIrm utsIrm)
        {
            vSpeakText("type," + utsIrm.eMsgTyp + ", command," + utsIrm.eMsgCmd);
        }

        public static void vSpeakTextPlusInternalRobotMessageTypeAndCommand(string sTxt, stuIrm utsIrm)
        {
            vSpeakText(sTxt + " type," + utsIrm.eMsgTyp + ", command," + utsIrm.eMsgCmd);
        }
    }
}
