/*
 * Wraps MessageBox.Show so that every box the program shows carries the same caption, the
 * application's product name, together with the icon and buttons for its kind.
 */
using System;
using System.Windows.Forms;

namespace QuaneRen.Globals.Forms
{
    /// <summary>
    /// The program's message boxes.
    /// </summary>
    public static class MPMessage
    {
        private static string Caption
        {
            get { return Application.ProductName; }
        }

        public static void ShowInfo(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowError(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows the text with the message of the exception under it.
        /// </summary>
        public static void ShowErrorEx(string text, Exception e)
        {
            // A null exception shows the text alone; otherwise a blank line separates the two, so
            // "Save failed" with an exception shows the text, an empty line and then the
            // exception's message.
            ShowError(e == null ? text : text + Environment.NewLine + Environment.NewLine + e.Message);
        }

        public static DialogResult YesNoQuestion(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
