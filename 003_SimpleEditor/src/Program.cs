/*
 * Application entry point: it loads the add-in configuration, optionally shows a splash screen,
 * and starts the workbench, closing the splash once the workbench reports it has been created. Any
 * exception escaping startup is logged and shown in an error window.
 */
using System;
using System.Windows.Forms;

using ExpressPlugin;
using SimpleEditor.Properties;

namespace SimpleEditor
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            bool nologo = false;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // The add-in configuration is loaded first because its Name and Version form the
                // splash caption.
                AddIn addin = AddIn.GetInstance();
                addin.LoadFromFile(AddIn.DefaultConfigXml);

                SplashScreenForm.SetCommandLineArgs(args);
                string[] parameterList = SplashScreenForm.GetParameterList();
                for (int i = 0; i < parameterList.Length; i++)
                {
                    string parameter = parameterList[i];
                    // The nologo parameter, matched case-insensitively, suppresses the splash
                    // screen.
                    if (String.Equals(parameter, "nologo", StringComparison.OrdinalIgnoreCase))
                        nologo = true;
                }
                if (!nologo)
                {
                    string caption = addin.Name + " [" + addin.Version + "] ";
                    // A blank add-in name falls back to the splash screen without a caption.
                    if (!addin.Name.Trim().Equals(""))
                        SplashScreenForm.ShowSplashScreen(caption);
                    else
                        SplashScreenForm.ShowSplashScreen();
                }
                RunApplication(args);
            }
            catch (Exception ex)
            {
                HandleMainException(ex);
            }
            finally
            {
                // Cleans up a splash that is still open, such as when startup threw before
                // CloseSplashScreen ran.
                if (SplashScreenForm.SplashScreen != null)
                {
                    SplashScreenForm.SplashScreen.Dispose();
                }
            }
        }

        static void RunApplication(string[] args)
        {
            LoggingService.Info("系统启动...");
            LoggingService.Info("读取资源...");
            ResourceService.LoadImageResources();
            
            // The handler is attached before InitializeWorkbench so the creation event cannot fire
            // unobserved.
            WorkbenchSingleton.WorkbenchCreated += new EventHandler(CloseSplashScreen);

            WorkbenchSingleton.InitializeWorkbench();
        }

        static void CloseSplashScreen(object sender, EventArgs e)
        {
            LoggingService.Info("系统初始化完成.");
            if (SplashScreenForm.SplashScreen != null)
            {
                // Dispose is queued through BeginInvoke onto the splash form's own thread, and the
                // field is cleared so the finally block in Main does not dispose it again.
                SplashScreenForm.SplashScreen.BeginInvoke(new MethodInvoker(SplashScreenForm.SplashScreen.Dispose));
                SplashScreenForm.SplashScreen = null;
            }
        }

        static void HandleMainException(Exception ex)
        {
            LoggingService.Fatal("严重错误：" + ex);
            try
            {
                // Application.Run gives the error box a message loop so it stays open until the
                // user closes it; if that call throws, a plain MessageBox shows the exception
                // text.
                Application.Run(new ExceptionBox(ex, "加载系统时发生异常，被迫退出。", true));
            }
            catch
            {
                // this handler may not work because WF has crashed
                MessageBox.Show(ex.ToString(), "发生异常--错误报告窗口已无法使用");
            }
        }
    }
}
