using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Answers the windows that the code under test opens while it runs: message boxes, file
    /// dialogs and forms started with ShowDialog or Application.Run.
    /// </summary>
    public static class Dialogs
    {
        public delegate void Answer(Form window, string text);

        /// <summary>
        /// Runs action. Every window opened meanwhile is passed to answer (with the message box
        /// text, or the window's caption) until it closes. Returns those texts in order.
        /// </summary>
        public static List<string> Run(MethodInvoker action, Answer answer)
        {
            // Mono's file dialogs start in the folder kept in ~/.mono/mwf_config, which a
            // deleted test folder can leave missing; start them in the temp folder instead.
            Type config = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
            if (config != null)
                config.GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
            List<Form> before = new List<Form>();
            foreach (Form f in Application.OpenForms) before.Add(f);
            List<string> seen = new List<string>();
            List<Form> logged = new List<Form>();
            List<Form> busy = new List<Form>();
            Timer timer = new Timer();
            timer.Interval = 150;
            timer.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                for (int i = open.Count - 1; i >= 0; i--)
                {
                    Form f = open[i];
                    if (before.Contains(f) || busy.Contains(f) || !f.Visible) continue;
                    FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    string text = field != null ? (string)field.GetValue(f) : f.Text;
                    if (!logged.Contains(f))
                    {
                        logged.Add(f);
                        seen.Add(text);
                    }
                    // Answered from the message loop, not from inside Tick, so that a window the
                    // answer opens in turn is answered too.
                    busy.Add(f);
                    f.BeginInvoke(new MethodInvoker(delegate { try { answer(f, text); } finally { busy.Remove(f); } }));
                    break;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// Runs action and closes each window it opens with the given result.
        /// </summary>
        public static List<string> Run(MethodInvoker action, DialogResult reply)
        {
            return Run(action, delegate(Form window, string text) { window.DialogResult = reply; if (!window.Modal) window.Close(); });
        }

        /// <summary>
        /// Answers a file dialog with the given file name.
        /// </summary>
        public static Answer FileName(string path)
        {
            return delegate(Form window, string text)
            {
                List<Control> controls = new List<Control>();
                controls.Add(window);
                for (int i = 0; i < controls.Count; i++)
                {
                    foreach (Control c in controls[i].Controls) controls.Add(c);
                    ComboBox box = controls[i] as ComboBox;
                    if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = path;
                }
                ((Button)window.AcceptButton).PerformClick();
            };
        }
    }
}
