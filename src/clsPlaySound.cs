using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
   internal static class clsPlaySound
   {
      public const int SND_ASYNC     = 0x1;    // Play asynchronously.
      /// <summary>
      /// 131072 is 0x00020000.
      /// </summary>
      public const int SND_FILENAME  = 131072; // 0x00020000;  //* name is a file name *
      public const int SND_PURGE     = 0x40;   // Stop all instances of the specified sound

      [DllImport("WinMM.dll", EntryPoint = "PlaySound")]
      public static extern bool PlaySound(string fname, int Mod, int flag);

      public static void PlayFileAsync(string fname)
      {
         // Returns at once; the sound plays in the background.
         PlaySound(fname, 0, SND_ASYNC | SND_FILENAME);
      }

      public static void vPlayWavFileDebug(string sFilNam)
      {
         // The path is relative to the working directory, two levels up, so it only resolves when
         // started from the expected folder.
         string sTmpFilNam = Path.Combine("..", "..", "Resources", "sounds", "debug", sFilNam + ".wav");
         if (!File.Exists(sTmpFilNam))
         {
            // A missing file only shows a message and plays nothing. Without SND_ASYNC a found
            // file blocks until the sound ends.
            MessageBox.Show("Wav file '" + sTmpFilNam + "' not found");
            return;
         }
         PlaySound(sTmpFilNam, 0, SND_FILENAME);
      }

      public static void vSpeakerXPlayWavFileY(string sReqSpkPrs, string sReqWavFil)
      {
         // File name is speaker prefix, dot, sound name, for example "a" and "ok" give "a.ok.wav".
         string sTmpFilNam = Path.Combine("..", "..", "Resources", "sounds", "system", sReqSpkPrs + "." + sReqWavFil + ".wav");
         if (!File.Exists(sTmpFilNam))
         {
            MessageBox.Show("Wav file '" + sTmpFilNam + "' not found");
            return;
         }
         PlaySound(sTmpFilNam, 0, SND_FILENAME);
      }
   }
}
