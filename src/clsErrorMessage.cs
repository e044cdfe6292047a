/*
 * Shows error text in modal message boxes, either prefixed with "User error: " or titled as a Vio
 * instruction sequence error.
 */
using System;
using System.Windows.Forms;
namespace nspEasyAsuro2p0
{
    static class clsErrorMessage
    {
        static public void vShowUserErrorMessage(String s)
        {
            {
                MessageBox.Show("User error: "+s);
            }
        }

        static public void vShowVioBoardVioSequenceErrorMessage(String s)
        {
            {
                MessageBox.Show(s, "Vio instruction sequence error");
            }
        }
    }
}
