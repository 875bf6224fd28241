using System;
using System.Windows.Forms;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 系统中统一的提示框
    /// </summary>
    public class suMessageBox
    {
        public static void MessageBoxInformation(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult MessageBoxQuestion(string text)
        {
            return MessageBox.Show(text, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult MessageBoxQuestionEx(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text, "询问", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}
