/*
 * Shows modal message boxes with a fixed title and icon for each kind (error, information,
 * question) and returns the DialogResult of the button the user chose. The single-argument
 * overloads supply defaults: an OK button for errors, the title "Information" for info boxes, and
 * Yes/No/Cancel for questions.
 */
using System;
using System.Windows.Forms;

namespace QuaraNix
{
    public static class MBox
    {
        public static DialogResult ErrorBox(String Message, MessageBoxButtons buttons)
        {
            return MessageBox.Show(Message, "Error", buttons, MessageBoxIcon.Error);
        }
        public static DialogResult ErrorBox(String Message)
        {
            return ErrorBox(Message, MessageBoxButtons.OK);
        }
        public static DialogResult InfoBox(String Message, String Title)
        {
            return MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult InfoBox(String Message)
        {
            return InfoBox(Message, "Information");
        }
        public static DialogResult QBox(String Question, MessageBoxButtons buttons)
        {
            return MessageBox.Show(Question, "Question", buttons, MessageBoxIcon.Question);
        }
        public static DialogResult QBox(String Question)
        {
            // Same as QBox(Question, MessageBoxButtons.YesNoCancel), so callers must treat Cancel
            // as a third answer.
            return MessageBox.Show(Question, "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}
