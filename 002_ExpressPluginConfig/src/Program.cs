using System;
using System.Windows.Forms;

namespace ExpressPluginConfig
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点，加载程序所在目录的默认配置文件
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmWorkbenchConfig());
        }
    }
}
