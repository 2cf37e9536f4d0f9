using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the program's modal dialogs the way a user at the screen does: a timer on the UI thread
    /// looks at the open forms; message boxes are read and answered with their first button (or the
    /// answer the test gives), other dialogs are handed to the test's own answer.
    /// </summary>
    public sealed class ScreenUser : IDisposable
    {
        public readonly List<String> Messages = new List<String>();
        public readonly List<Form> Dialogs = new List<Form>();
        public DialogResult MessageAnswer = DialogResult.None;
        private readonly Action<Form> answer;
        private readonly Timer timer = new Timer();

        public ScreenUser(Action<Form> answer = null)
        {
            this.answer = answer;
            timer.Interval = 30;
            timer.Tick += delegate { Look(); };
            timer.Start();
        }

        private void Look()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal || f.Tag as String == "answered")
                {
                    continue;
                }
                f.Tag = "answered";
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add((String)text.GetValue(f));
                    f.DialogResult = MessageAnswer == DialogResult.None ? DialogResult.OK : MessageAnswer;
                }
                else
                {
                    Dialogs.Add(f);
                    // answered after this tick, so that a dialog the answer opens is answered too
                    Form dialog = f;
                    dialog.BeginInvoke(new Action(() =>
                    {
                        if (answer != null) answer(dialog);
                        else dialog.DialogResult = DialogResult.Cancel;
                    }));
                }
            }
        }

        public static T Field<T>(object o, String name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, String name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Answers a file dialog as a user does: picks the file type (when given) and types the path
        /// </summary>
        public static void AnswerFileDialog(Form dialog, String path, int fileType = -1)
        {
            ComboBox[] combos = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
            if (fileType >= 0)
            {
                combos.Single(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = fileType;
            }
            combos.Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
            (Button(dialog, "Open") ?? Button(dialog, "Save")).PerformClick();
        }

        public static Button Button(Control parent, String text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text.Replace("&", "") == text)
                {
                    return (Button)c;
                }
                Button inner = Button(c, text);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
