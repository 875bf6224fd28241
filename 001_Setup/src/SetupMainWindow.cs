/*
 * Main installer window used when the configuration lists more than one application. It shows the
 * configuration title and remark, turns each InstallApp into a clickable link whose Tag carries
 * the app, and the click and hover handlers read that Tag. Clicking a link either runs the app's
 * own setup program and waits for it, or opens a modal SetupForm; hovering shows the app's
 * description in the text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Forms;
using System.IO;
using System.Diagnostics;

namespace Setup
{
	/// <summary>
	/// 应用安装程序主界面
	/// </summary>
	public class SetupMainWindow : DotNetMagicForm
	{
        /// <summary>
        /// Set once in the constructor; the handlers read its Remark and AppList.
        /// </summary>
        private InstallConfig installConfigXml = null;

		private System.ComponentModel.IContainer components;
		private Panel panelBottom;
		private Button btnCancel;
		private Button btnHelp;
		private Panel windowPanel;
		private Panel panelMiddle;
		private LinkLabel appLink;
		private GroupBox groupBox1;
		private RichTextBox richTextDesc;
		private Panel panelTop;
		private Label lblTitle;
        private Sunisoft.IrisSkin.SkinEngine skinEngine;
        /// <summary>
        /// Skin file expected in the executable's folder; it is handed to the skin engine at the
        /// end of the constructor.
        /// </summary>
        private string skinFile = Application.StartupPath + Path.DirectorySeparatorChar + "MP10.ssk";

		/// <summary>
		/// 类构造函数
		/// </summary>
        public SetupMainWindow(InstallConfig config)
		{
			// InitializeComponent must run first because InitializeMainWindow writes to the
			// controls it creates.
			InitializeComponent();
            installConfigXml = config;
            this.Text = installConfigXml.Title;                
            InitializeMainWindow();
            skinEngine.SkinAllForm = true;
            skinEngine.SkinFile = skinFile;
		}

		/// <summary>
		/// 方法说明：初始化窗口
		/// </summary>
        private void InitializeMainWindow()
        {
            lblTitle.Text = installConfigXml.Title;
            richTextDesc.Text = installConfigXml.Remark;
            // Index 0 is read without a check, so the configuration must hold at least one app;
            // the designer's appLink is reused for it instead of a new label.
            InstallApp app = installConfigXml.AppList[0];
            appLink.Text=app.AppName;
            appLink.Tag = app;
            appLink.Enabled = app.IsEnable;
             
            appLink.LinkClicked += new LinkLabelLinkClickedEventHandler(autoLink_LinkClicked);
            appLink.MouseHover += new EventHandler(autoLink_MouseHover);
            appLink.Focus();

            // Each further link sits 40 pixels below the previous one in the same column: with
            // appLink at Y 70, app 1 goes to 110 and app 2 to 150.
            int interval = 40;
            for (int i = 1; i < installConfigXml.AppList.Count; i++)
            {
                InstallApp other = installConfigXml.AppList[i];
                LinkLabel otherLink = new LinkLabel();
                otherLink.AutoSize = true;
                otherLink.AutoEllipsis = false;
                otherLink.TabIndex = 15 + i;
                otherLink.Text = other.AppName;
                otherLink.Enabled = other.IsEnable;
                otherLink.Font = new System.Drawing.Font("楷体_GB2312", 12.50F, System.Drawing.FontStyle.Bold);
                otherLink.LinkColor = System.Drawing.Color.DarkOrange;
                otherLink.LinkBehavior = LinkBehavior.NeverUnderline;
                otherLink.Tag = other;
                otherLink.Location = new Point(appLink.Location.X, appLink.Location.Y + interval * i);
                otherLink.LinkClicked += new LinkLabelLinkClickedEventHandler(autoLink_LinkClicked);
                otherLink.MouseHover += new EventHandler(autoLink_MouseHover);
                // Only these added links restore the remark on MouseLeave; the first link's
                // description stays shown until another link is hovered.
                otherLink.MouseLeave += new EventHandler(autoLink_MouseLeave);
                this.panelMiddle.Controls.Add(otherLink);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void autoLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sender is LinkLabel)
            {
                LinkLabel link = (LinkLabel)sender; 
                InstallApp app = link.Tag as InstallApp;
                if (app == null)
                {
                    return;
                }

                // A non-blank ExePath launches that program instead of SetupForm; both paths block
                // until the program or dialog ends, and the link is then marked visited either
                // way.
                if (!app.ExePath.Trim().Equals(""))
                {
                    RunExe(app.ExePath);
                }
                else {
                    SetupForm setupForm = new SetupForm(app);
                    setupForm.ShowDialog();
                }
                link.LinkVisited = true;
            }
        }

        //执行应用安装
        private void RunExe(string exepath) {
            // File.Exists resolves a relative path against the current directory and returns false
            // for a missing or empty path, so the user gets this message instead of an exception.
            if (!File.Exists(exepath))
            {
                MessageBox.Show("未能找到指定的安装文件，无法启动安装程序。", "安装文件缺失", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = exepath;
                myProcess.Start();
                // WaitForExit holds the UI thread, so this window does not respond until the
                // started program exits.
                myProcess.WaitForExit();
                myProcess.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show("安装程序发生异常：" + exp.Message, "发生异常", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        private void autoLink_MouseHover(object sender, EventArgs e)
        {
            if (sender is LinkLabel)
            {
                LinkLabel link = (LinkLabel)sender;
                InstallApp app = link.Tag as InstallApp;
                if (app == null)
                {
                    return;
                }
                // Replaces the text box content with the hovered app's description; an app with no
                // description leaves it empty.
                this.richTextDesc.Text = app.Description;
            }
        }

        private void autoLink_MouseLeave(object sender, EventArgs e)
        {
            this.richTextDesc.Text = installConfigXml.Remark;
        }
		#region	NetMagicForm
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#endregion
		#region	Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.windowPanel = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.richTextDesc = new System.Windows.Forms.RichTextBox();
            this.appLink = new System.Windows.Forms.LinkLabel();
            this.skinEngine = new Sunisoft.IrisSkin.SkinEngine(((System.ComponentModel.Component)(this)));
            this.panelBottom.SuspendLayout();
            this.windowPanel.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnHelp);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 333);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(545, 43);
            this.panelBottom.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(442, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "退出";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(343, 11);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 35;
            this.btnHelp.Text = "帮助";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // windowPanel
            // 
            this.windowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.windowPanel.Controls.Add(this.panelTop);
            this.windowPanel.Controls.Add(this.panelBottom);
            this.windowPanel.Controls.Add(this.panelMiddle);
            this.windowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowPanel.Location = new System.Drawing.Point(0, 0);
            this.windowPanel.Name = "windowPanel";
            this.windowPanel.Size = new System.Drawing.Size(547, 378);
            this.windowPanel.TabIndex = 1;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelTop.Controls.Add(this.lblTitle);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(545, 49);
            this.panelTop.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(84, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(205, 19);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "SuperMap GIS解决方案";
            // 
            // panelMiddle
            // 
            this.panelMiddle.BackColor = System.Drawing.SystemColors.Window;
            this.panelMiddle.Controls.Add(this.groupBox1);
            this.panelMiddle.Controls.Add(this.appLink);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddle.Location = new System.Drawing.Point(0, 0);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(545, 376);
            this.panelMiddle.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.richTextDesc);
            this.groupBox1.Location = new System.Drawing.Point(-1, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(247, 297);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // richTextDesc
            // 
            this.richTextDesc.BackColor = System.Drawing.SystemColors.Window;
            this.richTextDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextDesc.Location = new System.Drawing.Point(1, 33);
            this.richTextDesc.Name = "richTextDesc";
            this.richTextDesc.ReadOnly = true;
            this.richTextDesc.Size = new System.Drawing.Size(246, 264);
            this.richTextDesc.TabIndex = 10;
            this.richTextDesc.TabStop = false;
            this.richTextDesc.Text = "";
            // 
            // appLink
            // 
            this.appLink.ActiveLinkColor = System.Drawing.Color.Red;
            this.appLink.AutoSize = true;
            this.appLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.appLink.Font = new System.Drawing.Font("楷体_GB2312", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.appLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.appLink.LinkColor = System.Drawing.Color.DarkOrange;
            this.appLink.Location = new System.Drawing.Point(252, 70);
            this.appLink.Name = "appLink";
            this.appLink.Size = new System.Drawing.Size(85, 16);
            this.appLink.TabIndex = 13;
            this.appLink.TabStop = true;
            this.appLink.Text = "安装程序1";
            // 
            // skinEngine
            // 
            this.skinEngine.SerialNumber = "";
            this.skinEngine.SkinFile = null;
            // 
            // SetupMainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(547, 378);
            this.Controls.Add(this.windowPanel);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupMainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "安装主界面";
            this.panelBottom.ResumeLayout(false);
            this.windowPanel.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddle.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
