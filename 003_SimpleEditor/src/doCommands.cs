/*
 * Edit menu commands for text views: each class, labelled through CommandUsageAttribute, looks up
 * the workbench's active view and acts only when it is a TextViewContent. IsEnabled reports
 * whether the action fits that view's current state, and Run repeats the type check before
 * forwarding to the matching TextViewContent method, so these commands do nothing on other kinds
 * of view.
 */
using System.Windows.Forms;

using ExpressPlugin;
using SimpleEditor.Properties;

namespace SimpleEditor
{
    //剪切
    [CommandUsageAttribute("剪切")]
    class doCutText : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                // A missing view or one that is not a TextViewContent disables the command;
                // otherwise Cut needs a non-empty selection.
                IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
                if (content != null && content is TextViewContent)
                {
                    TextViewContent textView = content as TextViewContent;
                    return textView.SelectedText.Length > 0;
                }
                else
                    return false;
            }
        }
        public override void Run()
        {
            // Run checks the active view again rather than relying on IsEnabled having been
            // consulted, so it does nothing for other view types.
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                textView.CutText();
            }
        }
    }
    //拷贝
    [CommandUsageAttribute("复制")]
    class doCopyText : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
                if (content != null && content is TextViewContent)
                {
                    TextViewContent textView = content as TextViewContent;
                    // Copy, like Cut and Delete, is enabled only while some text is selected.
                    return textView.SelectedText.Length > 0;
                }
                else
                    return false;
            }
        }
        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                textView.CopyText();
            }
        }
    }
    //粘贴
    [CommandUsageAttribute("粘贴")]
    class doPasteText : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
                if (content != null && content is TextViewContent)
                {
                    // Paste depends on the clipboard rather than the view's text: it is enabled
                    // whenever a text view is active and the clipboard offers text.
                    IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
                    // Mono returns null for an empty clipboard.
                    return iData != null && iData.GetDataPresent(DataFormats.Text);
                }
                else
                    return false;
            }
        }
        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                // PasteText reads the clipboard itself and inserts at the selection.
                textView.PasteText();
            }
        }
    }
    [CommandUsageAttribute("删除")]
    class doDeleteText : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
                if (content != null && content is TextViewContent)
                {
                    TextViewContent textView = content as TextViewContent;
                    // Delete removes the selection without touching the clipboard, so it needs a
                    // selection just like Cut.
                    return textView.SelectedText.Length > 0;
                }
                else
                    return false;
            }
        }
        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                textView.DeleteText();
            }
        }
    }
    //全选
    [CommandUsageAttribute("全选")]
    class doSelectAllText : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
                if (content != null && content is TextViewContent)
                {
                    TextViewContent textView = content as TextViewContent;
                    // Select All needs at least one character, so an empty document leaves it
                    // disabled.
                    return textView.TextLength > 0;
                }
                else
                    return false;
            }
        }

        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                textView.SelectAll();
            }
        }

    }
    [CommandUsageAttribute("字体设置")]
    class doSetTextFont : AbstractMenuCommand
    {
        public override bool IsEnabled
        {
            get
            {
                IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
                if (content != null && content is TextViewContent)
                {
                    // Font settings apply to the whole text, so any active text view enables them
                    // whatever its content.
                    return true;
                }
                else
                    return false;
            }
        }

        public override void Run()
        {
            IViewContent content = WorkbenchSingleton.Workbench.ActiveViewContent;
            if (content != null && content is TextViewContent)
            {
                TextViewContent textView = content as TextViewContent;
                // SetTextFont opens a modal font dialog; closing it with Cancel changes nothing.
                textView.SetTextFont();
            }
        }
    }

}
