/*
 * Borderless splash window with a centred caption, plus static storage for the command-line
 * arguments. ShowSplashScreen keeps the new form in SplashScreen so other code can close it later.
 * SetCommandLineArgs must be called before GetParameterList can see any switches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExpressPlugin
{
    /// <summary>
    /// 启动画面，并保存命令行参数
    /// </summary>
    public class SplashScreenForm : Form
    {
        /// <summary>
        /// 正在显示的启动画面，没有时为null
        /// </summary>
        public static SplashScreenForm SplashScreen = null;

        private static string[] commandLineArgs = new string[0];

        private Label labelCaption;

        public SplashScreenForm(string caption)
        {
            InitializeComponent();
            Text = caption;
            labelCaption.Text = caption;
        }

        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCaption.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(400, 200);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplashScreenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.labelCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreenForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        public static void SetCommandLineArgs(string[] args)
        {
            commandLineArgs = args;
        }

        /// <summary>
        /// 命令行中以/或-开头的开关，不含开头的字符
        /// </summary>
        public static string[] GetParameterList()
        {
            List<string> parameters = new List<string>();
            foreach (string arg in commandLineArgs)
            {
                if (arg.StartsWith("/") || arg.StartsWith("-"))
                {
                    // Strips only the first character: /debug and -debug both give debug, --x
                    // gives -x and a lone - gives an empty string.
                    parameters.Add(arg.Substring(1));
                }
            }
            return parameters.ToArray();
        }

        public static void ShowSplashScreen()
        {
            ShowSplashScreen("");
        }

        /// <summary>
        /// 方法描述：创建并显示启动画面（非模态），工作台创建完成后由程序关闭
        /// </summary>
        public static void ShowSplashScreen(string caption)
        {
            // A second call replaces the reference without closing the earlier form.
            SplashScreen = new SplashScreenForm(caption);
            SplashScreen.Show();
            // Processes pending messages so the form paints before the caller goes on with startup
            // work on the same thread.
            Application.DoEvents();
        }
    }
}
