/*
 * Maps an error code to a spoken message played from embedded sound resources, followed by a
 * message box for two of the codes. Each clip plays synchronously, so the calling thread blocks
 * until playback ends, and only then does a box appear.
 */
using System.IO;
using System.Media;
using System.Windows.Forms;
using nspEasyAsuro2p0.Properties;

namespace nspEasyAsuro2p0
{
    static class clsHandleErrorMessage
    {
        public static void vHandleErrorMessage(enuHmiErrMsg error_message)
        {

            switch (error_message)
            {
                case enuHmiErrMsg.No_start_vio_found:
                    {
                        // Create the resource.
                        UnmanagedMemoryStream sndNoStartVioFound = global::nspEasyAsuro2p0.Properties.Resources.Claire_No_start_Vioo__object_found;
                        new SoundPlayer(sndNoStartVioFound).PlaySync();
                        MessageBox.Show("No start Vio object found", "Error:");

                    }
                    break;

                case enuHmiErrMsg.No_vio_program_found:
                    {
                        // Create the resource.
                        UnmanagedMemoryStream sndNoVioProgramFound = global::nspEasyAsuro2p0.Properties.Resources.Claire_No_Vio_program_found;
                        new SoundPlayer(sndNoVioProgramFound).PlaySync();

                        MessageBox.Show("No Vio program found", "Error:");

                    }
                    break;

                // Sound only, with no message box, as in the next case.
                case enuHmiErrMsg.There_is_no_communication_with_the_robot:
                    {
                        // Create the resource.

                        UnmanagedMemoryStream sndThereIsNoCommunication = global::nspEasyAsuro2p0.Properties.Resources.mike_message__there_is_no_communication_with_the_robot;
                        new SoundPlayer(sndThereIsNoCommunication).PlaySync();

                    }
                    break;

                case enuHmiErrMsg.no_communication_with_the_robot:
                    {
                        // Create the resource.

                        UnmanagedMemoryStream sndNoCommunicationWitheRobot = global::nspEasyAsuro2p0.Properties.Resources.claire_no_communication_with_the_robot;
                        new SoundPlayer(sndNoCommunicationWitheRobot).PlaySync();
                    }
                    break;

                // Recognised but does nothing; codes without a case are ignored in the same way.
                case enuHmiErrMsg.There_is_no_program_loaded_in_the_robot:
                    break;
            }

        }
    }
}
