/*
 * Shows an information box with an OK button and the given text and caption, through WinForms
 * MessageBox.
 */
using System.Windows.Forms;

namespace EVMETOR.Win.DialogEx
{
    /// <summary>The setup's message dialogs.</summary>
    public static class MsgBox
    {
        public static void Information(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
