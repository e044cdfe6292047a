/*
 * Saves the board's Vio objects to an XML file chosen through a save dialog, and reopens such a
 * file as an XmlDocument through an open dialog. Both dialogs start in a "Vio files" folder under
 * the user's documents, which the constructor creates if it is missing. After a save completes,
 * its file path is remembered and pre-fills the next open dialog. Loading returns the parsed
 * document without building any Vio objects from it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing;

namespace nspEasyAsuro2p0
{
    public class clsVioFilesHandler
    {
        /// <summary>
        /// Folder that both dialogs open in; set once by the constructor.
        /// </summary>
        private string _sVioFilFdrPth;
        /// <summary>
        /// Path of the last file written by vSaveAllBoardViosToFile; null until a save completes.
        /// </summary>
        private string _sLstSavVioPgmFilePath;


        public clsVioFilesHandler()
        {
            // Add standard path for Hmi VIO package files
            string sHmiPth = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Add standard repository path for saved VIO programs
            _sVioFilFdrPth = Path.Combine(sHmiPth, cstProgrammer.sVioFilesFolderName);

            // Create VIO directory
            /* Determine whether the directory exists. */
            if (Directory.Exists(_sVioFilFdrPth) == false)
            {
                /* Try to create the directory. */
                Directory.CreateDirectory(_sVioFilFdrPth);
            }

        }


        // ************************************************************************************************************
        // Save action related functions
        // ************************************************************************************************************
        #region Saving functions
        public void vSaveAllBoardViosToFile(clsF11VioObject [,] vioPbdArr)
        {
            // Show the SaveFileDialog
            SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // Writes every non-null Vio in the order foreach walks a two-dimensional array, last
            // index fastest: [0,0], [0,1], and so on, then [1,0]; the array position itself is not
            // written, only each Vio's pntFld.
            saveFileDialog.DefaultExt = "vio";
            saveFileDialog.InitialDirectory = _sVioFilFdrPth;
            saveFileDialog.Filter = "Vio program files (*.vio)|*.vio|All files (*.*)|*.*";
            saveFileDialog.ShowDialog();
            // The save goes ahead whenever a file name is set; an empty name, as a cancelled
            // dialog with no name entered leaves it, ends the save without writing anything.
            if (saveFileDialog.FileName == "")
            {
                return;
            }
            string sVioPgmFilePath = saveFileDialog.FileName;

            XmlWriterSettings xmlwriterSettings = new XmlWriterSettings();
            // Spaces for XML-subtree
            xmlwriterSettings.IndentChars = "  ";
            xmlwriterSettings.Indent = true;

            // Create saveXmlTextWriter for saving project to file
            XmlWriter saveXmlWriter = XmlWriter.Create(sVioPgmFilePath, xmlwriterSettings);
            // XmlWriter.Create replaces any existing file at that path; the tree is VioProgram
            // holding FileInfo and Vios, with one Vio element per object.
            saveXmlWriter.WriteStartDocument();
            saveXmlWriter.WriteStartElement("VioProgram");

            saveXmlWriter.WriteStartElement("FileInfo");
            // The Version element holds the application name constant, not a version number.
            saveXmlWriter.WriteElementString("Version", cstProgrammer.sApplicationName);
            saveXmlWriter.WriteEndElement();

            saveXmlWriter.WriteStartElement("Vios");

            foreach (clsF11VioObject oVio in vioPbdArr)
            {
                if (oVio != null)
                {
                    {
                        saveXmlWriter.WriteStartElement("Vio");


                        // Coordinates are written as decimal text from Point.X and Point.Y.
                        saveXmlWriter.WriteElementString("FieldXCoord", oVio.pntFld.X.ToString());
                        saveXmlWriter.WriteElementString("FieldYCoord", oVio.pntFld.Y.ToString());

                        {
                            string sPrvX, sPrvY;
                            // A missing link is written as an empty pair of elements, so a reader
                            // has to take empty PrevX and PrevY to mean no previous Vio.
                            if (oVio.pntPrvVio == null)
                            {
                                sPrvX = "";
                                sPrvY = "";
                            }
                            else
                            {
                                sPrvX = ((Point)oVio.pntPrvVio).X.ToString();
                                sPrvY = ((Point)oVio.pntPrvVio).Y.ToString();
                            }
                            saveXmlWriter.WriteElementString("PrevX", sPrvX);
                            saveXmlWriter.WriteElementString("PrevY", sPrvY);

                            string sNxt0X, sNxt0Y;
                            if (oVio.pntNxtVio0 == null)
                            {
                                sNxt0X = "";
                                sNxt0Y = "";
                            }
                            else
                            {
                                // Nullable
                                sNxt0X = ((Point)oVio.pntNxtVio0).X.ToString();
                                sNxt0Y = ((Point)oVio.pntNxtVio0).Y.ToString();
                            }
                            saveXmlWriter.WriteElementString("Next0X", sNxt0X);
                            saveXmlWriter.WriteElementString("Next0Y", sNxt0Y);

                            string sNxt1X, sNxt1Y;
                            if (oVio.pntNxtVio1 == null)
                            {
                                sNxt1X = "";
                                sNxt1Y = "";
                            }
                            else
                            {
                                // Nullable
                                sNxt1X = ((Point)oVio.pntNxtVio1).X.ToString();
                                sNxt1Y = oVio.pntNxtVio1.Value.Y.ToString();
                            }
                            saveXmlWriter.WriteElementString("Next1X", sNxt1X);
                            saveXmlWriter.WriteElementString("Next1Y", sNxt1Y);


                            // Vio data saving per control type
                            saveXmlWriter.WriteElementString("VioType", oVio.eVioTyp.ToString());
                            // Each type writes the Text of its own combo boxes, found by control
                            // name, so the panel must hold controls named as listed here, or the
                            // lookup returns null and the write throws.
                            switch(oVio.eVioTyp)
                            {
                                case enuVioType.ACT:
                                    saveXmlWriter.WriteElementString("Cbx000", oVio.pnl.Controls["Cbx000"].Text);
                                    saveXmlWriter.WriteElementString("Cbx001", oVio.pnl.Controls["Cbx001"].Text);
                                    saveXmlWriter.WriteElementString("Cbx002", oVio.pnl.Controls["Cbx002"].Text);
                                    break;
                                case enuVioType.SNS:
                                    saveXmlWriter.WriteElementString("Cbx000", oVio.pnl.Controls["Cbx000"].Text);
                                    saveXmlWriter.WriteElementString("Cbx001", oVio.pnl.Controls["Cbx001"].Text);
                                    saveXmlWriter.WriteElementString("Cbx002", oVio.pnl.Controls["Cbx002"].Text);
                                    break;
                                case enuVioType.LBL:
                                    saveXmlWriter.WriteElementString("Cbx000", oVio.pnl.Controls["Cbx000"].Text);
                                    break;
                                case enuVioType.GTO:
                                    // All items of the jump list are written under the same Cbx000
                                    // name, followed by one more Cbx000 holding the chosen label.
                                    // Order is the only thing that tells them apart.
                                    foreach(string s in ((ComboBox)oVio.pnl.Controls["Cbx000"]).Items)
                                    {
                                        // Example: items L1 and L2 with L2 chosen give three
                                        // Cbx000 elements: L1, L2, L2.
                                        saveXmlWriter.WriteElementString("Cbx000", s);
                                    }
                                    saveXmlWriter.WriteElementString("Cbx000", ((ComboBox)oVio.pnl.Controls["Cbx000"]).Text);
                                    break;
                                case enuVioType.DLY:
                                    saveXmlWriter.WriteElementString("Cbx000", oVio.pnl.Controls["Cbx000"].Text);
                                    break;
                                case enuVioType.SPD:
                                    saveXmlWriter.WriteElementString("Cbx000", oVio.pnl.Controls["Cbx000"].Text);
                                    saveXmlWriter.WriteElementString("Cbx001", oVio.pnl.Controls["Cbx001"].Text);
                                    break;
                                case enuVioType.DSP:
                                    saveXmlWriter.WriteElementString("Cbx000", oVio.pnl.Controls["Cbx000"].Text);
                                    saveXmlWriter.WriteElementString("Cbx001", oVio.pnl.Controls["Cbx001"].Text);
                                    break;
                                // These types carry no combo box data; only coordinates, links and
                                // type are written for them.
                                case enuVioType.STA:
                                    break;
                                case enuVioType.STO:
                                    break;
                                case enuVioType.IFF:
                                    break;
                                case enuVioType.THN:
                                    break;
                                case enuVioType.ELS:
                                    break;
                                case enuVioType.SWI:
                                    break;
                                case enuVioType.RTI:
                                    break;
                                default:
                                    // After this message, an unlisted type still gets its Vio
                                    // element, just without combo box data.
                                    System.Windows.Forms.MessageBox.Show("Debug: (Saving) Vio type not handled by switch statement"); break;
                            }


                            // Closes the Vio element opened for this object.
                            saveXmlWriter.WriteEndElement();

                        }

                    }

                }
            }
            // Closes Vios, then VioProgram.
            saveXmlWriter.WriteEndElement();

            saveXmlWriter.WriteEndElement();
            saveXmlWriter.WriteEndDocument();
            saveXmlWriter.Flush();
            saveXmlWriter.Close();

            // The path is stored only after the file is closed, so a save that throws keeps the
            // previous path.
            _sLstSavVioPgmFilePath = sVioPgmFilePath;
        }

        #endregion Saving functions

        // ************************************************************************************************************
        // Loading functions
        // Loading action related functions
        // ************************************************************************************************************
        #region Loading functions

        public XmlDocument xmlF16LoadAllBoardViosFmFile(string sVioFilFdrPth)
        {

            // Show the OpenFileDialog
            OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.DefaultExt = "vio";
            openFileDialog.InitialDirectory = _sVioFilFdrPth;
            openFileDialog.Filter = "Vio program files (*.vio)|*.vio|All files (*.*)|*.*";
            // Pre-fill filename box with last saved path
            openFileDialog.FileName = _sLstSavVioPgmFilePath;

            // Cancel keeps the pre-filled name, so only OK loads a file
            if (openFileDialog.ShowDialog() != DialogResult.OK || openFileDialog.FileName == "")
            {
                // Null tells the caller that nothing was chosen.
                return null;
            }
            string sVioPgmFilePath = openFileDialog.FileName;

            // Load vio program data from controlfile in vio program folder
            XmlDocument xmlDocumentVioData = new XmlDocument();
            // Load throws XmlException when the file is not well-formed XML, and it accepts any
            // well-formed file whatever its root element.
            xmlDocumentVioData.Load(sVioPgmFilePath);
            return xmlDocumentVioData;
        }

        #endregion Loading functions

    }
    
}
