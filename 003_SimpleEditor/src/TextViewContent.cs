/*
 * A document view that edits plain text in a RichTextBox: it loads a file with the system default
 * encoding, writes it back through save or save-as, and exposes clipboard, selection and font
 * operations that the menu commands call on the active view. Right-clicks in the box open a
 * context menu registered under a fixed name.
 */
using System.Windows.Forms;
using System.IO;
using System.Text;

using ExpressPlugin;
namespace SimpleEditor
{
    /// <summary>
    /// 文本编辑视图
    /// </summary>
    internal class TextViewContent : AbstractViewContent
    {
        private RichTextBox richTextBox = new RichTextBox();
        /// <summary>
        /// Name of the context menu that MenuService looks up on a right-click.
        /// </summary>
        private string ContextMenuName = "TextContextMenu";
        public TextViewContent()
            : base()
        {
            // Both constructors attach the right-click handler, so a view made either way gets the
            // context menu.
            richTextBox.MouseDown += new MouseEventHandler(richTextBox_MouseDown);

        }
        public TextViewContent(string fileName)
            : base(fileName)
        {
            FileName = fileName;
            Title = System.IO.Path.GetFileName(fileName);
            // A path that does not exist yet still names the view and leaves the box empty;
            // SaveFile then shows its dialog because the file is not on disk.
            if (File.Exists(fileName))
            {
                StreamReader reader = new StreamReader(fileName, Encoding.Default);
                string fileContent = reader.ReadToEnd();
                reader.Close();
                richTextBox.Text = fileContent;
            }
            richTextBox.MouseDown += new MouseEventHandler(richTextBox_MouseDown);
        }

        void richTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Coordinates are relative to the rich text box, which ViewContentControl returns
                // as the menu's anchor.
                MenuService.ShowContextMenu(this, ContextMenuName, ViewContentControl, e.X, e.Y);
            }
        }
        /// <summary>
        /// 保存文件
        /// </summary>
        public bool SaveFile()
        {
            // An existing file is overwritten in place without a dialog and reports success; only
            // the dialog branch raises OnSaved.
            if (File.Exists(FileName))
            {
                // Mono's RichTextBox.SaveFile writes PlainText as ASCII, so Chinese becomes "?".
                // Encoding.Default is what the view reads with, and the ANSI code page on .NET Framework.
                File.WriteAllText(FileName, richTextBox.Text, Encoding.Default);
                return true;
            }
            else
            {
                SaveFileDialog saveF = new SaveFileDialog();
                saveF.AddExtension = true;
                saveF.Filter = "文本文件(*.txt,*.log,*.cs) | *.txt; *.log; *.cs";
                DialogResult dr = saveF.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    string fileName = saveF.FileName;
                    // The chosen path replaces FileName and Title, so later saves of this view go
                    // straight to that file.
                    FileName = fileName;
                    Title = System.IO.Path.GetFileName(fileName);
                    File.WriteAllText(fileName, richTextBox.Text, Encoding.Default);
                    OnSaved(new SaveEventArgs(true));
                }
                return dr == DialogResult.OK;
            }
            
        }

        /// <summary>
        /// 另存为文件
        /// </summary>
        public bool SaveAs()
        {
            // Always asks for a path, even when the view already has one, and returns false on
            // cancel, leaving FileName and Title unchanged.
            SaveFileDialog saveF = new SaveFileDialog();
            saveF.AddExtension = true;
            saveF.Filter = "文本文件(*.txt,*.log,*.cs) | *.txt; *.log; *.cs";
            DialogResult dr = saveF.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fileName = saveF.FileName;
                FileName = fileName;
                Title = System.IO.Path.GetFileName(fileName);
                File.WriteAllText(fileName, richTextBox.Text, Encoding.Default);
            }
            return dr == DialogResult.OK;
        }

        public long TextLength
        {
            get
            {
                return richTextBox.TextLength;
            }
        }
        public string SelectedText
        {
            get { return richTextBox.SelectedText; }
        }
        public void CopyText()
        {
            richTextBox.Copy();
        }
        public void CutText()
        {
            richTextBox.Cut();
        }
        public void PasteText()
        {
            IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            // Only Unicode text is pasted, replacing the current selection or inserting at the
            // caret; other clipboard formats are ignored.
            if (iData.GetDataPresent(DataFormats.UnicodeText))
            {
                string clipContent = (string)iData.GetData(DataFormats.UnicodeText);
                richTextBox.SelectedText = clipContent;
            }
        }
        public void DeleteText()
        {
            // Assigning an empty string removes the selection; with nothing selected the text
            // stays unchanged.
            richTextBox.SelectedText = "";
        }
        public void SelectAll()
        {
            richTextBox.SelectAll();
        }
        /// <summary>
        /// 文本字体设置
        /// </summary>
        public void SetTextFont()
        {
            // A new dialog each time, so it opens with its own default settings rather than the
            // current font; on OK font and colour apply to the whole box.
            FontDialog fontDialog = new FontDialog();
            fontDialog.ShowColor = true;
            DialogResult dr = fontDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                richTextBox.Font = fontDialog.Font;
                richTextBox.ForeColor = fontDialog.Color;
            }
        }
        public override Control ViewContentControl
        {
            get
            {
                return richTextBox;
            }
        }
    }
}
