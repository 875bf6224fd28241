/*
 * File menu commands: they create and open text views in the workbench, save or save-as the active
 * one, and show all panels, reporting open and save results in the output pad when the workbench
 * returns one.
 */
using System.Windows.Forms;

using ExpressPlugin;
using SimpleEditor.Properties;

namespace SimpleEditor
{   
    [CommandUsageAttribute("新建文件")]
    class doNewFile : AbstractMenuCommand
    {
        public override void Run()
        {
            // A view made without a file name starts empty, so its first save goes through the
            // save dialog.
            TextViewContent file = new TextViewContent();
            WorkbenchSingleton.Workbench.ShowView(file);
        }
    }
    [CommandUsageAttribute("打开文件")]
    class doOpenFile : AbstractMenuCommand
    {
        public override void Run()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            // Only one file can be chosen; cancelling the dialog opens nothing.
            dlg.Filter = "文本文件(*.txt,*.xml,*.log,*.cs) | *.txt;*.xml; *.log; *.cs";
            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fileName = dlg.FileName;
                TextViewContent textView = new TextViewContent(fileName);
                WorkbenchSingleton.Workbench.ShowView(textView);
                // The null check skips the log message when GetPad returns no output pad.
                OutPutPad pad = (OutPutPad)WorkbenchSingleton.Workbench.GetPad(typeof(OutPutPad));
                if (pad != null)
                {
                    pad.AddOutputMsg("打开文件[" + fileName + "]成功。");
                }
            }
        }
    }
    [CommandUsageAttribute("保存文件")]
    class doSaveFile : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                // Enabled for any active view, but Run acts only when that view is a
                // TextViewContent.
                return (WorkbenchSingleton.Workbench.ActiveViewContent != null);
            }
        }

        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                // The status message is added once SaveFile has written the file.
                if (!textView.SaveFile()) return;
                OutPutPad pad = (OutPutPad)WorkbenchSingleton.Workbench.GetPad(typeof(OutPutPad));
                if (pad != null)
                {
                    pad.AddOutputMsg("保存文件成功。");
                }
            }
        }
    }
    [CommandUsageAttribute("另存文件")]
    class doSaveAsFile : AbstractMenuCommand
    {
        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                // A cancelled dialog returns false and ends the command here, so nothing is
                // logged.
                if (!textView.SaveAs()) return;
                OutPutPad pad = (OutPutPad)WorkbenchSingleton.Workbench.GetPad(typeof(OutPutPad));
                if (pad != null)
                {
                    // Logged once SaveAs has written the file chosen in its dialog.
                    pad.AddOutputMsg("另存文件成功。");
                }
            }
        }
    }
    [CommandUsageAttribute("显示所有面板")]
    class doShowAll : AbstractMenuCommand
    {
        public override void Run()
        {
            // Forwards directly to the workbench, whatever view is active.
            WorkbenchSingleton.Workbench.ShowAllContents();
        }
    }

}
