/*
 * Contracts between the workbench and its content. WorkbenchWindow.ShowView shows an IViewContent
 * as a tab, and WorkbenchWindow.AddPad shows an IPadContent as a docked panel. AbstractViewContent
 * stores the file name and title and raises TitleChanged on every title assignment, so the tab
 * caption follows. Derived classes supply the control and raise Saved through OnSaved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExpressPlugin
{
    /// <summary>
    /// 视图：在工作台中以选项卡显示，选项卡标题为视图的Title
    /// </summary>
    public interface IViewContent
    {
        Control ViewContentControl { get; }
        string FileName { get; set; }
        string Title { get; set; }
        event EventHandler TitleChanged;
    }

    /// <summary>
    /// 视图的基类
    /// </summary>
    public abstract class AbstractViewContent : IViewContent
    {
        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        string fileName = null;
        string title = "未命名";

        public AbstractViewContent()
        {
        }

        public AbstractViewContent(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// 修改标题时通知工作台更新选项卡
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                // Raised on every assignment, even when the new value equals the old one.
                title = value;
                if (TitleChanged != null)
                {
                    TitleChanged(this, EventArgs.Empty);
                }
            }
        }

        public abstract Control ViewContentControl { get; }

        public event EventHandler TitleChanged;

        public event EventHandler<SaveEventArgs> Saved;

        /// <summary>
        /// Derived classes call this after a save attempt; Successful tells listeners whether it
        /// worked.
        /// </summary>
        protected virtual void OnSaved(SaveEventArgs e)
        {
            if (Saved != null)
            {
                Saved(this, e);
            }
        }
    }

    /// <summary>
    /// 保存事件的参数
    /// </summary>
    public class SaveEventArgs : EventArgs
    {
        bool successful;

        public SaveEventArgs(bool successful)
        {
            this.successful = successful;
        }

        public bool Successful
        {
            get
            {
                return successful;
            }
        }
    }

    /// <summary>
    /// 面板：按DockState停靠在工作台中，标题栏显示Title及关闭按钮
    /// </summary>
    public interface IPadContent
    {
        string Title { get; set; }
        Icon Icon { get; set; }
        ImageList ImageList { get; }
        int ImageIndex { get; }
        Control PadControl { get; }
        /// <summary>
        /// AddPad reads this, MiniSize, IsShowBar and IsShowClose once when the pad is added; later
        /// changes do not move, resize or restyle the panel.
        /// </summary>
        DockStyle DockState { get; set; }
        Size MiniSize { get; }
        string[] Shortcut { get; set; }
        bool IsShowBar { get; set; }
        bool IsShowClose { get; set; }
        void RedrawContent();
        event EventHandler TitleChanged;
        event EventHandler IconChanged;
    }
}
