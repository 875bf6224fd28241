/*
 * Dialog with the message as its caption and, in a read-only scrolling text box, the message, a
 * blank line and the exception's full ToString text; Close is also the Enter key's accept button.
 */
using System;
using System.Windows.Forms;

namespace ExpressPlugin
{
    /// <summary>
    /// 异常窗口：标题为提示信息，显示异常内容
    /// </summary>
    public class ExceptionBox : Form
    {
        private TextBox textException;
        private Button buttonClose;

        public ExceptionBox(Exception exception, string message, bool mustTerminate)
        {
            InitializeComponent();
            Text = message;
            textException.Text = message + Environment.NewLine + Environment.NewLine + exception.ToString();
        }

        private void InitializeComponent()
        {
            this.textException = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textException
            // 
            this.textException.Location = new System.Drawing.Point(12, 12);
            this.textException.Multiline = true;
            this.textException.Name = "textException";
            this.textException.ReadOnly = true;
            this.textException.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textException.Size = new System.Drawing.Size(468, 250);
            this.textException.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(405, 272);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ExceptionBox
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 307);
            this.Controls.Add(this.textException);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
