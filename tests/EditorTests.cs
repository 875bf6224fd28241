/*
 * Drives SimpleEditor from start to finish. RunEditor invokes its Program.Main inside Dialogs.Run,
 * runs a test's job on the first workbench window that appears, then closes that window so Main
 * returns. File dialogs opened in the meantime get the path stored in typed, and exception boxes
 * are closed. Each instance works in its own temp folder. It restores AddIn.DefaultConfigXml on
 * Dispose, because some tests point it at an add-in file of their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExpressPlugin;
using SimpleEditor;
using Xunit;

namespace Tests
{
    public class EditorTests : IDisposable
    {
        delegate void Job(WorkbenchWindow window);

        /// <summary>
        /// A fresh folder name for each instance; Dispose deletes it with its contents.
        /// </summary>
        string dir = Path.Combine(Path.GetTempPath(), "EditorTests" + Guid.NewGuid().ToString("N"));
        string defaultConfig = AddIn.DefaultConfigXml;
        // The file name typed into the next file dialog
        string typed;

        public EditorTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            AddIn.DefaultConfigXml = defaultConfig;
            Directory.Delete(dir, true);
        }

        // Starts SimpleEditor's Program.Main; the job runs once on the main window, which is then closed.
        List<string> RunEditor(string[] args, Job job)
        {
            // Main is static and non-public, so it is looked up by reflection in the assembly that
            // holds OutPutPad.
            MethodInfo main = typeof(OutPutPad).Assembly.GetType("SimpleEditor.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // Dialogs.Run answers a window again on each tick until it closes, so done keeps the
            // job to a single run.
            bool done = false;
            // A failing job is caught so the window still closes and Main returns. The exception
            // is thrown again, wrapped, once Run is over.
            Exception failure = null;
            List<string> seen = Dialogs.Run(delegate { main.Invoke(null, new object[] { args }); }, delegate(Form w, string text)
            {
                // The workbench window gets the job. Exception boxes are closed, and any other
                // window with an accept button is answered as a file dialog with typed.
                if (w is WorkbenchWindow)
                {
                    if (done) return;
                    done = true;
                    try { job((WorkbenchWindow)w); }
                    catch (Exception ex) { failure = ex; }
                    w.Close();
                }
                else if (w is ExceptionBox) w.Close();
                else if (w.AcceptButton != null) Dialogs.FileName(typed)(w, text);
            });
            if (failure != null) throw new Exception("job failed", failure);
            // The message lists the texts of every window seen, so a start that never reached the
            // workbench shows what opened instead. A null job needs no workbench.
            Assert.True(done || job == null, string.Join("|", seen.ToArray()));
            return seen;
        }

        // Opens the main menu page (which sets the items' enabled state) and returns the item.
        static ToolStripMenuItem Item(WorkbenchWindow w, string page, string label)
        {
            // Returns null when no item has that label, and throws when the page itself is
            // missing.
            ToolStripMenuItem pageItem = null;
            foreach (ToolStripMenuItem p in w.MainMenuStrip.Items)
                if (p.Text == page) pageItem = p;
            pageItem.ShowDropDown();
            pageItem.HideDropDown();
            foreach (ToolStripItem item in pageItem.DropDownItems)
                if (item.Text == label) return (ToolStripMenuItem)item;
            return null;
        }

        static void Click(WorkbenchWindow w, string page, string label)
        {
            ToolStripMenuItem item = Item(w, page, label);
            Assert.True(item.Enabled, label);
            item.PerformClick();
        }

        static string Log(WorkbenchWindow w)
        {
            return ((OutPutPad)w.GetPad(typeof(OutPutPad))).Controls[0].Text;
        }

        static RichTextBox Editor(WorkbenchWindow w)
        {
            return (RichTextBox)w.ActiveViewContent.ViewContentControl;
        }

        [Fact]
        public void StartShowsSplashThenMainWindowWithMenusToolbarAndPad()
        {
            List<string> splash = new List<string>();
            // The splash is still open (its disposal is queued) when the workbench is created
            EventHandler created = delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is SplashScreenForm) splash.Add(f.Text);
            };
            WorkbenchSingleton.WorkbenchCreated += created;
            try
            {
                // Without arguments the splash shows. The job checks the title, the three menu
                // pages, a four-item toolbar, the visible output pad, and that no document is
                // open.
                RunEditor(new string[0], delegate(WorkbenchWindow w)
                {
                    Assert.Equal("SimpleEditor", w.Text);
                    List<string> pages = new List<string>();
                    foreach (ToolStripItem page in w.MainMenuStrip.Items) pages.Add(page.Text);
                    Assert.Equal(new string[] { "文件", "编辑", "视图" }, pages.ToArray());
                    ToolStrip toolbar = null;
                    foreach (Control c in w.Controls)
                        if (c is ToolStrip && !(c is MenuStrip)) toolbar = (ToolStrip)c;
                    Assert.Equal(4, toolbar.Items.Count);
                    Assert.Equal("新建文件", toolbar.Items[0].Text);
                    Assert.NotNull(toolbar.Items[3].Image);
                    Assert.Equal("输出", ((IPadContent)w.GetPad(typeof(OutPutPad))).Title);
                    Assert.True(((OutPutPad)w.GetPad(typeof(OutPutPad))).Visible);
                    Assert.Null(w.ActiveViewContent);
                });
                // With /NoLogo no splash is shown, so the list ends up holding only the one title
                // from the first run.
                RunEditor(new string[] { "/NoLogo" }, delegate(WorkbenchWindow w) { });
            }
            finally
            {
                WorkbenchSingleton.WorkbenchCreated -= created;
            }
            Assert.Equal(new string[] { "SimpleEditor [1.0] " }, splash.ToArray());
            // Once startup ends, the static splash reference is cleared.
            Assert.Null(SplashScreenForm.SplashScreen);
        }

        [Fact]
        public void SwitchesAreTheArgumentsWithASlashOrDash()
        {
            // Only arguments starting with '/' or '-' count, with that sign removed and case kept.
            // "a.txt" and "x/y" are left out, since the slash in "x/y" is not first.
            SplashScreenForm.SetCommandLineArgs(new string[] { "/nologo", "a.txt", "-Debug", "x/y" });
            Assert.Equal(new string[] { "nologo", "Debug" }, SplashScreenForm.GetParameterList());
        }

        [Fact]
        public void NewOpenSaveAndSaveAsWorkInTabsAndAreLogged()
        {
            string a = Path.Combine(dir, "a.txt");
            File.WriteAllText(a, "第一行");
            RunEditor(new string[] { "/nologo" }, delegate(WorkbenchWindow w)
            {
                // With no document open, saving is disabled.
                Assert.False(Item(w, "文件", "保存文件").Enabled);
                Click(w, "文件", "新建文件");
                Assert.Equal("", Editor(w).Text);
                Assert.Equal("未命名", w.ActiveViewContent.Title);

                // typed is read by the next file dialog, here the one opened by 打开文件.
                typed = a;
                Click(w, "文件", "打开文件");
                Assert.Equal("a.txt", w.ActiveViewContent.Title);
                Assert.Equal("第一行", Editor(w).Text);
                Assert.Contains("打开文件[" + a + "]成功。", Log(w));

                Editor(w).Text = "第二行";
                Click(w, "文件", "保存文件");
                Assert.Equal("第二行", File.ReadAllText(a));
                Assert.Contains("保存文件成功。", Log(w));

                typed = Path.Combine(dir, "b.txt");
                Click(w, "文件", "另存文件");
                // Save-as renames the active tab after the new file, so the a.txt tab is now
                // b.txt.
                Assert.Equal("b.txt", w.ActiveViewContent.Title);
                Assert.Equal("第二行", File.ReadAllText(typed));
                Assert.Contains("另存文件成功。", Log(w));

                // The new file's tab asks for a name on save and takes it as its title
                TabControl tabs = (TabControl)Editor(w).Parent.Parent;
                // Tab 0 is the untitled tab from 新建文件.
                tabs.SelectedIndex = 0;
                Editor(w).Text = "新文件";
                typed = Path.Combine(dir, "c.txt");
                Click(w, "文件", "保存文件");
                Assert.Equal("新文件", File.ReadAllText(typed));
                Assert.Equal("c.txt", tabs.SelectedTab.Text);
                // Two tabs remain: the untitled one, now c.txt, and the one renamed by save-as.
                Assert.Equal(new string[] { "c.txt", "b.txt" }, new string[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text });
            });
        }

        [Fact]
        public void EditCommandsActFromMainAndContextMenuAsIsEnabledSays()
        {
            RunEditor(new string[] { "/nologo" }, delegate(WorkbenchWindow w)
            {
                string[] labels = { "剪切", "复制", "粘贴", "删除", "全选", "字体设置" };
                foreach (string label in labels)
                    Assert.False(Item(w, "编辑", label).Enabled, label);
                // With an empty document only 字体设置 is enabled, since 全选 needs text and 复制 needs a
                // selection.
                Click(w, "文件", "新建文件");
                Assert.True(Item(w, "编辑", "字体设置").Enabled);
                Assert.False(Item(w, "编辑", "全选").Enabled);
                Editor(w).Text = "ab中";
                Assert.False(Item(w, "编辑", "复制").Enabled);
                Click(w, "编辑", "全选");
                Assert.Equal("ab中", Editor(w).SelectedText);
                Click(w, "编辑", "复制");
                // pasting replaces the selection
                Editor(w).Select(1, 1);
                // Select(1, 1) picks "b" from "ab中". Pasting the copied "ab中" over it gives "a" +
                // "ab中" + "中", that is "aab中中".
                Click(w, "编辑", "粘贴");
                Assert.Equal("aab中中", Editor(w).Text);

                // The right-click menu of the text box
                MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                // OnMouseDown is protected. Invoking it with the right button shows the context
                // menu registered as TextContextMenu in MenuService's static contextMenus.
                mouseDown.Invoke(Editor(w), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                ContextMenuStrip menu = ((Dictionary<string, ContextMenuStrip>)typeof(MenuService).GetField("contextMenus", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))["TextContextMenu"];
                Assert.True(menu.Visible);
                Assert.False(menu.Items[0].Enabled);
                Assert.True(menu.Items[2].Enabled);
                menu.Close();
                // Selecting the first three characters, "aab", enables item 3. Clicking it removes
                // them and leaves "中中".
                Editor(w).Select(0, 3);
                mouseDown.Invoke(Editor(w), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                Assert.True(menu.Items[3].Enabled);
                menu.Items[3].PerformClick();
                menu.Close();
                Assert.Equal("中中", Editor(w).Text);
            });
        }

        [Fact]
        public void ClosedPadComesBackAndItsMenuFollowsItsText()
        {
            RunEditor(new string[] { "/nologo" }, delegate(WorkbenchWindow w)
            {
                OutPutPad pad = (OutPutPad)w.GetPad(typeof(OutPutPad));
                // GetPad returns null for a type that is not a pad.
                Assert.Null(w.GetPad(typeof(TextBox)));
                // The pad's parent holds a bar as its second control. The bar's first control
                // shows the pad's title, and its button hides the pad.
                Control bar = pad.Parent.Controls[1];
                Assert.Equal("输出", bar.Controls[0].Text);
                ((Button)bar.Controls[1]).PerformClick();
                Assert.False(pad.Visible);
                Click(w, "视图", "显示所有面板");
                Assert.True(pad.Visible);

                // In the log's context menu, items 0 and 2 are enabled only while the log has
                // text.
                ToolStripItemCollection items = pad.Controls[0].ContextMenuStrip.Items;
                pad.AddOutputMsg("完成");
                Assert.True(items[0].Enabled && items[2].Enabled);
                // Each message is appended after a prefix ending in "] ", followed by a newline.
                Assert.EndsWith("] 完成\n", pad.Controls[0].Text);
                typed = Path.Combine(dir, "log");
                // The save dialog is given "log" and the file appears as log.txt, so the extension
                // is added.
                items[2].PerformClick();
                Assert.Equal(pad.Controls[0].Text, File.ReadAllText(typed + ".txt"));
                // Item 0 clears the log, which disables both items again.
                items[0].PerformClick();
                Assert.Equal("", pad.Controls[0].Text);
                Assert.False(items[0].Enabled || items[2].Enabled);
            });
        }

        [Fact]
        public void WorkbenchFollowsTheAddInFile()
        {
            // Points the program at an add-in file in the test folder; Dispose restores the
            // default path.
            AddIn.DefaultConfigXml = Path.Combine(dir, "AddIn.xml");
            File.WriteAllText(AddIn.DefaultConfigXml, "<addin name='Notes' version='2'><runtimes><runtime filename='SimpleEditor.exe'/></runtimes>"
                + "<autorun><autostart name='n' class='SimpleEditor.doNewFile'/></autorun>"
                + "<menus><menu name='M'><menuitem label='Sub'><menuitem label='New' class='SimpleEditor.doNewFile'/></menuitem></menu></menus></addin>");
            // The window takes its title from the add-in name and has no output pad, since none is
            // listed. The autorun entry opens an untitled document.
            RunEditor(new string[] { "/nologo" }, delegate(WorkbenchWindow w)
            {
                Assert.Equal("Notes", w.Text);
                Assert.Null(w.GetPad(typeof(OutPutPad)));
                Assert.Equal("未命名", w.ActiveViewContent.Title);
                ToolStripMenuItem sub = Item(w, "M", "Sub");
                // Sub's drop-down is opened before its item is clicked, and the click adds a
                // second tab.
                sub.ShowDropDown();
                sub.DropDownItems[0].PerformClick();
                sub.HideDropDown();
                Assert.Equal(2, ((TabControl)Editor(w).Parent.Parent).TabCount);
            });
        }

        [Fact]
        public void StartupFailureShowsTheExceptionBox()
        {
            AddIn.DefaultConfigXml = Path.Combine(dir, "AddIn.xml");
            // Two files that stop startup: truncated XML, and a pad whose class is
            // SimpleEditor.NoPad.
            string[] files = { "<addin name='x'><pads>", "<addin><runtimes><runtime filename='SimpleEditor.exe'/></runtimes><pads><pad class='SimpleEditor.NoPad'/></pads></addin>" };
            foreach (string file in files)
            {
                File.WriteAllText(AddIn.DefaultConfigXml, file);
                // Each run records only the exception box's text. The job is null, so a workbench
                // window reaching RunEditor would throw and fail the test.
                Assert.Equal(new string[] { "加载系统时发生异常，被迫退出。" }, RunEditor(new string[] { "/nologo" }, null).ToArray());
            }
        }
    }
}
