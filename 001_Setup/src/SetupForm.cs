/*
 * Runs a five-page installer wizard (welcome, license, target folder, install, finish) driven by
 * an InstallApp configuration. The constructor and InitializeWindow fold the configuration into
 * the defaults for the data package, the target folder and the license. The Next and page-enter
 * handlers check the folder and, on the install page, call ToInstall synchronously on the UI
 * thread. ToInstall extracts the zip package into targetFolder, then applies the copy rules, COM
 * registrations, commands and shortcuts in that order, expanding $dir against the chosen folder
 * (and $appdata in the first three). The progress bar is a timer animation, paused around every
 * blocking dialog or command, that moves to the finish page on its twentieth tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using System.Diagnostics;
using IWshRuntimeLibrary;
using File = System.IO.File;

namespace Setup
{
    /// <summary>
    /// 安装界面静态类。
    /// </summary>
    public class SetupForm : Crownwood.DotNetMagic.Forms.WizardDialog
    {
        /// <summary>
        /// Source of every list the install steps walk (copyList, comList, cmdList, deskList,
        /// programList) and of the defaults; InitializeWindow may set IsLicense to false on this
        /// same object, so later readers see the changed flag.
        /// </summary>
        private InstallApp appConfig;
        
        /// <summary>
        /// 默认许可文件
        /// </summary>
        private string LicenseFilePath = Application.StartupPath + Path.DirectorySeparatorChar + "license.txt";
        /// <summary>
        /// 默认数据文件
        /// </summary>
        private string installDataFile = Application.StartupPath + Path.DirectorySeparatorChar + "data.zip";

        /// <summary>
        /// 默认安装目录
        /// </summary>
        private string targetFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\SuperMap\\";
        /// <summary>
        /// 默认通用数据目录
        /// </summary>
        private string appdatadirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// 进度条
        /// </summary>
        private int installCount;
        /// <summary>
        /// 安装进度定时器
        /// </summary>
        private System.Windows.Forms.Timer installTimer;

        #region Constructors & Ddispose

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="appConfigXml"></param>
        public SetupForm(InstallApp appConfigXml)
        {
            InitializeComponent();

            // Makes Enter trigger Next; OnWizardPageEnter sets this again on every page.
            this.AcceptButton = this.WizardControlField.NextButton;
            this.WizardControlField.NextButton.Select();
            this.appConfig = appConfigXml;

            // Must run after appConfig is assigned, because it reads the configuration.
            InitializeWindow();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeWindow()
        {
            this.Text = appConfig.AppName + " 安装向导";
            this.lblWelcome.Text = "向导将指引您完成 " + appConfig.AppName + " 的安装。";
            this.finishPage.SubTitle = appConfig.AppName + " 已经安装完成，点击[完成]关闭向导。";

            // The configured package is used only if it exists on disk; otherwise data.zip beside
            // the executable stays in place, and its existence is checked again on the install
            // page.
            if ((!string.IsNullOrEmpty(appConfig.DataFile)) && File.Exists(appConfig.DataFile))
            {
                this.installDataFile = appConfig.DataFile;
            }

            // Any non-empty value replaces the Program Files default; it is not checked here, only
            // when Next is pressed on the folder page.
            if (!string.IsNullOrEmpty(appConfig.DefaultFolder))
            {
                this.targetFolder = appConfig.DefaultFolder;
            }

            // License resolution: an existing configured file wins. Otherwise the license.txt
            // beside the executable is kept if present. If neither exists the license page is
            // switched off, so the license page never shows an empty text.
            if (appConfig.IsLicense)
            {
                if (File.Exists(appConfig.LicenseFile))
                {
                    this.LicenseFilePath = appConfig.LicenseFile;
                }
                else
                {
                    if (!File.Exists(LicenseFilePath))
                    {
                        //许可文件设置错误，应该不许可证文件
                        appConfig.IsLicense = false;
                    }
                }
            }
        }
           
        #endregion

        #region Events & Overrides

        protected override void OnNextClick(object sender, CancelEventArgs e)
        {
            // The current page is resolved through the selected index so it can be compared by
            // reference with the designer's page fields.
            int pageNo = base.WizardControlProperty.SelectedIndex;
            Crownwood.DotNetMagic.Controls.WizardPage currentpage = base.WizardControlProperty.WizardPages[pageNo];
            if (currentpage == selectPathPage)
            {
                //判断目标文件夹是否存在或合法，根目录不合法
                DirectoryInfo destdirInfo = null;
                // A missing folder is created at once; a name that cannot be created cancels the
                // move to the install page.
                if (!System.IO.Directory.Exists(targetFolder))
                {
                    try
                    {
                        // Replaces the typed text with the full path the system resolved, so later
                        // $dir expansion works on an absolute path.
                        destdirInfo = System.IO.Directory.CreateDirectory(targetFolder);
                        targetFolder = destdirInfo.FullName;
                    }
                    catch
                    {
                        MessageBox.Show(this, "请指定合法的安装路径！", "创建文件夹", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Cancelling keeps the wizard on the folder page so the user can correct
                        // the path.
                        e.Cancel = true;
                    }
                }
                else
                {
                    destdirInfo = new DirectoryInfo(targetFolder);
                    // A bare drive root such as "D:\" is not used directly. The path becomes root
                    // + "\SuperMap" plus the last segment of DefaultFolder.
                    if (destdirInfo.Root.FullName == destdirInfo.FullName)
                    {
                        string usertargetFolder = targetFolder + "\\SuperMap";
                        
                        string appandcompanyname = "";
                        string defaultPath = appConfig.DefaultFolder;
                        int indexpath = -1;
                        // Strips trailing separators and finds the last one still present.
                        // Example: "C:\Program Files\SuperMap\D-Checker\" loses its final "\" on
                        // the second pass, and the loop stops at the separator before "D-Checker".
                        // An empty DefaultFolder gives -1 and just root + "\SuperMap".
                        do
                        {
                            if (indexpath != -1)
                            {
                                defaultPath = defaultPath.Remove(indexpath);
                            }

                            indexpath = defaultPath.LastIndexOf(Path.DirectorySeparatorChar);
                        }
                        while (indexpath == defaultPath.Length - 1 && indexpath != -1);

                        // Substring keeps the leading separator, so the segment is "\D-Checker" in
                        // the example above.
                        if (indexpath >= 0)
                        {
                            appandcompanyname = defaultPath.Substring(indexpath);
                        }
                        
                        if (!string.IsNullOrEmpty(appandcompanyname))
                        {
                            usertargetFolder = usertargetFolder + "\\" + appandcompanyname;
                        }   

                        destdirInfo = new DirectoryInfo(usertargetFolder);
                    }

                    // In both the existing-folder and root cases, targetFolder takes the
                    // normalized full path; the root-derived folder is not created here.
                    targetFolder = destdirInfo.FullName;
                }
            }

            // The base handler receives the same event arguments, so a cancel set above reaches
            // it.
            base.OnNextClick(sender, e);
        }

        /// <summary>
        /// 重载向导控制进入窗体事件，实现各页的特殊控制
        /// </summary>
        /// <param name="wp">向导控制页</param>
        /// <param name="wc">向导控制窗口</param>
        protected override void OnWizardPageEnter(Crownwood.DotNetMagic.Controls.WizardPage wp, Crownwood.DotNetMagic.Controls.WizardControl wc)
        {
            // Restores Enter-to-Next on every page.
            this.AcceptButton = this.WizardControlField.NextButton;
            if (wp == licensePage)
            {
                //如果不需要显示许可证页，则直接进入下一步
                if (!appConfig.IsLicense)
                {
                    // Moves straight past the license page when no license is required; the lines
                    // below still run and set up the hidden page.
                    this.WizardControlField.NextButton.PerformClick();
                }

                //加载许可证文本
                radioAgree.Checked = true;

                // Encoding.Default reads the file in the system ANSI code page, so a license saved
                // in another encoding may not display correctly.
                if (File.Exists(LicenseFilePath))
                {
                    StreamReader streamFile = new StreamReader(@LicenseFilePath, System.Text.Encoding.Default);
                    string str = streamFile.ReadToEnd();
                    streamFile.Close();
                    txtLicense.Text = str;
                }
            }

            // Refilling the box also re-syncs targetFolder through TextChanged, and shows any path
            // adjusted by OnNextClick when the user comes back to this page.
            if (wp == selectPathPage)
            {
                txtInstallPath.Text = targetFolder;
                txtInstallPath.SelectAll();
            }

            if (wp == installPage)
            {
                // Application.Exit only asks the message loops to end, so the lines below still
                // run; ToInstall then finds the file missing and shows its own message.
                if (!File.Exists(installDataFile))
                {
                    MessageBox.Show(this, "安装向导未能找到数据包，将退出安装！", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }

                // With Next and Back hidden, the user can only wait or cancel once installation
                // starts.
                this.WizardControlField.ShowNextButton = Crownwood.DotNetMagic.Controls.Status.Hide;
                this.WizardControlField.ShowBackButton = Crownwood.DotNetMagic.Controls.Status.Hide;
                this.WizardControlField.ShowCancelButton = Crownwood.DotNetMagic.Controls.Status.Show;
                //强制安装页，无法退回
                this.installCount = 0;
                //展示进度条
                this.installTimer = new System.Windows.Forms.Timer();
                this.installTimer.Interval = 250;
                this.installTimer.Tick += new EventHandler(this.OnProgressTick);
                this.installTimer.Start();

                // Runs on the UI thread and blocks the window until every step has finished.
                ToInstall();
            }


            // Only Finish stays visible, so the wizard can only be closed from here.
            if (wp == finishPage)
            {
                this.WizardControlField.ShowFinishButton = Crownwood.DotNetMagic.Controls.Status.Show;
                this.WizardControlField.ShowNextButton = Crownwood.DotNetMagic.Controls.Status.Hide;
                this.WizardControlField.ShowBackButton = Crownwood.DotNetMagic.Controls.Status.Hide;
                this.WizardControlField.ShowCancelButton = Crownwood.DotNetMagic.Controls.Status.Hide;
            }

            base.OnWizardPageEnter(wp, wc);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnCancelClick(object sender, EventArgs e)
        {
            // Pauses the progress animation while the confirmation is open, so the timer cannot
            // move to the finish page behind the dialog.
            if (installTimer != null)
            {
                installTimer.Stop();
            }

            // Choosing No resumes the timer; choosing Yes hands over to the base cancel handling.
            DialogResult dr = MessageBox.Show(this, "安装未完成，确定要退出?", "取消安装", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dr == DialogResult.Yes)
            {
                base.OnCancelClick(sender, e);
            }
            else
            {
                if (installTimer != null)
                {
                    installTimer.Start();
                }
            }
        }

        /// <summary>
        /// Both radio buttons are wired to this handler, so Next follows whichever one is checked.
        /// </summary>
        private void radioDisagree_CheckedChanged(object sender, EventArgs e)
        {
            if (radioDisagree.Checked)
            {
                this.WizardControlField.NextButton.Enabled = false;
            }
            else
            {
                this.WizardControlField.NextButton.Enabled = true;
            }
        }
        
        #endregion   


        #region 安装过程

        /// <summary>
        /// 更新进度条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProgressTick(object sender, EventArgs e)
        {
            // Each 250 ms tick adds 5 to the bar: ticks 1 to 19 give 5 to 95. Tick 20, about five
            // seconds of running time, stops the timer and selects the last page (finishPage).
            installCount++;
            if (installCount >= 20)
            {
                installTimer.Stop();

                this.WizardControlField.SelectedIndex = this.WizardControlField.WizardPages.Count - 1;
            }
            else
            {
                // Relies on the progress bar's default range of 0 to 100, which the designer
                // leaves unchanged.
                progressBarInstall.Value = 5 * installCount;
            }
        }

        /// <summary>
        /// 选择位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The chosen path reaches targetFolder only through the text box's TextChanged
            // handler.
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "请选择安装路径";
            DialogResult dr = fd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                txtInstallPath.Text = fd.SelectedPath;
            }
        }


        private void txtInstallPath_TextChanged(object sender, EventArgs e)
        {
            // Every edit goes straight into targetFolder, which OnNextClick then validates.
            targetFolder = txtInstallPath.Text;
        }

        #endregion

        #region 计划任务和解压文件

        /// <summary>
        /// 开始安装，按顺序执行
        /// </summary>
        public void ToInstall()
        {
            // Checked again here because the page-enter check does not stop the call.
            if (!File.Exists(installDataFile))
            {
                MessageBox.Show(this, "未能找到压缩数据包，请检查安装文件!", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //解压数据数据
            ZipLib.Decompress(this.installDataFile, this.targetFolder);

            //COPY文件
            ToCopyFile();
            
            //注册组件
            ToRegisterDLL();
            //执行命令
            ToRunCommand ();
            //快捷方式
            ToCreateShortcut();

        }

        /// <summary>
        /// 复制文件配置
        /// </summary>
        private void ToCopyFile()
        {
            // For each copy rule, From and To are expanded, the source is checked, and files are
            // copied. Any failure is collected into errmsg and shown only if the rule has a
            // non-empty ErrMsg, which becomes the box caption.
            foreach(CopyFile copy in appConfig.copyList)
            {
                //复制文件
                bool issuccess = false;
                string errmsg = "";

                string srcfile = copy.From;
                // Tokens are replaced literally. $dir becomes the chosen install folder, which
                // normally already holds the extracted package.
                srcfile = srcfile.Replace ("$dir",targetFolder).Replace ("$appdata",appdatadirectory);
                // The C# literal "\\\\" is two backslashes, so doubled separators left by the
                // expansion become one.
                srcfile = srcfile.Replace ("\\\\","\\");

                // Goes on if the source exists as a file, or looks like a wildcard: it contains
                // "*.", or ".*" after the first character.
                if (File.Exists(srcfile)||srcfile.IndexOf ("*.")>=0 || srcfile.IndexOf (".*")>0)
                {
                    try
                    {
                        // Expanded the same way as the source, and only after the source check has
                        // passed.
                        string destpath = copy.To.Replace("$dir", targetFolder).Replace("$appdata", appdatadirectory).Replace ("\\\\","\\");

                        string destdir = Path.GetDirectoryName(destpath);
                        string destfilename = Path.GetFileName(destpath);
                            
                        // To decides the destination. "$dir\bin" has no dot, so the whole path is
                        // a folder and the source name is kept. "$dir\bin\a.dll" copies under the
                        // name a.dll. A name starting with a dot, such as ".cfg", is dropped and
                        // the parent folder is used.
                        if (destfilename.IndexOf(".") < 1)
                        {
                            if (destfilename.IndexOf(".") < 0)
                            {
                                destdir = destdir + "\\" + destfilename;
                            }

                            destfilename = "";
                        }

                        // Without IsCreateDir, a missing destination folder makes the rule fail
                        // with the message below.
                        if (!Directory.Exists(destdir) && copy.IsCreateDir)
                        {
                            //如果目标目录不存在则创建目标目录
                            Directory.CreateDirectory(destdir);
                        }

                        if (Directory.Exists(destdir))
                        {
                            DirectoryInfo destdirInfo = new DirectoryInfo(destdir);

                            // A single existing file may be renamed by To; wildcard copies always
                            // keep the source file names.
                            if (File.Exists(srcfile))
                            {
                                //单个文件复制
                                FileInfo srcFileInfo = new FileInfo(srcfile);

                                errmsg = CopyOne(srcFileInfo.FullName, destfilename, destdir, copy.IsCut);
                            }
                            else
                            {
                                //文件带有通配符，整个目录进行复制
                                string srcdir = Path.GetDirectoryName(srcfile);
                                DirectoryInfo srcdirInfo = new DirectoryInfo(srcdir);

                                // The pattern is the text after the last separator, for example
                                // "*.dll" from "...\bin\*.dll".
                                int pathindex = srcfile.LastIndexOf (Path.DirectorySeparatorChar);
                                string pattern = srcfile.Substring(pathindex+1);

                                // GetFiles throws if the source folder does not exist; the catch
                                // below then reports the rule as failed.
                                FileInfo[] srcfileArray = srcdirInfo.GetFiles(pattern); //获取要复制的文件名 

                                foreach (FileInfo srcFileInfo in srcfileArray)
                                {
                                    errmsg += CopyOne(srcFileInfo.FullName, "", destdir, copy.IsCut);
                                }

                                // Every subfolder of the source folder is copied in full, whatever
                                // the pattern, and always as a copy even when IsCut is set.
                                DirectoryInfo[] srcdirinfoarray = srcdirInfo.GetDirectories();//获取要复制的目录名 
                                foreach (DirectoryInfo dir in srcdirinfoarray)
                                {
                                    CopyDirectory(dir, destdirInfo,false);
                                }
                            }
                            
                            // The rule succeeds only when no CopyOne call returned text; errors
                            // from several files are joined without a separator.
                            if (errmsg.Trim().Equals(""))
                            {
                                issuccess = true;
                            }
                            else
                            {
                                issuccess = false;
                            }
                        }
                        else
                        {
                            errmsg = "目录文件夹不存在或者无法创建！";
                        }
                    }
                    catch (Exception ex)
                    {
                        errmsg = "发生异常："+ex.Message;
                        issuccess = false;
                    }
                }
                else
                {
                    errmsg = "安装或者配置出错，无法找到源文件！";
                }

                //不成功，存在提示信息并且需要提示的话
                if (!issuccess && copy.ErrMsg != null && !copy.ErrMsg.Trim().Equals (""))
                {
                    // The timer is paused around the modal box so the animation does not run while
                    // the user reads it.
                    installTimer.Stop();
                    
                    MessageBox.Show(this, "复制文件["+srcfile+"]\n失败：" + errmsg, copy.ErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    installTimer.Start();
                }          
            }
        }


        /// <summary>
        /// Copies one file, overwriting any existing target, and deletes the source when iscut is
        /// set. It returns "" on success or an error message, and never throws.
        /// </summary>
        private string CopyOne(string srcFileFullPath, string destFileName,string destDirectory,bool iscut)
        {
            string errmsg = "";

            try
            {
                //CopyFile.To="$DIR$"
                //不带目标文件项，用源文件进行复制，否则复制目标路径中返回文件名
                string srcfilename = Path.GetFileName(srcFileFullPath);
                // An empty name means keep the source file's own name.
                if (destFileName.Equals(""))
                {
                    destFileName = srcfilename;
                }
                
                string destfile = destDirectory + Path.DirectorySeparatorChar + destFileName;
                destfile.Replace ("\\\\", "\\");//如果是根目录的话，会出现'\\',效果是正确的，但为了统一需要处理掉

                // Overwrite is on, so reinstalling over an existing folder replaces files without
                // asking.
                File.Copy(srcFileFullPath, destfile, true);

                // The source is deleted only after the copy has succeeded, because a failed copy
                // jumps to the catch first.
                if (iscut)
                {
                    //移动操作
                    File.Delete(srcFileFullPath);
                }
            }
            catch (Exception ex)
            {
                // The message carries the full source path so that several failures joined by
                // ToCopyFile can be told apart.
                errmsg = "复制文件["+srcFileFullPath+"]失败，发生异常："+ex.Message;
            }

            return errmsg;
        }

        // 复制文件夹及其子文件夹和文件
        private void CopyDirectory(DirectoryInfo srcdirInfo, DirectoryInfo destdirInfo,bool iscut)
        {
            // Recursively mirrors a folder under destdirInfo, creating a subfolder of the same
            // name and overwriting files.
            DirectoryInfo destsubdirInfo = null;
            try
            {
                // CreateSubdirectory also succeeds when the folder already exists; if creation
                // fails, the whole branch is skipped without any report.
                destsubdirInfo = destdirInfo.CreateSubdirectory(srcdirInfo.Name);
            }
            catch (Exception e)
            {
                
            }
            if (destsubdirInfo == null)
            {
                return ;
            }

            FileInfo[] srcfileArray = srcdirInfo.GetFiles();
            foreach (FileInfo srcFileInfo in srcfileArray)
            {
                // Files land directly under the mirrored folder with unchanged names.
                string destfile = destsubdirInfo.FullName + Path.DirectorySeparatorChar + srcFileInfo.Name;
                destfile.Replace("\\\\", "\\");

                // An exception thrown by CopyTo is not caught here; it reaches ToCopyFile's catch,
                // which marks the whole rule as failed.
                srcFileInfo.CopyTo(destfile, true); //直接将文件复制到目标文件目录中 
            }

            DirectoryInfo[] srcdirarray = srcdirInfo.GetDirectories();
            foreach (DirectoryInfo dir1 in srcdirarray)
            {
                // Depth-first: the files of each level are copied before its subfolders.
                CopyDirectory(dir1, destsubdirInfo,iscut);
            }
        }

        /// <summary>
        /// Single-file form of ToCopyFile: it handles no wildcards and needs the source to exist as
        /// a file. The destination rules and the error reporting are the same.
        /// </summary>
        private void ToCopyFile_old()
        {
            string appdatadirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            foreach (CopyFile copy in appConfig.copyList)
            {
                //复制文件
                string srcfile = copy.From;
                srcfile = srcfile.Replace ("$dir",targetFolder).Replace ("$appdata",appdatadirectory);
                srcfile = srcfile.Replace ("\\\\","\\");
                bool issuccess = false;
                string errmsg = "";
                // A source that does not exist is reported as a configuration error, so a wildcard
                // path always lands here.
                if (File.Exists(srcfile))
                {
                    try
                    {
                        string srcfilename = Path.GetFileName(srcfile);

                        string destpath = copy.To.Replace("$dir", targetFolder).Replace("$appdata", appdatadirectory).Replace ("\\\\","\\");

                        string destdir = Path.GetDirectoryName(destpath);
                        string destfilename = Path.GetFileName(destpath);
                        
                        // Same To rule as in ToCopyFile: a name without a dot is a folder, and a
                        // name starting with a dot is dropped.
                        if (destfilename.IndexOf(".") < 1)
                        {
                            if (destfilename.IndexOf(".") < 0)
                            {
                                destdir = destdir + "\\" + destfilename;
                            }

                            destfilename = "";
                        }

                        if (!Directory.Exists(destdir) && copy.IsCreateDir)
                        {
                            //如果目标目录不存在则创建目标目录
                            Directory.CreateDirectory(destdir);
                        }

                        if (Directory.Exists(destdir))
                        {
                            if (destfilename.Equals(""))
                            {
                                destfilename = srcfilename;
                            }

                            string destfile = destdir + Path.DirectorySeparatorChar + destfilename;
                            destfile.Replace("\\\\", "\\");

                            File.Copy(srcfile, destfile, true);
                            issuccess = true;

                            if (copy.IsCut)
                            {
                                File.Delete(srcfile);
                            }
                        }
                        else
                        {
                            errmsg = "目录文件夹不存在或者无法创建！";
                        }
                    }
                    catch (Exception ex)
                    {
                        errmsg = "发生异常："+ex.Message;
                        issuccess = false;
                    }
                }
                else
                {
                    errmsg = "安装或者配置出错，无法找到源文件！";
                }

                //不成功，存在提示信息并且需要提示的话
                if (!issuccess && copy.ErrMsg != null && !copy.ErrMsg.Trim().Equals (""))
                {
                    installTimer.Stop();
                    
                    MessageBox.Show(this, "复制文件["+srcfile+"]\n失败：" + errmsg, copy.ErrMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    installTimer.Start();
                }          
            }
        }

        /// <summary>
        /// 创建快捷方式
        /// </summary>
        private void ToCreateShortcut()
        {
            //桌面link

            WshShell wshshell = new WshShellClass();
            // A failure on one desktop link is ignored and the loop goes on to the next link.
            foreach (DesktopLink desklink in appConfig.deskList)
            {
                try
                {
                    // The shortcut is named after the link's Name in the current user's desktop
                    // folder.
                    string shortcutFullPath =
                        Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\" +
                        desklink.Name + ".lnk";
                    shortcutFullPath = shortcutFullPath.Replace("\\\\", "\\");

                    // CreateShortcut only prepares the object; nothing is written until Save.
                    IWshShortcut shortcut = (IWshShortcut) wshshell.CreateShortcut(shortcutFullPath);
                    
                    // Only $dir is expanded for shortcuts; $appdata is left as written.
                    string targetpath = desklink.Target.Replace("$dir", targetFolder).Replace("\\\\", "\\");
                    string workpath = desklink.WorkFolder.Replace("$dir", targetFolder).Replace("\\\\","\\");
                    string desc = desklink.Description;

                    shortcut.TargetPath = targetpath;
                    shortcut.WorkingDirectory = workpath;
                    shortcut.Description = desc;
                    shortcut.Arguments = desklink.Args;
                    // WSH window style 1 starts the target in a normal window.
                    shortcut.WindowStyle = 1;
                    shortcut.Save();
                }
                catch
                {
                }
            }

            //开始菜单 link
            foreach (ProgramLink prolink in appConfig.programList)
            {
                try
                {
                    // Folder is joined to Name with no separator, so Folder "SuperMap\" with Name
                    // "App" gives "Programs\SuperMap\App.lnk", while Folder "SuperMap" gives
                    // "Programs\SuperMapApp.lnk".
                    string shortcutFullPath =
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs) + "\\" +
                        prolink.Folder + prolink.Name + ".lnk";
                    shortcutFullPath = shortcutFullPath.Replace("\\\\", "\\");

                    string shortcutparentFolder = Path.GetDirectoryName(shortcutFullPath);
                    // A Start-menu subfolder is created on demand, which desktop links never need.
                    if (!Directory.Exists(shortcutparentFolder))
                    {
                        Directory.CreateDirectory(shortcutparentFolder);
                    }

                    IWshShortcut shortcut = (IWshShortcut) wshshell.CreateShortcut(shortcutFullPath);

                    string targetpath = prolink.Target.Replace("$dir", targetFolder).Replace("\\\\", "\\");
                    string workpath = prolink.WorkFolder.Replace("$dir", targetFolder).Replace("\\\\","\\");
                    string desc = prolink.Description;

                    shortcut.TargetPath = targetpath;
                    shortcut.Arguments = prolink.Args;
                    shortcut.WorkingDirectory = workpath;
                    shortcut.Description = desc;
                    shortcut.WindowStyle = 1;
                    shortcut.Save();

                    //快速启动
                    string quickstartFolder =
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
                        "\\Microsoft\\Internet Explorer\\Quick Launch";
                    quickstartFolder = quickstartFolder.Replace("\\\\", "\\");

                    string shortcutfilename = Path.GetFileName(shortcutFullPath);

                    // The saved .lnk is copied as-is, overwriting a file of the same name, and
                    // only if the Quick Launch folder already exists.
                    if (Directory.Exists(quickstartFolder) && prolink.IsAddToQuickstart)
                    {
                        string shortcutquickstartfile = quickstartFolder + "\\" + shortcutfilename;
                        shortcutquickstartfile = shortcutquickstartfile.Replace("\\\\", "\\");
                        File.Copy(shortcutFullPath, shortcutquickstartfile, true);
                    }

                    //开机启动
                    string startupFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
                    // Copying the shortcut into the user's Startup folder makes the target start
                    // at logon.
                    if (Directory.Exists(startupFolder) && prolink.IsAutostart)
                    {
                        string shortcutstartupfile = startupFolder + "\\" + shortcutfilename;
                        shortcutstartupfile = shortcutstartupfile.Replace("\\\\", "\\");
                        File.Copy(shortcutFullPath, shortcutstartupfile, true);
                    }
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// 注册dll
        /// </summary>
        private void ToRegisterDLL()
        {
            // Does nothing when there is no list or the list is empty, so no batch file is
            // written.
            if (appConfig.comList != null && appConfig.comList.Count > 0)
            {
                StringBuilder commandFile = new StringBuilder();
                commandFile.AppendLine("@echo off");
                foreach (ComDLL dll in appConfig.comList)
                {
                    string fileName = dll.FileName.Replace("$dir", targetFolder).Replace("$appdata", appdatadirectory).Replace ("\\\\","\\");
                    // regsvr32 /s registers without dialogs; "%" is doubled so the batch
                    // interpreter does not treat it as a variable reference.
                    commandFile.AppendLine("regsvr32 /s \"" + fileName.Replace("%", "%%") + "\"");
                }

                commandFile.AppendLine("exit");

                try
                {
                    // The script is written to a fixed path in local app data, so each run
                    // overwrites it.
                    string filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                                      "\\regcomdll.bat";
                    StreamWriter sw = File.CreateText(filePath);
                    sw.Write(commandFile.ToString());
                    sw.Close();

                    Process p = new Process();
                    p.StartInfo.FileName = filePath;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // The script is started without waiting, so registration may still be running
                    // while ToRunCommand and ToCreateShortcut go on; its exit code is never
                    // checked.
                    p.Start();
                }
                catch (Exception exp)
                {
                    
                }
            }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        private void ToRunCommand()
        {
            foreach (RunCmd cmd in appConfig.cmdList)
            {
                // Commands run one at a time in list order, with $dir and $appdata expanded in the
                // path only and not in the arguments.
                string cmdpath = cmd.CmdPath.Replace("$dir", targetFolder).Replace("$appdata", appdatadirectory).Replace("\\\\","\\");
                // Paused per command so the bar does not race to the finish page while a command
                // is still running.
                installTimer.Stop();
                Process p = new Process();
                p.StartInfo.FileName = cmdpath;
                p.StartInfo.Arguments = cmd.CmdArgs;
                // With the shell used to start the file, a failure to start shows the system error
                // dialog. The exception is caught, so the install goes on with the next command.
                p.StartInfo.ErrorDialog = true;
                p.StartInfo.UseShellExecute = true;
                try
                {
                    p.Start();
                    // Blocks the UI thread until the started program exits.
                    p.WaitForExit();
                }
                catch
                {
                }

                // Restarted after every command, whether it started or failed.
                installTimer.Start();
            }
        }
        #endregion

        /// <summary>
        /// 清理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container and the components registered in it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 设计代码
        /// <summary>
        /// 设计器
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计控件变量
        /// </summary>
        private Crownwood.DotNetMagic.Controls.WizardPage startPage;
        /// <summary>
        /// WizardPages holds the pages in declaration order; OnProgressTick relies on finishPage
        /// being the last one.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.WizardPage licensePage;
        private Crownwood.DotNetMagic.Controls.WizardPage selectPathPage;
        private Crownwood.DotNetMagic.Controls.WizardPage installPage;
        private Crownwood.DotNetMagic.Controls.WizardPage finishPage;
       
        private Label lblWelcome;
        private RadioButton radioDisagree;
        private RadioButton radioAgree;
        private GroupBox groupBox_selectdir;
        private Button btnBrowse;
        /// <summary>
        /// The designer sets this default text before the TextChanged handler is attached, so it
        /// never reaches targetFolder; entering the folder page replaces it.
        /// </summary>
        private TextBox txtInstallPath;
        /// <summary>
        /// Left at its default range of 0 to 100, which matches OnProgressTick's steps of 5.
        /// </summary>
        private ProgressBar progressBarInstall;
        private Label lblProcess;
        /// <summary>
        /// Read-only; filled from LicenseFilePath each time the license page is entered.
        /// </summary>
        private RichTextBox txtLicense;
        private Label lblNotice;

        /// <summary>
        /// 设计初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.startPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.lblNotice = new System.Windows.Forms.Label();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.licensePage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.txtLicense = new System.Windows.Forms.RichTextBox();
            this.radioDisagree = new System.Windows.Forms.RadioButton();
            this.radioAgree = new System.Windows.Forms.RadioButton();
            this.selectPathPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.groupBox_selectdir = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtInstallPath = new System.Windows.Forms.TextBox();
            this.installPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.lblProcess = new System.Windows.Forms.Label();
            this.progressBarInstall = new System.Windows.Forms.ProgressBar();
            this.finishPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.installTimer = new System.Windows.Forms.Timer(this.components);
            this.startPage.SuspendLayout();
            this.licensePage.SuspendLayout();
            this.selectPathPage.SuspendLayout();
            this.groupBox_selectdir.SuspendLayout();
            this.installPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardControlField
            // 
            this.WizardControlField.ButtonBackText = "< 上一步";
            this.WizardControlField.ButtonCancelText = "取消";
            this.WizardControlField.ButtonCloseText = "关闭";
            this.WizardControlField.ButtonFinishText = "完成";
            this.WizardControlField.ButtonHelpText = "帮助";
            this.WizardControlField.ButtonNextText = "下一步 >";
            this.WizardControlField.ButtonUpdateText = "更新";
            // 
            // WizardControlField.HeaderPanel
            // 
            this.WizardControlField.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
            this.WizardControlField.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WizardControlField.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.WizardControlField.HeaderPanel.Name = "_panelTop";
            this.WizardControlField.HeaderPanel.Size = new System.Drawing.Size(481, 63);
            this.WizardControlField.HeaderPanel.TabIndex = 1;
            this.WizardControlField.Picture = ((System.Drawing.Image)(resources.GetObject("WizardControlField.Picture")));
            this.WizardControlField.SelectedIndex = 0;
            this.WizardControlField.ShowFinishButton = Crownwood.DotNetMagic.Controls.Status.Hide;
            this.WizardControlField.ShowHelpButton = Crownwood.DotNetMagic.Controls.Status.Hide;
            this.WizardControlField.ShowUpdateButton = Crownwood.DotNetMagic.Controls.Status.Hide;
            this.WizardControlField.Size = new System.Drawing.Size(481, 319);
            this.WizardControlField.Title = "";
            this.WizardControlField.TitleFont = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                                                                          ((byte)(134)));
            // 
            // WizardControlField.TrailerPanel
            // 
            this.WizardControlField.TrailerPanel.BackColor = System.Drawing.Color.FromArgb(
                ((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.WizardControlField.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.WizardControlField.TrailerPanel.Location = new System.Drawing.Point(0, 271);
            this.WizardControlField.TrailerPanel.Name = "_panelBottom";
            this.WizardControlField.TrailerPanel.Size = new System.Drawing.Size(481, 48);
            this.WizardControlField.TrailerPanel.TabIndex = 2;
            // 
            // WizardControlField.WizardPages
            // 
            this.WizardControlField.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
                                                                                                        this.startPage,
                                                                                                        this.licensePage,
                                                                                                        this.selectPathPage,
                                                                                                        this.installPage,
                                                                                                        this.finishPage});
            // 
            // startPage
            // 
            this.startPage.CaptionTitle = "开始";
            this.startPage.Controls.Add(this.lblNotice);
            this.startPage.Controls.Add(this.lblWelcome);
            this.startPage.FullPage = false;
            this.startPage.InactiveBackColor = Color.Empty;
            this.startPage.InactiveTextBackColor = Color.Empty;
            this.startPage.InactiveTextColor = Color.Empty;
            this.startPage.Location = new System.Drawing.Point(0, 0);
            this.startPage.Name = "startPage";
            this.startPage.SelectBackColor = Color.Empty;
            this.startPage.SelectTextBackColor = Color.Empty;
            this.startPage.SelectTextColor = Color.Empty;
            this.startPage.Size = new System.Drawing.Size(481, 208);
            this.startPage.SubTitle = "欢迎安装";
            this.startPage.TabIndex = 4;
            this.startPage.ToolTip = "";
            // 
            // lblNotice
            // 
            this.lblNotice.AutoSize = true;
            this.lblNotice.Location = new System.Drawing.Point(12, 68);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(278, 16);
            this.lblNotice.TabIndex = 1;
            this.lblNotice.Text = "在开始安装之前，建议先阅读相关说明。";
            // 
            // lblWelcome
            // 
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.Location = new System.Drawing.Point(12, 25);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(265, 16);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "向导将指引您完成D-Checker2.0的安装。\r\n";
            // 
            // licensePage
            // 
            this.licensePage.CaptionTitle = "许可声明";
            this.licensePage.Controls.Add(this.txtLicense);
            this.licensePage.Controls.Add(this.radioDisagree);
            this.licensePage.Controls.Add(this.radioAgree);
            this.licensePage.FullPage = false;
            this.licensePage.InactiveBackColor = Color.Empty;
            this.licensePage.InactiveTextBackColor = Color.Empty;
            this.licensePage.InactiveTextColor = Color.Empty;
            this.licensePage.Location = new System.Drawing.Point(0, 0);
            this.licensePage.Name = "licensePage";
            this.licensePage.SelectBackColor = Color.Empty;
            this.licensePage.Selected = false;
            this.licensePage.SelectTextBackColor = Color.Empty;
            this.licensePage.SelectTextColor = Color.Empty;
            this.licensePage.Size = new System.Drawing.Size(481, 208);
            this.licensePage.SubTitle = "许可声明";
            this.licensePage.TabIndex = 5;
            this.licensePage.ToolTip = "";
            // 
            // txtLicense
            // 
            this.txtLicense.Font = new System.Drawing.Font("新宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                            0);
            this.txtLicense.Location = new System.Drawing.Point(12, 13);
            this.txtLicense.Name = "txtLicense";
            this.txtLicense.ReadOnly = true;
            this.txtLicense.Size = new System.Drawing.Size(457, 150);
            this.txtLicense.TabIndex = 3;
            this.txtLicense.Text = "";
            // 
            // radioDisagree
            // 
            this.radioDisagree.AutoSize = true;
            this.radioDisagree.Location = new System.Drawing.Point(408, 173);
            this.radioDisagree.Name = "radioDisagree";
            this.radioDisagree.Size = new System.Drawing.Size(71, 20);
            this.radioDisagree.TabIndex = 2;
            this.radioDisagree.Text = "不同意";
            this.radioDisagree.UseVisualStyleBackColor = true;
            this.radioDisagree.CheckedChanged += new System.EventHandler(this.radioDisagree_CheckedChanged);
            // 
            // radioAgree
            // 
            this.radioAgree.AutoSize = true;
            this.radioAgree.Checked = true;
            this.radioAgree.Location = new System.Drawing.Point(353, 173);
            this.radioAgree.Name = "radioAgree";
            this.radioAgree.Size = new System.Drawing.Size(56, 20);
            this.radioAgree.TabIndex = 1;
            this.radioAgree.TabStop = true;
            this.radioAgree.Text = "同意";
            this.radioAgree.UseVisualStyleBackColor = true;
            this.radioAgree.CheckedChanged += new System.EventHandler(this.radioDisagree_CheckedChanged);
            // 
            // selectPathPage
            // 
            this.selectPathPage.CaptionTitle = "安装位置";
            this.selectPathPage.Controls.Add(this.groupBox_selectdir);
            this.selectPathPage.FullPage = false;
            this.selectPathPage.InactiveBackColor = Color.Empty;
            this.selectPathPage.InactiveTextBackColor = Color.Empty;
            this.selectPathPage.InactiveTextColor = Color.Empty;
            this.selectPathPage.Location = new System.Drawing.Point(0, 0);
            this.selectPathPage.Name = "selectPathPage";
            this.selectPathPage.SelectBackColor = Color.Empty;
            this.selectPathPage.Selected = false;
            this.selectPathPage.SelectTextBackColor = Color.Empty;
            this.selectPathPage.SelectTextColor = Color.Empty;
            this.selectPathPage.Size = new System.Drawing.Size(481, 208);
            this.selectPathPage.SubTitle = "点击[下一步]安装在指定文件夹，或点击[浏览]选择其它位置。";
            this.selectPathPage.TabIndex = 7;
            this.selectPathPage.ToolTip = "Page";
            // 
            // groupBox_selectdir
            // 
            this.groupBox_selectdir.Controls.Add(this.btnBrowse);
            this.groupBox_selectdir.Controls.Add(this.txtInstallPath);
            this.groupBox_selectdir.Location = new System.Drawing.Point(12, 18);
            this.groupBox_selectdir.Name = "groupBox_selectdir";
            this.groupBox_selectdir.Size = new System.Drawing.Size(433, 63);
            this.groupBox_selectdir.TabIndex = 0;
            this.groupBox_selectdir.TabStop = false;
            this.groupBox_selectdir.Text = "目标文件夹";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(341, 24);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtInstallPath
            // 
            this.txtInstallPath.HideSelection = false;
            this.txtInstallPath.Location = new System.Drawing.Point(11, 26);
            this.txtInstallPath.Name = "txtInstallPath";
            this.txtInstallPath.ScrollBars = ScrollBars.Horizontal;
            this.txtInstallPath.Size = new System.Drawing.Size(312, 23);
            this.txtInstallPath.TabIndex = 0;
            this.txtInstallPath.Text = "C:\\Program Files\\SuperMap\\D-Checker";
            this.txtInstallPath.TextChanged += new System.EventHandler(this.txtInstallPath_TextChanged);
            // 
            // installPage
            // 
            this.installPage.CaptionTitle = "正在安装";
            this.installPage.Controls.Add(this.lblProcess);
            this.installPage.Controls.Add(this.progressBarInstall);
            this.installPage.FullPage = false;
            this.installPage.InactiveBackColor = Color.Empty;
            this.installPage.InactiveTextBackColor = Color.Empty;
            this.installPage.InactiveTextColor = Color.Empty;
            this.installPage.Location = new System.Drawing.Point(0, 0);
            this.installPage.Name = "installPage";
            this.installPage.SelectBackColor = Color.Empty;
            this.installPage.Selected = false;
            this.installPage.SelectTextBackColor = Color.Empty;
            this.installPage.SelectTextColor = Color.Empty;
            this.installPage.Size = new System.Drawing.Size(481, 208);
            this.installPage.SubTitle = "正在安装，请稍等...";
            this.installPage.TabIndex = 8;
            this.installPage.ToolTip = "";
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Location = new System.Drawing.Point(53, 20);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(68, 16);
            this.lblProcess.TabIndex = 1;
            this.lblProcess.Text = "安装进度";
            // 
            // progressBarInstall
            // 
            this.progressBarInstall.Location = new System.Drawing.Point(56, 46);
            this.progressBarInstall.Name = "progressBarInstall";
            this.progressBarInstall.Size = new System.Drawing.Size(398, 23);
            this.progressBarInstall.TabIndex = 0;
            // 
            // finishPage
            // 
            this.finishPage.CaptionTitle = "完成";
            this.finishPage.FullPage = false;
            this.finishPage.InactiveBackColor = Color.Empty;
            this.finishPage.InactiveTextBackColor = Color.Empty;
            this.finishPage.InactiveTextColor = Color.Empty;
            this.finishPage.Location = new System.Drawing.Point(0, 0);
            this.finishPage.Name = "finishPage";
            this.finishPage.SelectBackColor = Color.Empty;
            this.finishPage.Selected = false;
            this.finishPage.SelectTextBackColor = Color.Empty;
            this.finishPage.SelectTextColor = Color.Empty;
            this.finishPage.Size = new System.Drawing.Size(481, 208);
            this.finishPage.SubTitle = "D-Checker2.0已经安装完成，点击[完成]关闭向导。";
            this.finishPage.TabIndex = 9;
            this.finishPage.ToolTip = "";
            // 
            // SetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 319);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "D-Checker2.0安装向导";
            this.startPage.ResumeLayout(false);
            this.startPage.PerformLayout();
            this.licensePage.ResumeLayout(false);
            this.licensePage.PerformLayout();
            this.selectPathPage.ResumeLayout(false);
            this.groupBox_selectdir.ResumeLayout(false);
            this.groupBox_selectdir.PerformLayout();
            this.installPage.ResumeLayout(false);
            this.installPage.PerformLayout();
            this.ResumeLayout(false);
        }

#endregion
    }
}
