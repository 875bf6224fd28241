/*
 * Entry point: loads InstallConfig.xml from the executable's folder and chooses the first window
 * by the number of applications found. None shows an error message, exactly one opens SetupForm
 * for that app directly, and two or more open SetupMainWindow listing them all.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Setup
{
    static class Program
    {
        //全局变量
        private static InstallConfig installConfigXml = InstallConfig.GetInstance();
        /// <summary>
        /// Built from the startup folder rather than the current directory, so the file is found
        /// beside the executable wherever the program is launched from.
        /// </summary>
        private static string defaultXml = Application.StartupPath + Path.DirectorySeparatorChar + "InstallConfig.xml";
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception thrown while loading the file or by Application.Run is reported in a
            // message box, after which Main returns and the program ends.
            try
            {
                if (installConfigXml.LoadFromFile(defaultXml))
                {
                    if (installConfigXml.AppList.Count == 0)                   
                    {
                        MessageBox.Show("未找到有效的应用安装信息，无法启动安装界面！");
                        Application.Exit();
                        return;
                    }
                    else if (installConfigXml.AppList.Count == 1)
                    {
                        InstallApp app = installConfigXml.AppList[0];
                        Application.Run(new SetupForm(app));
                    }
                    else
                    {
                        Application.Run(new SetupMainWindow(installConfigXml));
                    }
                }
                else
                {
                    MessageBox.Show("配置文件加载失败，无法启动安装界面！");
                    Application.Exit();
                }
            }catch(Exception exp){
                MessageBox.Show("安装程序发生异常："+exp.Message, "发生异常", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
