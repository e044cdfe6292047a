// Stand-in for System.Speech's SpeechSynthesizer, which Mono lacks: compiled instead of the real
// assembly when not building on Windows. It writes each text as a line on standard output.
using System;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public void SpeakAsync(string sTxt)
        {
            Console.WriteLine(sTxt);
        }
    }
}
