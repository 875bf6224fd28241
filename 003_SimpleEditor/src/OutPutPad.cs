/*
 * A dockable output panel: a read-only rich text box that commands write timestamped status lines
 * into, with a right-click menu to clear, copy, save or restyle the text. It exposes the pad
 * settings the workbench reads through its properties, and raises TitleChanged and IconChanged
 * when those two values are set. Text enters through AddOutputMsg, which appends, or SetMessage,
 * which replaces. Every text change re-evaluates which menu items are enabled, while selection
 * changes enable or disable the copy item.
 */
namespace SimpleEditor {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.IO;
    using System.Text;

    using ExpressPlugin;
    using SimpleEditor.Properties;
    
    public partial class OutPutPad : UserControl, ExpressPlugin.IPadContent
	{
		/// <summary>
		/// Backing store for Title; the setter also copies the value to this control's Text.
		/// </summary>
		string title;
		Icon  icon;
        /// <summary>
        /// No code in this class assigns imgList or imgIndex after their initialisers, and
        /// ImageList and ImageIndex have no setters, so they report null and 0.
        /// </summary>
        ImageList imgList = null;
        int imgIndex = 0;
        string[] shortcut = null;
        /// <summary>
        /// Docking side reported to the host; it starts at Bottom and can be changed through
        /// DockState.
        /// </summary>
        DockStyle dockState = DockStyle.Bottom;
        bool showBar = true;
        bool showClose = true;

        private RichTextBox outputBox;
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem itemClear;
        private ToolStripMenuItem itemCopy;
        private ToolStripSeparator itemSeparator;
        private ToolStripMenuItem itemSave;
        private ToolStripMenuItem itemFontSet;
        private FontDialog fontDialog;

		public OutPutPad()
		{
			InitializeComponent();

            // Set after InitializeComponent so the controls exist; the setter raises TitleChanged,
            // which cannot have subscribers yet inside the constructor.
            Title = "输出";
		}

        /// <summary>
        /// 输出文本到输出面板
        /// </summary>
        /// <param name="msg"></param>
        public void AddOutputMsg(string msg)
        {
            // Null or empty input is dropped, and so is whitespace-only input, so blank lines
            // never receive a timestamp.
            if (string.IsNullOrEmpty(msg))
                return;
            if (msg.Trim().Equals("") || msg.Trim().Equals("\n"))
                return;
            // Each line is prefixed with the current local time in the culture's default format,
            // e.g. "abc" becomes "[<time>] abc" followed by a newline.
            string now = "[" + DateTime.Now.ToString() + "] ";
            // A newline is added only when missing, so "abc\n" and "abc" both end in exactly one
            // line break.
            if (msg.EndsWith("\n"))
            {
                outputBox.AppendText(now + msg);
            }
            else
                outputBox.AppendText(now + msg + "\n");
            // Focusing and selecting the box before ScrollToCaret lets the view follow the caret
            // after the append.
            outputBox.Focus();
            outputBox.Select();
            outputBox.ScrollToCaret();
            
        }

        /// <summary>
        /// Replaces the whole contents without a timestamp; null becomes an empty string, and the
        /// assignment raises TextChanged, which updates the menu items.
        /// </summary>
        public void SetMessage(string msg)
        {
            if (string.IsNullOrEmpty(msg))
                msg = "";
            outputBox.Text = msg;
        }

	
		#region IPadContent interface implementation
		public string Title {
			get {
				return title;
			}
			set {
				title = value;
                // PadControl is this control, so the title also becomes the UserControl's Text.
                PadControl.Text = value;
				OnTitleChanged(EventArgs.Empty);
			}
		}
		
		public Icon Icon {
			get {
				return icon;
			}
			set {
				icon = value;
				OnIconChanged(EventArgs.Empty);
			}
		}

        public ImageList ImageList
        {
            get
            {
                return imgList;
            }
        }

        public int ImageIndex
        {
            get
            {
                return imgIndex;
            }
        }

        public Control PadControl
        {
            get
            {
                return this;
            }
        }

        public DockStyle DockState
        {
            get
            {
                return dockState;
            }
            set
            {
                dockState = value;
            }
        }

        public Size MiniSize
        {
            get
            {
                // A fixed minimum size of 300 by 300, whatever the content.
                return new Size(300, 300); 
            }
        }

        public string[] Shortcut
        {
            get
            {
                return shortcut;
            }
            set
            {
                shortcut = value;
            }
        }

        public bool IsShowBar
        {
            get
            {
                return showBar;
            }
            set
            {
                showBar = value;
            }
        }

        public bool IsShowClose
        {
            get
            {
                return showClose;
            }
            set
            {
                showClose = value;
            }
        }

        public void RedrawContent()
        {
        }
		
		public event EventHandler TitleChanged;
		
		protected virtual void OnTitleChanged(EventArgs e)
		{
			// The null check skips raising the event when nothing has subscribed.
			if (TitleChanged != null) {
				TitleChanged(this, e);
			}
		}
		
		public event EventHandler IconChanged;

		protected virtual void OnIconChanged(EventArgs e)
		{
			if (IconChanged != null) {
				IconChanged(this, e);
			}
		}
		
		#endregion

        public void BringPadToFront()
        {
            this.BringToFront();
        }
        public void Clear()
        {
            outputBox.Clear();
        }


        /// <summary>
        /// Same effect as the public Clear method; clearing raises TextChanged, which disables
        /// Clear and Save again.
        /// </summary>
        private void itemClear_Click(object sender, EventArgs e)
        {
            outputBox.Clear();
        }

        private void itemCopy_Click(object sender, EventArgs e)
        {
            // Copies only the selection and does nothing when nothing is selected, the same state
            // in which outputBox_SelectionChanged disables this item.
            string text = outputBox.SelectedText;
            if (string.IsNullOrEmpty(text))
                return;
            System.Windows.Forms.Clipboard.SetDataObject(text);
        }

        private void outputBox_TextChanged(object sender, EventArgs e)
        {
            string text = outputBox.Text;
            // Clear and Save stay enabled only while the box holds non-whitespace text; text such
            // as "  \n" disables both.
            if ((string.IsNullOrEmpty(text)) || (text.Trim().Length < 1))
            {
                itemClear.Enabled = false;
                itemSave.Enabled = false;
            }
            else
            {
                itemClear.Enabled = true;
                itemSave.Enabled = true;
            }
        }

        private void outputBox_SelectionChanged(object sender, EventArgs e)
        {
            string text = outputBox.SelectedText;
            if (string.IsNullOrEmpty(text))
                itemCopy.Enabled = false;
            else
                itemCopy.Enabled = true;
        }

        /// <summary>
        /// The dialog appends .txt when the user types a name without an extension, and a cancelled
        /// dialog writes nothing.
        /// </summary>
        private void itemSave_Click(object sender, EventArgs e)
        {
           SaveFileDialog dlg = new SaveFileDialog();
           dlg.AddExtension = true;
           dlg.DefaultExt = "txt";
           dlg.Filter = "文本文件(*.txt)|*.txt";
           DialogResult dr = dlg.ShowDialog();
           if (dr == DialogResult.OK)
           {
               string fileName = dlg.FileName;
               // Only the characters are written, so the font and colour chosen below are not
               // stored in the file.
               File.WriteAllText(fileName, outputBox.Text, Encoding.Default);
           }
        }

        /// <summary>
        /// The dialog shows a colour picker; on OK both font and colour apply to the whole box, and
        /// Cancel leaves them unchanged.
        /// </summary>
        private void itemFontSet_Click(object sender, EventArgs e)
        {
            fontDialog.ShowColor = true;
            DialogResult dr = fontDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                outputBox.Font = fontDialog.Font;
                outputBox.ForeColor = fontDialog.Color;
            }
        }
		
	}
}
