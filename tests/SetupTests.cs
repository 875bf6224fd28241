/*
 * Tests the Setup installer's config parsing, main window, wizard form and install steps by
 * driving real WinForms controls. Each test instance works in its own temp directory, made in the
 * constructor and deleted in Dispose, where it writes configs, licence files, scripts and zip
 * packages. Private fields and methods of the forms are reached by reflection through Field and
 * Call. Code that opens modal message boxes runs inside Dialogs.Run, and the tests compare the
 * texts it returns with the expected messages. The install test points the XDG environment
 * variables at the temp directory and puts them back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Controls;
using ICSharpCode.SharpZipLib.Zip;
using Setup;
using Xunit;

namespace Tests
{
    public class SetupTests : IDisposable
    {
        /// <summary>
        /// Lets GetField and GetMethod find private, protected and static members as well as public
        /// ones, so Field, Call and the static fields of Setup.Program can be reached.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The Guid in "N" format is 32 hex digits with no hyphens, so every instance gets a
        /// separate folder and tests never share files.
        /// </summary>
        private string dir = Path.Combine(Path.GetTempPath(), "SetupTests" + Guid.NewGuid().ToString("N"));

        public SetupTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes everything the installer wrote under the folder,
            // such as unpacked packages, copies and shortcut files.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Searches only the runtime type of o, and GetField does not return private fields
        /// declared in a base class.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// Exceptions thrown by the invoked method come back wrapped in TargetInvocationException,
        /// and GetMethod throws if the name has several overloads.
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>
        /// File.WriteAllText does not create folders, so tests make subfolders such as pkg/doc
        /// before writing into them.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Every call writes the same file name, so each new config overwrites the one before it.
        /// </summary>
        private string Config(string apps)
        {
            return Write("InstallConfig.xml", "<installconfig title='标题' remark='说明'>" + apps + "</installconfig>");
        }

        /// <summary>
        /// Parses a single installapp element directly, without going through InstallConfig, so
        /// wizard tests need no config file.
        /// </summary>
        private static InstallApp App(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            InstallApp app = new InstallApp();
            app.GetValueFromXml(doc.DocumentElement);
            return app;
        }

        /// <summary>
        /// Clicks every trailer-panel button whose caption matches exactly and does nothing if none
        /// does; used for buttons the wizard exposes no property for.
        /// </summary>
        private static void Press(SetupForm form, string text)
        {
            foreach (Control button in form.WizardControlProperty.TrailerPanel.Controls)
            {
                if (button.Text == text) ((Button)button).PerformClick();
            }
        }

        [Fact]
        public void StartOpensTheWindowTheConfigAsksFor()
        {
            Type program = typeof(SetupForm).Assembly.GetType("Setup.Program");
            MethodInfo main = program.GetMethod("Main", Any);
            FieldInfo xml = program.GetField("defaultXml", Any);
            FieldInfo config = program.GetField("installConfigXml", Any);
            MethodInvoker start = delegate { main.Invoke(null, null); };
            // Missing file, root with no apps, wrong root and truncated XML each give an error
            // message; one app opens its wizard, whose caption names the app; two apps open the
            // main window, titled from the config.
            string[] files = { null, "<installconfig/>", "<notaconfig/>", "<installconfig><installapp",
                "<installconfig><installapp name='甲'/></installconfig>",
                "<installconfig title='标题'><installapp name='甲'/><installapp name='乙'/></installconfig>" };
            string[] seen = { "配置文件加载失败，无法启动安装界面！", "未找到有效的应用安装信息，无法启动安装界面！",
                "配置文件加载失败，无法启动安装界面！", "配置文件加载失败，无法启动安装界面！", "甲 安装向导", "标题" };
            for (int i = 0; i < files.Length; i++)
            {
                // The null case points defaultXml at none.xml, which is never written, so Main
                // finds no file.
                xml.SetValue(null, files[i] == null ? Path.Combine(dir, "none.xml") : Write("InstallConfig.xml", files[i]));
                Assert.Equal(new string[] { seen[i] }, Dialogs.Run(start, DialogResult.OK));
                // Application.Exit leaves a quit message that would end the next message loop.
                Application.DoEvents();
            }

            // Clearing installConfigXml makes Main fail, and the message is expected to start with
            // the exception prefix; the finally block restores the field even if the assertion
            // fails.
            object instance = config.GetValue(null);
            config.SetValue(null, null);
            try
            {
                Assert.StartsWith("安装程序发生异常：", Dialogs.Run(start, DialogResult.OK)[0]);
            }
            finally
            {
                config.SetValue(null, instance);
            }
        }

        [Fact]
        public void MainWindowListsTheAppsAndStartsThem()
        {
            // The script leaves ran.txt behind as proof that it ran; chmod makes it executable so
            // it can be launched directly.
            string script = Write("run.sh", "#!/bin/sh\necho ran > " + dir + "/ran.txt\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            InstallConfig config = InstallConfig.GetInstance();
            // 甲 runs the script, 乙 is disabled, 丙 points at a missing file, and 丁 has no runexe
            // but has its own description.
            Assert.True(config.LoadFromFile(Config("<installapp name='甲' runexe='" + script + "'/><installapp name='乙' isenable='false'/>"
                + "<installapp name='丙' runexe='" + dir + "/none'/><installapp name='丁' description='丁说明'/>")));
            SetupMainWindow window = new SetupMainWindow(config);
            window.Show();
            RichTextBox desc = (RichTextBox)Field(window, "richTextDesc");
            List<LinkLabel> links = new List<LinkLabel>();
            foreach (Control c in ((Control)Field(window, "panelMiddle")).Controls)
            {
                if (c is LinkLabel) links.Add((LinkLabel)c);
            }
            Assert.Equal("标题", window.Text);
            Assert.Equal("说明", desc.Text);
            // Relies on panelMiddle holding the links in config order; only 乙, with
            // isenable='false', is disabled.
            Assert.Equal(new bool[] { true, false, true, true }, new bool[] { links[0].Enabled, links[1].Enabled, links[2].Enabled, links[3].Enabled });

            // Hovering shows the app's own description, and leaving puts back the config remark.
            Call(links[3], "OnMouseHover", EventArgs.Empty);
            Assert.Equal("丁说明", desc.Text);
            Call(links[3], "OnMouseLeave", EventArgs.Empty);
            Assert.Equal("说明", desc.Text);

            Call(links[0], "OnLinkClicked", new LinkLabelLinkClickedEventArgs(links[0].Links[0]));
            Assert.True(File.Exists(dir + "/ran.txt"));
            // A runexe that does not exist gives an error message, while an app with no runexe
            // opens its install wizard instead.
            Assert.Equal(new string[] { "未能找到指定的安装文件，无法启动安装程序。" },
                Dialogs.Run(delegate { Call(links[2], "OnLinkClicked", new LinkLabelLinkClickedEventArgs(links[2].Links[0])); }, DialogResult.OK));
            Assert.Equal(new string[] { "丁 安装向导" },
                Dialogs.Run(delegate { Call(links[3], "OnLinkClicked", new LinkLabelLinkClickedEventArgs(links[3].Links[0])); }, DialogResult.OK));

            ((Button)Field(window, "btnCancel")).PerformClick();
            // Cancel closes the window and disposes it.
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void WizardWalksThroughItsPages()
        {
            string license = Write("license.txt", "许可条款");
            SetupForm form = new SetupForm(App("<installapp name='甲' showlicense='true' licensefile='" + license + "' defaultfolder='" + dir + "/inst/'/>"));
            form.Show();
            WizardControl wizard = form.WizardControlProperty;
            Button next = wizard.NextButton;
            // Next goes from the welcome page, index 0, to the licence page, which shows the text
            // of licensefile.
            next.PerformClick();
            Assert.Equal(1, wizard.SelectedIndex);
            Assert.Equal("许可条款", ((RichTextBox)Field(form, "txtLicense")).Text);
            ((RadioButton)Field(form, "radioDisagree")).Checked = true;
            Assert.False(next.Enabled);
            ((RadioButton)Field(form, "radioAgree")).Checked = true;
            next.PerformClick();
            Assert.Equal(2, wizard.SelectedIndex);
            TextBox path = (TextBox)Field(form, "txtInstallPath");
            // The path page starts with DefaultFolder as written, trailing separator included.
            Assert.Equal(dir + "/inst/", path.Text);

            // No folder can be created under /proc, so Next shows the invalid-path message and the
            // wizard stays on page 2.
            path.Text = "/proc/none/x";
            Assert.Equal(new string[] { "请指定合法的安装路径！" }, Dialogs.Run(next.PerformClick, DialogResult.OK));
            Assert.Equal(2, wizard.SelectedIndex);
            // Answering No to the exit question keeps the wizard open; answering Yes later closes
            // and disposes it.
            Assert.Equal(new string[] { "安装未完成，确定要退出?" }, Dialogs.Run(delegate { Press(form, "取消"); }, DialogResult.No));
            Press(form, "< 上一步");
            Assert.Equal(1, wizard.SelectedIndex);
            Dialogs.Run(delegate { Press(form, "取消"); }, DialogResult.Yes);
            Assert.True(form.IsDisposed);

            // No licence file: the licence page passes on to the path page by itself.
            form = new SetupForm(App("<installapp name='乙' showlicense='true' licensefile='" + dir + "/none.txt'/>"));
            form.Show();
            form.WizardControlProperty.NextButton.PerformClick();
            Assert.Equal(2, form.WizardControlProperty.SelectedIndex);
            form.Close();
        }

        [Fact]
        public void InstallUnpacksCopiesRunsAndLinks()
        {
            // CreateEmptyDirectories keeps pkg/empty in the zip, and the test checks later that it
            // was unpacked into the install folder.
            Directory.CreateDirectory(dir + "/pkg/doc");
            Directory.CreateDirectory(dir + "/pkg/empty");
            Write("pkg/readme.txt", "r");
            Write("pkg/doc/a.cfg", "c");
            FastZip zip = new FastZip();
            zip.CreateEmptyDirectories = true;
            zip.CreateZip(dir + "/data.zip", dir + "/pkg", true, null);
            // Each variable is saved and pointed at a folder in the temp dir: the shortcut lands
            // in XDG_DESKTOP_DIR, $appdata in XDG_CONFIG_HOME and regcomdll.bat in XDG_DATA_HOME.
            string[] vars = { "XDG_DESKTOP_DIR", "XDG_DATA_HOME", "XDG_CONFIG_HOME" };
            string[] saved = new string[3];
            for (int i = 0; i < 3; i++)
            {
                saved[i] = Environment.GetEnvironmentVariable(vars[i]);
                Environment.SetEnvironmentVariable(vars[i], dir + "/" + vars[i]);
                Directory.CreateDirectory(dir + "/" + vars[i]);
            }
            string inst = dir + "/inst";
            // The &gt;&gt; becomes >> once the XML is parsed, so each command appends its number
            // to cmds.txt. Putting it before and after the missing none.exe shows that the
            // commands keep their order and that the failed one does not stop the next.
            string cmd = "<runcmd cmdpath='/bin/sh' cmdargs='-c \"echo {0} &gt;&gt; " + dir + "/cmds.txt\"'/>";
            try
            {
                // $dir stands for the install folder, as the checked paths show; none.txt is the
                // only step meant to fail.
                SetupForm form = new SetupForm(App("<installapp name='甲' datafile='" + dir + "/data.zip' defaultfolder='" + inst + "'>"
                    + "<copyfile from='$dir/readme.txt' to='$dir/copy/b.txt'/><copyfile from='$dir/doc/*.cfg' to='$appdata/cfgs' iscut='true'/>"
                    + "<copyfile from='$dir/none.txt' to='$dir/x' errmsg='缺少文件'/><comdll filename='$dir/a.dll'/>"
                    + string.Format(cmd, 1) + "<runcmd cmdpath='$dir/none.exe'/>" + string.Format(cmd, 2) + "<desktoplink name='甲' target='$dir/app.sh'/></installapp>"));
                form.Show();
                Button next = form.WizardControlProperty.NextButton;
                // The first Next opens the path page; the second starts the install, and the only
                // expected message is the copy failure for none.txt.
                next.PerformClick();
                List<string> seen = Dialogs.Run(next.PerformClick, DialogResult.OK);
                Assert.Equal(new string[] { "复制文件[" + inst + "/none.txt]\n失败：安装或者配置出错，无法找到源文件！" }, seen);
                Stopwatch watch = Stopwatch.StartNew();
                // The install finishes on its own; messages are pumped for up to 15 seconds until
                // the finish page, index 4, comes up.
                while (form.WizardControlProperty.SelectedIndex != 4 && watch.ElapsedMilliseconds < 15000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal(4, form.WizardControlProperty.SelectedIndex);
                Press(form, "完成");
                Assert.True(form.IsDisposed);

                Assert.True(Directory.Exists(inst + "/empty"));
                Assert.Equal("r", File.ReadAllText(inst + "/copy/b.txt"));
                Assert.True(File.Exists(dir + "/XDG_CONFIG_HOME/cfgs/a.cfg"));
                // iscut='true' moves the file, so the source in the install folder is gone.
                Assert.False(File.Exists(inst + "/doc/a.cfg"));
                Assert.Contains("regsvr32 /s \"" + inst + "/a.dll\"", File.ReadAllText(dir + "/XDG_DATA_HOME/regcomdll.bat"));
                // Each echo adds one line, so "1\n2\n" shows both commands ran, in order.
                Assert.Equal("1\n2\n", File.ReadAllText(dir + "/cmds.txt"));
                Assert.Contains("TargetPath=" + inst + "/app.sh", File.ReadAllText(dir + "/XDG_DESKTOP_DIR/甲.lnk"));

                form = new SetupForm(App("<installapp name='乙' datafile='" + dir + "/none.zip'/>"));
                form.Show();
                form.WizardControlProperty.NextButton.PerformClick();
                next = form.WizardControlProperty.NextButton;
                // Application.Exit closes the wizard, so the second message finds it disposed.
                seen = Dialogs.Run(delegate { try { next.PerformClick(); } catch (ObjectDisposedException) { } }, DialogResult.OK);
                // Takes the quit message left by Application.Exit so it cannot end a later message
                // loop.
                Application.DoEvents();
                Assert.Equal("安装向导未能找到数据包，将退出安装！", seen[0]);
            }
            finally
            {
                // Any variable that was unset before is saved as null, and setting null removes it
                // again.
                for (int i = 0; i < 3; i++) Environment.SetEnvironmentVariable(vars[i], saved[i]);
            }
        }

        [Fact]
        public void ConfigParsingKeepsDefaultsAndIgnoresCase()
        {
            // Element and attribute names in any case are accepted. Values such as 'yes', 'no' and
            // 'bad' are not read as booleans, so the defaults stay; comments and unknown elements
            // are skipped.
            InstallApp app = App("<InstallApp Name='甲' ShowLicense='yes' IsEnable='no'><CopyFile from='a'/><RUNCMD cmdpath='p' cmdargs='q'/>"
                + "<comdll filename='f'/><programlink name='n' isautostart='true' isaddtoquickstart='bad'/><!-- c --><other/></InstallApp>");
            Assert.Equal("甲", app.AppName);
            Assert.Equal(new InstallApp().DefaultFolder, app.DefaultFolder);
            Assert.False(app.IsLicense);
            Assert.True(app.IsEnable);
            // copyfile defaults: create the target folder and copy rather than move.
            Assert.True(app.copyList[0].IsCreateDir);
            Assert.False(app.copyList[0].IsCut);
            Assert.Equal("p q f", app.cmdList[0].CmdPath + " " + app.cmdList[0].CmdArgs + " " + app.comList[0].FileName);
            Assert.True(app.programList[0].IsAutostart);
            Assert.False(app.programList[0].IsAddToQuickstart);

            InstallConfig config = InstallConfig.GetInstance();
            Assert.True(config.LoadFromFile(Config("<installapp name='甲'/><installapp name='乙'/>")));
            Assert.True(config.LoadFromFile(Config("<installapp name='丙'/>")));
            // A second LoadFromFile replaces the app list rather than adding to it, and the title
            // and remark are read again.
            Assert.Equal("丙", Assert.Single(config.AppList).AppName);
            Assert.Equal("说明", config.Remark);
        }

        [Fact]
        public void CopyFileTargetsFolderOrFileAndReportsItsErrMsg()
        {
            string t = dir + "/t";
            Directory.CreateDirectory(t + "/w/sub");
            Write("t/a.txt", "a");
            Write("t/w/1.txt", "1");
            Write("t/w/2.dat", "2");
            Write("t/w/sub/3.dat", "3");
            // Targets: f has no extension and is used as a folder; b.txt is a file name; g/.x puts
            // the file into g under its own name; the wildcard copies matching files into out; the
            // last target's folder is missing and may not be created.
            SetupForm form = new SetupForm(App("<installapp name='甲'><copyfile from='$dir/a.txt' to='$dir/f'/>"
                + "<copyfile from='$dir/a.txt' to='$dir/b.txt'/><copyfile from='$dir/a.txt' to='$dir/g/.x'/>"
                + "<copyfile from='$dir/w/*.txt' to='$dir/out'/><copyfile from='$dir/a.txt' to='$dir/no/c.txt' iscreatedir='false' errmsg='E'/></installapp>"));
            // Setting targetFolder directly makes $dir resolve to t without walking through the
            // wizard pages.
            form.GetType().GetField("targetFolder", Any).SetValue(form, t);
            List<string> seen = Dialogs.Run(delegate { Call(form, "ToCopyFile"); }, DialogResult.OK);
            form.Dispose();
            Assert.Equal(new string[] { "复制文件[" + t + "/a.txt]\n失败：目录文件夹不存在或者无法创建！" }, seen);
            Assert.True(File.Exists(t + "/f/a.txt"));
            Assert.True(File.Exists(t + "/b.txt"));
            Assert.True(File.Exists(t + "/g/a.txt"));
            // Only 1.txt matches at the top level, but the sub folder is still copied whole with
            // its .dat file.
            Assert.Equal(new string[] { t + "/out/1.txt" }, Directory.GetFiles(t + "/out"));
            Assert.True(File.Exists(t + "/out/sub/3.dat"));
        }

        [Fact]
        public void DriveRootMapsToTheFixedSubfolder()
        {
            InstallApp app = App("<installapp name='甲'/>");
            SetupForm form = new SetupForm(app);
            // Jumps straight to the path page, which OnNextClick checks.
            form.WizardControlProperty.SelectedIndex = 2;
            TextBox path = (TextBox)Field(form, "txtInstallPath");
            // The fixed subfolder, then the last segment of DefaultFolder, however many separators end it.
            List<string> targets = new List<string>();
            foreach (string folder in new string[] { "/opt/Apps/应用/", "/opt/应用//" })
            {
                app.DefaultFolder = folder;
                // Each loop sets the path to the root "/" and records the targetFolder that
                // OnNextClick computes from it.
                path.Clear();
                path.Text = "/";
                Call(form, "OnNextClick", form, new CancelEventArgs());
                targets.Add((string)Field(form, "targetFolder"));
            }
            Assert.Matches("^/[A-Za-z]+/应用$", targets[0]);
            Assert.DoesNotContain("/Apps/", targets[0]);
            // Both values of DefaultFolder end in the segment 应用, so the two targets must match.
            Assert.Equal(targets[0], targets[1]);
            form.Dispose();
        }
    }
}
