/*
 * Tests how the AddIn model reads and writes add-in XML, and tests the FrmWorkbenchConfig editor
 * built on it. xUnit makes a new instance for each test, so the constructor writes Xml to a temp
 * file and opens a visible form on it, and Dispose removes both temp files. The helpers reach the
 * form's private fields by reflection. They find tree nodes by name, select a node to bring up its
 * editor in panelDetail, fill that editor's numbered text boxes and click tool strip items by
 * field name. Dialogs.Run answers the message boxes and file dialogs that a click opens, and
 * returns their texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ExpressPlugin;
using ExpressPluginConfig;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The add-in model and the add-in file editor ExpressPluginConfig.
    /// </summary>
    public class ConfigTests : IDisposable
    {
        /// <summary>
        /// Every test starts from this add-in: one entry in each list, plus a menu and a context
        /// menu whose items nest four levels deep. That way the deepest item level is read, edited
        /// and written too.
        /// </summary>
        const string Xml = "<addin name='A' version='1'><runtimes><runtime filename='A.dll'/></runtimes>"
            + "<autorun><autostart name='S' class='A.S'/></autorun><pads><pad title='P' class='A.P'/></pads>"
            + "<menus><menu name='M'><menuitem label='I1' class='A.I1'><menuitem label='I2' class='A.I2'>"
            + "<menuitem label='I3' class='A.I3'><menuitem label='I4' class='A.I4'/></menuitem></menuitem></menuitem></menu></menus>"
            + "<toolgroups><toolgroup name='G'><toolitem label='T' class='A.T' image='Img'/></toolgroup></toolgroups>"
            + "<contextmenus><contextmenu name='C'><menuitem label='K1' class='A.K1'><menuitem label='K2' class='A.K2'><menuitem label='K3' class='A.K3'>"
            + "<menuitem label='K4' class='A.K4'/></menuitem></menuitem></menuitem></contextmenu></contextmenus></addin>";

        /// <summary>
        /// These are fixed names in the temp folder. file is what the form edits; other receives
        /// save-as output and serves the round trip and the missing-file case.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "cfgtest.xml");
        readonly string other = Path.Combine(Path.GetTempPath(), "cfgtest2.xml");
        readonly FrmWorkbenchConfig form;

        public ConfigTests()
        {
            File.WriteAllText(file, Xml);
            // The true argument shows the 打开 item. SaveSaveAsOpenRefreshAndExit compares it
            // against a form opened with false.
            form = new FrmWorkbenchConfig(file, true);
            // Showing the form gives it a window handle and makes it Visible. The close-button
            // test sends messages to that handle and checks Visible.
            form.Show();
        }

        public void Dispose()
        {
            if (!form.IsDisposed) form.Dispose();
            if (File.Exists(file)) File.SetAttributes(file, FileAttributes.Normal);
            File.Delete(file);
            File.Delete(other);
        }

        /// <summary>
        /// Reads a private instance field by name and casts it to T. A misspelled name makes
        /// GetField return null, and the call then throws a NullReferenceException.
        /// </summary>
        static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Walks the tree one segment at a time through the string indexer of TreeNodeCollection,
        /// which matches node Name, not Text. For example, "主菜单/M/I1" takes the root named 主菜单,
        /// then its child M, then I1. A missing last segment returns null; a missing earlier
        /// segment throws when its Nodes is read.
        /// </summary>
        static TreeNode Node(TreeView tree, string path)
        {
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string name in path.Split('/'))
            {
                node = nodes[name];
                nodes = node.Nodes;
            }
            return node;
        }

        TreeView Tree
        {
            get { return F<TreeView>(form, "addinTree"); }
        }

        /// <summary>
        /// Selects the node and returns the editor shown for it.
        /// </summary>
        Control Select(string path)
        {
            // Setting SelectedNode makes the form swap that node's editor into panelDetail, so the
            // control read right after is the new editor.
            Tree.SelectedNode = Node(Tree, path);
            return F<Panel>(form, "panelDetail").Controls[0];
        }

        void Click(string item)
        {
            // item names one of the form's ToolStripItem fields, such as New, toolSave or
            // SaveFile. PerformClick runs its handler as a click would.
            F<ToolStripItem>(form, item).PerformClick();
        }

        /// <summary>
        /// Fills the fields of the editor shown, in order.
        /// </summary>
        void Fill(params string[] values)
        {
            // Value i goes to the editor's text box txt(i+1). For example, Fill("N", "A.N", "Img")
            // sets txt1, txt2 and txt3; an editor without such a box makes F throw.
            Control editor = F<Panel>(form, "panelDetail").Controls[0];
            for (int i = 0; i < values.Length; i++)
                F<TextBox>(editor, "txt" + (i + 1)).Text = values[i];
        }

        static AddIn Load(string path)
        {
            AddIn addin = new AddIn();
            Assert.True(addin.LoadFromFile(path));
            return addin;
        }

        [Fact]
        public void SavedFileLoadsBackWithEveryListAndMenuLevel()
        {
            // The shared instance loads the original file, saves a copy to other, and that copy is
            // read back into a separate AddIn. Every asserted value therefore passed through
            // SaveToFile and LoadFromFile.
            AddIn addin = AddIn.GetInstance();
            Assert.True(addin.LoadFromFile(file));
            addin.SaveToFile(other);
            AddIn back = Load(other);
            Assert.Equal("A1", back.Name + back.Version);
            Assert.Equal("A.dll", back.Runtimes[0].FileName);
            Assert.Equal("A.S", back.AutoRun[0].Class);
            Assert.Equal("A.P", back.Pads[0].Class);
            Assert.Equal("A.I3", back.Menus[0].SubMenus[0].SubMenus[0].SubMenus[0].Class);
            Assert.Equal("Img", back.ToolGroups[0].SubTools[0].Image);
            Assert.Equal("A.K2", back.ContextMenus[0].SubMenus[0].SubMenus[0].Class);
            // Saving the same object again, now over the original file, must give text identical
            // to the first save, so writing is repeatable.
            addin.SaveToFile(file);
            Assert.Equal(File.ReadAllText(other), File.ReadAllText(file));
        }

        [Fact]
        public void MissingFileIsFalseMalformedThrows()
        {
            Assert.False(new AddIn().LoadFromFile(other));
            File.WriteAllText(other, "<addin><menus>");
            Assert.Throws<XmlException>(delegate { new AddIn().LoadFromFile(other); });
        }

        [Fact]
        public void StartShowsTreeOfDefaultFile()
        {
            // The program started below opens AddIn.DefaultConfigXml. The path is pointed at the
            // test file here and restored in finally so the other tests see the old value.
            string old = AddIn.DefaultConfigXml;
            AddIn.DefaultConfigXml = file;
            List<string> nodes = new List<string>();
            Control editor = null;
            try
            {
                // Runs the entry point of the assembly that holds UCAddIn. The answer inspects the
                // window that opens and then closes it, which lets the entry point return.
                Dialogs.Run(delegate { typeof(UCAddIn).Assembly.EntryPoint.Invoke(null, null); }, delegate(Form window, string text)
                {
                    TreeView tree = F<TreeView>(window, "addinTree");
                    foreach (TreeNode node in tree.Nodes) nodes.Add(node.Text);
                    nodes.Add(Node(tree, "主菜单/M/I1/I2/I3").Text + Node(tree, "工具栏/G/T").Text + Node(tree, "右键菜单/C/K1/K2").Text);
                    editor = F<Panel>(window, "panelDetail").Controls[0];
                    window.Close();
                });
            }
            finally
            {
                AddIn.DefaultConfigXml = old;
            }
            // Expects seven root nodes in fixed order, then the joined texts of I3, T and K2. The
            // editor shown at start is UCAddIn, the one that 系统设置 shows.
            Assert.Equal(new string[] { "系统设置", "运行库", "启动项", "面板", "主菜单", "工具栏", "右键菜单", "I3TK2" }, nodes.ToArray());
            Assert.IsType<UCAddIn>(editor);
        }

        [Fact]
        public void EachNodeShowsItsEditor()
        {
            // paths[i] pairs with editors[i]. Most fixed roots show a General editor and each
            // child its own editor. A menu item shows UCMenuItem at any depth, as the entries for
            // I2 and K1 show.
            string[] paths = { "系统设置", "运行库", "启动项", "启动项/S", "面板", "面板/P", "主菜单", "主菜单/M", "主菜单/M/I1/I2",
                "工具栏", "工具栏/G", "工具栏/G/T", "右键菜单", "右键菜单/C", "右键菜单/C/K1" };
            Type[] editors = { typeof(UCAddIn), typeof(UCRuntime), typeof(UCAutoStartGeneral), typeof(UCAutoStart), typeof(UCPadGeneral),
                typeof(UCPad), typeof(UCMenuGeneral), typeof(UCMenuPage), typeof(UCMenuItem), typeof(UCToolBarGeneral),
                typeof(UCToolbarGroup), typeof(UCToolbarItem), typeof(UCContextMenuGeneral), typeof(UCContextMenu), typeof(UCMenuItem) };
            for (int i = 0; i < paths.Length; i++)
            {
                Assert.IsType(editors[i], Select(paths[i]));
                // Delete is enabled only below the fixed nodes
                Assert.Equal(paths[i].Contains("/"), F<ToolStripItem>(form, "Delete").Enabled);
            }
        }

        [Fact]
        public void NewAddsChildAtEveryLevelAndRefusesEmptyField()
        {
            string[] parents = { "启动项", "面板", "主菜单", "主菜单/M", "主菜单/M/I1/I2/I3", "工具栏", "工具栏/G", "右键菜单", "右键菜单/C" };
            foreach (string parent in parents)
            {
                Select(parent);
                Click("New");
                Fill("N", "A.N", "Img");
                Click("Save");
                // FullPath joins names with the tree's PathSeparator, a backslash by default. It
                // is turned into '/' to compare with the parent path.
                Assert.Equal(parent + "/N", Tree.SelectedNode.FullPath.Replace('\\', '/'));
            }
            Select("面板");
            Click("toolNew");
            // An empty first field is refused. The message box is answered OK, and 面板 keeps only P
            // and the N added in the loop.
            Fill("", "A.X");
            List<string> seen = Dialogs.Run(delegate { Click("toolSave"); }, DialogResult.OK);
            Assert.Equal(new string[] { "标题不能为空！" }, seen.ToArray());
            Assert.Equal(2, Node(Tree, "面板").Nodes.Count);
            Click("SaveFile");
            // Reloading the written file shows where each N landed. Under I3 it follows I4, so it
            // is SubMenus[1] at the fourth item level. Under C it follows K1. It is the second
            // autorun entry. Under 工具栏 it is a new group with no tools, ToolGroups[1], so the
            // check reads "N" plus "0". Under G it follows T.
            AddIn saved = Load(file);
            Assert.Equal("N", saved.Menus[0].SubMenus[0].SubMenus[0].SubMenus[0].SubMenus[1].Label);
            Assert.Equal("A.N", saved.ContextMenus[0].SubMenus[1].Class);
            Assert.Equal("N0", saved.AutoRun[1].Name + saved.ToolGroups[1].SubTools.Count);
            Assert.Equal("N", saved.ToolGroups[0].SubTools[1].Label);
        }

        [Fact]
        public void EditRenamesNodeAndWritesObjects()
        {
            Select("面板/P");
            Fill("Q", "A.Q");
            Click("Save");
            Assert.Equal("Q", Tree.SelectedNode.Text);
            Assert.Equal("Q", Node(Tree, "面板/Q").Name);
            Select("系统设置");
            Fill("B", "2");
            Click("Save");
            Control runtime = Select("运行库");
            Fill("B.dll");
            F<Button>(runtime, "btnAdd").PerformClick();
            Click("Save");
            Click("SaveFile");
            AddIn saved = Load(file);
            Assert.Equal("QA.Q", saved.Pads[0].Title + saved.Pads[0].Class);
            Assert.Equal("B2", saved.Name + saved.Version);
            Assert.Equal("B.dll", saved.Runtimes[1].FileName);
            // the fourth item level below a menu is kept
            Assert.Equal("A.I4A.K4", saved.Menus[0].SubMenus[0].SubMenus[0].SubMenus[0].SubMenus[0].Class
                + saved.ContextMenus[0].SubMenus[0].SubMenus[0].SubMenus[0].SubMenus[0].Class);
        }

        [Fact]
        public void DeleteAsksAndRemovesNode()
        {
            Select("主菜单/M/I1");
            // Answering No to the confirmation keeps I1 under M. The next Yes, given through the
            // Delete item, removes it.
            Assert.Equal(new string[] { "确定要删除选中节点吗？" }, Dialogs.Run(delegate { Click("toolDelete"); }, DialogResult.No).ToArray());
            Assert.Equal(1, Node(Tree, "主菜单/M").Nodes.Count);
            Dialogs.Run(delegate { Click("Delete"); }, DialogResult.Yes);
            Assert.Equal(0, Node(Tree, "主菜单/M").Nodes.Count);
        }

        [Fact]
        public void SaveSaveAsOpenRefreshAndExit()
        {
            // nothing changed: the file is not written
            File.WriteAllText(file, "");
            Click("SaveFile");
            Assert.Equal("", File.ReadAllText(file));
            Select("面板/P");
            Dialogs.Run(delegate { Click("Delete"); }, DialogResult.Yes);
            File.SetAttributes(file, FileAttributes.ReadOnly);
            Assert.Equal(new string[] { "配置文件无法写入!" }, Dialogs.Run(delegate { Click("SaveFile"); }, DialogResult.Cancel).ToArray());
            File.SetAttributes(file, FileAttributes.Normal);
            File.Delete(file);
            Assert.Equal(new string[] { "配置文件不存在!" }, Dialogs.Run(delegate { Click("SaveFile"); }, DialogResult.OK).ToArray());
            Dialogs.Run(delegate { Click("SaveAsFile"); }, Dialogs.FileName(other));
            Assert.Equal(0, Load(other).Pads.Count);
            // 打开 is hidden when the form is opened with isCanOpenFile false
            using (FrmWorkbenchConfig hidden = new FrmWorkbenchConfig(other, false))
                Assert.NotEqual(F<ToolStripItem>(form, "OpenFile").Available, F<ToolStripItem>(hidden, "OpenFile").Available);
            // 打开 loads the chosen file, 刷新 reloads it over unsaved changes
            File.WriteAllText(file, Xml);
            Dialogs.Run(delegate { Click("OpenFile"); }, Dialogs.FileName(file));
            Assert.Equal(1, Node(Tree, "面板").Nodes.Count);
            Select("面板/P");
            Dialogs.Run(delegate { Click("Delete"); }, DialogResult.Yes);
            Click("toolRefresh");
            Assert.Equal(1, Node(Tree, "面板").Nodes.Count);
            Select("面板/P");
            Dialogs.Run(delegate { Click("Delete"); }, DialogResult.Yes);
            // Exit with unsaved changes asks whether to save. Cancel keeps the form; Yes saves,
            // then closes and disposes it, so the file ends with no pads.
            List<string> seen = Dialogs.Run(delegate { Click("Exit"); }, DialogResult.Cancel);
            Assert.Equal(new string[] { "配置信息已经被修改，是否保存到配置文件中" }, seen.ToArray());
            Assert.False(form.IsDisposed);
            Dialogs.Run(delegate { Click("Exit"); }, DialogResult.Yes);
            Assert.True(form.IsDisposed);
            Assert.Equal(0, Load(file).Pads.Count);
        }

        [Fact]
        public void CloseButtonAsksAndCancelKeepsWindow()
        {
            Select("面板/P");
            Dialogs.Run(delegate { Click("Delete"); }, DialogResult.Yes);
            // WndProc is protected, so it is called by reflection to feed the form the messages
            // that a click on the close button brings.
            MethodInfo wndProc = typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // as Mono sends the close button: WM_SYSCOMMAND SC_CLOSE, then WM_CLOSE
            MethodInvoker close = delegate
            {
                wndProc.Invoke(form, new object[] { Message.Create(form.Handle, 0x112, (IntPtr)0xF060, IntPtr.Zero) });
                wndProc.Invoke(form, new object[] { Message.Create(form.Handle, 0x10, IntPtr.Zero, IntPtr.Zero) });
            };
            // Cancel on the save prompt stops the close. No closes the form without saving, so the
            // file on disk still has its one pad.
            Assert.Equal(new string[] { "配置信息已经被修改，是否保存到配置文件中" }, Dialogs.Run(close, DialogResult.Cancel).ToArray());
            Assert.True(form.Visible);
            Dialogs.Run(close, DialogResult.No);
            Assert.False(form.Visible);
            Assert.Single(Load(file).Pads);
        }
    }
}
