/*
 * Edits an add-in configuration as a tree. LoadAddInXml reads the file into an AddIn object, and
 * FillAddInTree mirrors it as seven top-level nodes whose Tag fields hold the model's lists and
 * objects. Selecting a node makes ShowDetail host a matching editor control in the right-hand
 * panel. New shows a blank editor for a child of the selected node, and Save (doSave) pulls the
 * editor's values through IConfigForm and either adds a child node or retags the selected one, so
 * edits live in the tree first. Writing to disk rebuilds the AddIn lists from the current nodes
 * through GetAddInFromTree and then calls AddIn.SaveToFile. The IsChanged flag links these steps:
 * doSave and doDelete set it, a completed write clears it, and both the Exit menu and the window's
 * close button ask before closing while it is set.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ExpressPlugin;
using System.IO;
using System.Resources;

namespace ExpressPluginConfig
{
    public class FrmWorkbenchConfig : System.Windows.Forms.Form
    {
        /// <summary>
        /// 将列定位为一种枚举变量
        /// </summary>
        private enum sveConfig
        {
            /// <summary>
            /// Kind of node last shown by ShowDetail, chosen from the runtime type of its Tag.
            /// doNew uses it to pick which blank editor to open, and addinTree_AfterSelect uses it
            /// to turn the delete commands off for the top-level nodes. Menu items under the
            /// context-menu tree also map to sveMenuItem, because both trees tag their items with
            /// MenuItemXml.
            /// </summary>
            sveAddin = 0,
            sveRuntime,
            sveAutostartGeneral,
            sveAutostart,
            svePadGeneral,
            svePad,
            sveMenuGeneral,
            sveMenuPage,
            sveMenuItem,
            sveToolBarGeneral,
            sveToolbarGroup,
            sveToolbarItem,
            sveContextMenuGeneral,
            sveContextMenu,
            sveContextMenuItem
        }


        /// <summary>
        /// 系统Dll列表，用于Xml中动态更新
        /// </summary>
        public static List<RuntimeXml> sysdll = null;

        // -----------  area for Resource ---------
        const string AddInText = "系统设置";
        /// <summary>
        /// Each constant is used both as the Text and as the Name of one top-level tree node in
        /// FillAddInTree and CreateRootNode.
        /// </summary>
        const string RuntimeText = "运行库";
        const string AutoStartText = "启动项";
        const string PadText = "面板";
        const string MainMenuText = "主菜单";
        const string ToolbarText = "工具栏";
        const string ContextMenuText = "右键菜单";
        //---------------- area for Control ---------------------------
        private ImageList imgTool;
        private ImageList imgType;
        private IContainer components = null;
        private MenuStrip mainmenu;
        private ToolStrip toolbar;
        private ToolStripMenuItem FileMenu;
        private ToolStripMenuItem OpenFile;
        private ToolStripMenuItem SaveFile;
        private ToolStripMenuItem OperationMenu;
        private ToolStripMenuItem SaveAsFile;
        private ToolStripMenuItem Exit;
        private ToolStripMenuItem New;
        private ToolStripMenuItem Delete;
        private ToolStripMenuItem Save;
        private ToolStripButton toolNew;
        private ToolStripButton toolDelete;
        private ToolStripButton toolSave;
        private Panel panel1;
        /// <summary>
        /// Every node's Tag holds the model object or list that the node stands for. ShowDetail,
        /// doSave and GetAddInFromTree go by the Tag's type rather than the node text, so a node
        /// with a null Tag is reported or skipped.
        /// </summary>
        private TreeView addinTree;
        private Splitter splitter1;
        /// <summary>
        /// Holds at most one editor control at a time, placed there by FillDetailWindow. doSave
        /// reads that editor back as Controls[0].
        /// </summary>
        private Panel panelDetail;
        private ToolStripMenuItem RefreshAll;
        private ToolStripButton toolRefresh;

        /// <summary>
        /// Path that Refresh reloads and Save writes to. Open and Save As replace it, so later
        /// saves go to the newly chosen file.
        /// </summary>
        private string addinFileName = AddIn.DefaultConfigXml;
        /// <summary>
        /// Unsaved-edit flag. doSave and doDelete set it, and only a completed doSaveXMLFile clears
        /// it. After a Yes answer, the close paths read it to tell whether the write really
        /// happened.
        /// </summary>
        private bool IsChanged = false;
        /// <summary>
        /// Set when the close button's question is cancelled: Mono sends WM_CLOSE after SC_CLOSE
        /// even when SC_CLOSE is swallowed, and WndProc drops that WM_CLOSE.
        /// </summary>
        private bool closeCancelled = false;
        /// <summary>
        /// Turns true after each completed write of the configuration file. It is public, and
        /// nothing in this form sets it back to false.
        /// </summary>
        public bool IsToUpload = false;
        /// <summary>
        /// Model filled by LoadFromFile. At file save it is replaced by the object that
        /// GetAddInFromTree returns, which is the instance tagged on the first tree node.
        /// </summary>
        private AddIn addin = null;


        /// <summary>
        /// Set only by ShowDetail and read by doNew and addinTree_AfterSelect. Until a node has
        /// been shown it stays sveAddin, and for that value doNew opens no editor.
        /// </summary>
        sveConfig selectedConfigType = sveConfig.sveAddin;

        #region 窗体代码
        /// <summary>
        /// 构造函数，在无参数情况下，加载默认的xml文件
        /// </summary>
        public FrmWorkbenchConfig()
        {
            // The controls must exist before LoadAddInXml runs, because filling the tree writes
            // into addinTree.
            InitializeComponent();
            LoadAddInXml();
        }

        /// <summary>
        /// 带参数加载指定文件名
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="isCanOpenFile"></param>
        public FrmWorkbenchConfig(string configFileName,bool isCanOpenFile)
        {
            InitializeComponent();
            // The name is stored before loading, so LoadAddInXml reads this file instead of the
            // default one.
            addinFileName = configFileName;
            LoadAddInXml();
            // With false, only the Open entry is hidden. Save As stays available and can still
            // change the target file.
            OpenFile.Visible = isCanOpenFile;
        }

        /// <summary>
        /// 加载系统配置文件
        /// </summary>
        private void LoadAddInXml()
        {
            // The field is reassigned before loading. The tree is rebuilt only when LoadFromFile
            // returns true; on false the tree keeps whatever nodes it already had, and an
            // exception only shows its message.
            addin =AddIn.GetInstance();
            try
            {
                if (addin.LoadFromFile(addinFileName))
                    FillAddInTree();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "发生错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 填充详细窗口信息
        /// </summary>
        /// <param name="uc"></param>
        private void FillDetailWindow(UserControl uc)
        {
            //清除原有控件
            panelDetail.Controls.Clear();
            //增加新控件
            panelDetail.Controls.Add(uc);
            //设置新控件充满整个界面
            uc.Dock = DockStyle.Fill;
        }
        #endregion

        #region 树处理函数
        /// <summary>
        /// 根据选中的树节点显示详细信息
        /// </summary>
        private void ShowDetail()
        {
            // With no selected node nothing happens, and the panel keeps its current editor.
            TreeNode node = addinTree.SelectedNode;
            if (node == null) return;
            // The editor is chosen by the Tag's runtime type. The autostart, pad, menu, toolbar
            // and context-menu group nodes get editors built without data, while the runtime list
            // and every single item get an editor bound to that object. A Tag of any other type
            // matches no branch, so both the panel and selectedConfigType stay as they were.
            object tag = node.Tag;
            if (tag != null)
            {
                //配置文件中的基本信息
                if (tag is AddIn)
                {
                    selectedConfigType = sveConfig.sveAddin;
                    AddIn addInXml = tag as AddIn;
                    UCAddIn uc = new UCAddIn(addInXml);
                    FillDetailWindow(uc);
                }
                else if (tag is List<RuntimeXml>)
                {
                    selectedConfigType = sveConfig.sveRuntime;
                    // The editor receives the runtime node's own Tag list. After FillAddInTree,
                    // that list is a copy of addin.Runtimes.
                    UCRuntime uc = new UCRuntime(((List<RuntimeXml>)tag));
                    FillDetailWindow(uc);
                }
                //Autostart的子节点
                else if (tag is List<AutoStartXml>)
                {
                    selectedConfigType = sveConfig.sveAutostartGeneral;
                    UCAutoStartGeneral uc = new UCAutoStartGeneral();
                    FillDetailWindow(uc);
                }
                else if (tag is AutoStartXml)
                {
                    selectedConfigType = sveConfig.sveAutostart;
                    UCAutoStart uc = new UCAutoStart((AutoStartXml)tag);
                    FillDetailWindow(uc);
                }
                //Pad的子节点
                else if (tag is List<PadXml>)
                {
                    selectedConfigType = sveConfig.svePadGeneral;
                    UCPadGeneral uc = new UCPadGeneral();
                    FillDetailWindow(uc);
                }
                else if (tag is PadXml)
                {
                    selectedConfigType = sveConfig.svePad;
                    UCPad uc = new UCPad((PadXml)tag);
                    FillDetailWindow(uc);
                }
                //主菜单的子节点
                else if (tag is List<MenuXml>)
                {
                    selectedConfigType = sveConfig.sveMenuGeneral;
                    UCMenuGeneral uc = new UCMenuGeneral();
                    FillDetailWindow(uc);
                }
                else if (tag is MenuXml)
                {
                    selectedConfigType = sveConfig.sveMenuPage;
                    UCMenuPage uc = new UCMenuPage((MenuXml)tag);
                    FillDetailWindow(uc);
                }
                else if (tag is MenuItemXml)
                {
                    selectedConfigType = sveConfig.sveMenuItem;
                    UCMenuItem uc = new UCMenuItem((MenuItemXml)tag);
                    FillDetailWindow(uc);
                }
                //工具条的子节点
                else if (tag is List<ToolBarGroupXml>)
                {
                    selectedConfigType = sveConfig.sveToolBarGeneral;
                    UCToolBarGeneral uc = new UCToolBarGeneral();
                    FillDetailWindow(uc);
                }
                else if (tag is ToolBarGroupXml)
                {
                    selectedConfigType = sveConfig.sveToolbarGroup;
                    UCToolbarGroup uc = new UCToolbarGroup((ToolBarGroupXml)tag);
                    FillDetailWindow(uc);
                }
                else if (tag is ToolBarItemXml)
                {
                    selectedConfigType = sveConfig.sveToolbarItem;
                    UCToolbarItem uc = new UCToolbarItem((ToolBarItemXml)tag);
                    FillDetailWindow(uc);
                }

                    //右键菜单子节点
                else if (tag is List<ContextMenuXml>)
                {
                    selectedConfigType = sveConfig.sveContextMenuGeneral;
                    UCContextMenuGeneral uc = new UCContextMenuGeneral();
                    FillDetailWindow(uc);
                }
                else if (tag is ContextMenuXml)
                {
                    selectedConfigType = sveConfig.sveContextMenu;
                    UCContextMenu uc = new UCContextMenu((ContextMenuXml)tag);
                    FillDetailWindow(uc);
                }
            }
            else
            {
                // Reached for a node whose Tag is null. The previous editor stays in the panel.
                suMessageBox.MessageBoxInformation("选中的节点未包含必要的数据");
            }
        }

        /// <summary>
        /// 根据树控件的数据结构，生成AddIn对象
        /// </summary>
        /// <returns></returns>
        private AddIn GetAddInFromTree()
        {
            //创建AddIn对象
            AddIn addin = AddIn.GetInstance();

            // With an empty tree, the instance from AddIn.GetInstance is returned as it is.
            // Otherwise the top-level nodes are read in order, and the AddIn node (first in the
            // tree, as FillAddInTree and CreateRootNode build it) becomes the target, so every
            // later list is stored on that tagged object. A list read before it would be stored on
            // the GetInstance object instead.
            if (addinTree.Nodes.Count < 1) return addin;
            for (int i = 0; i < addinTree.Nodes.Count; i++)
            {
                TreeNode node = addinTree.Nodes[i];
                object tag = node.Tag;
                // Top-level nodes without a Tag are ignored.
                if (tag == null)
                    continue;
                if (tag is AddIn)
                {
                    addin = tag as AddIn;
                }
                //运行库节点
                else if (tag is List<RuntimeXml>)
                {
                    // The runtime node's Tag is taken as it stands. Unlike the other groups, it
                    // has no child nodes to rebuild from.
                    List<RuntimeXml> runtimes = tag as List<RuntimeXml>;
                    addin.Runtimes = runtimes;
                }
                //启动项节点
                else if (tag is List<AutoStartXml>)
                {
                    // The autostart and pad lists are rebuilt from the child nodes, so nodes added
                    // by doSave or removed by doDelete show up here. Children whose Tag is not of
                    // the expected type are left out.
                    List<AutoStartXml> List_autoStart = new List<AutoStartXml>();
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        AutoStartXml autostart = subNode.Tag as AutoStartXml;
                        if (autostart != null)
                            List_autoStart.Add(autostart);
                    }
                    addin.AutoRun = List_autoStart;
                }
                //面板节点
                else if (tag is List<PadXml>)
                {
                    List<PadXml> List_pad = new List<PadXml>();
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        PadXml pad = subNode.Tag as PadXml;
                        if (pad != null)
                            List_pad.Add(pad);                  
                    }
                    addin.Pads = List_pad;
                }
                //主菜单节点
                else if (tag is List<MenuXml>)
                {
                    List<MenuXml> List_menu = new List<MenuXml>();
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        MenuXml menu = subNode.Tag as MenuXml;  //一页
                        // The tree is treated as the source of truth: each object's SubMenus is
                        // emptied and then refilled from its child nodes. Clearing is needed
                        // because the tags are the same objects the lists already held, and
                        // appending without clearing would duplicate entries. Five node levels are
                        // read, the page plus four item levels, matching what FillAddInTree
                        // builds.
                        menu.SubMenus.Clear();
                        foreach (TreeNode sub1Node in subNode.Nodes)
                        {
                            MenuItemXml menuItem = sub1Node.Tag as MenuItemXml; //一级菜单
                            menuItem.SubMenus.Clear();
                            foreach (TreeNode sub2Node in sub1Node.Nodes)
                            {
                                MenuItemXml menuItem1 = sub2Node.Tag as MenuItemXml;//二级菜单
                                menuItem1.SubMenus.Clear();

                                foreach ( TreeNode sub3Node in sub2Node.Nodes)
                                {
                                    MenuItemXml menuItem2 = sub3Node.Tag as MenuItemXml;//三级菜单
                                    menuItem2.SubMenus.Clear();

                                    foreach (TreeNode sub4Node in sub3Node.Nodes)
                                    {
                                        MenuItemXml menuItem3 = sub4Node.Tag as MenuItemXml;
                                        // Items at the fourth item level are added with their own
                                        // SubMenus left untouched, since no deeper node level is
                                        // read.
                                        menuItem2.SubMenus.Add(menuItem3);
                                    }
                                    menuItem1.SubMenus.Add(menuItem2);
                                }
                                menuItem.SubMenus.Add(menuItem1);
                            }
                            menu.SubMenus.Add(menuItem);
                        }
                        List_menu.Add(menu);
                    }
                    addin.Menus = List_menu;
                }
                //工具条节点
                else if (tag is List<ToolBarGroupXml>)
                {
                    List<ToolBarGroupXml> List_toolgroup = new List<ToolBarGroupXml>();
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        ToolBarGroupXml group = subNode.Tag as ToolBarGroupXml;
                        // Each group's SubTools is cleared and refilled from its child nodes in
                        // tree order. Children without a ToolBarItemXml tag are skipped.
                        group.SubTools.Clear();
                        foreach (TreeNode sub1Node in subNode.Nodes)
                        {
                            ToolBarItemXml item = sub1Node.Tag as ToolBarItemXml;
                            if (item != null)
                                group.SubTools.Add(item);
                        }
                        List_toolgroup.Add(group);
                    }
                    addin.ToolGroups = List_toolgroup;
                }
                //右键菜单节点
                else if (tag is List<ContextMenuXml>)
                {
                    List<ContextMenuXml> List_menu = new List<ContextMenuXml>();
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        ContextMenuXml menu = subNode.Tag as ContextMenuXml;
                        // Context menus are rebuilt the same way as main-menu pages, down to four
                        // item levels.
                        menu.SubMenus.Clear();
                        foreach (TreeNode sub1Node in subNode.Nodes)
                        {
                            MenuItemXml menuItem = sub1Node.Tag as MenuItemXml; //一级菜单
                            menuItem.SubMenus.Clear();
                            foreach (TreeNode sub2Node in sub1Node.Nodes)
                            {
                                MenuItemXml menuItem1 = sub2Node.Tag as MenuItemXml;//二级菜单
                                menuItem1.SubMenus.Clear();

                                foreach (TreeNode sub3Node in sub2Node.Nodes)
                                {
                                    MenuItemXml menuItem2 = sub3Node.Tag as MenuItemXml;//三级菜单
                                    menuItem2.SubMenus.Clear();

                                    foreach (TreeNode sub4Node in sub3Node.Nodes)
                                    {
                                        MenuItemXml menuItem3 = sub4Node.Tag as MenuItemXml;
                                        menuItem2.SubMenus.Add(menuItem3);
                                    }
                                    menuItem1.SubMenus.Add(menuItem2);
                                }
                                menuItem.SubMenus.Add(menuItem1);
                            }
                            menu.SubMenus.Add(menuItem);
                        }
                        List_menu.Add(menu);
                    }
                    addin.ContextMenus = List_menu;
                }
            }

            return addin;
        }

        /// <summary>
        /// 根据AddIn对象填充树形控件
        /// </summary>
        private void FillAddInTree()
        {
            // All nodes are removed first, so this method can run again after Open or Refresh
            // without duplicating groups. Any editor in the detail panel is left in place.
            addinTree.Nodes.Clear();

            #region 初始化树节点
            //AddIn节点
            TreeNode node = new TreeNode(AddInText);
            node.Name = AddInText;
            // The root node carries the AddIn itself, which GetAddInFromTree later uses as the
            // object to write.
            node.Tag = addin;
            addinTree.Nodes.Add(node);

            //运行库节点

            TreeNode node_runtime = new TreeNode(RuntimeText);
            node_runtime.Name = RuntimeText;
            // The runtime node is tagged with a separate list copied from addin.Runtimes. Adding
            // or removing entries through that tag does not change addin.Runtimes until
            // GetAddInFromTree assigns the list back.
            RuntimeXml[] arr_runtimes = new RuntimeXml[addin.Runtimes.Count];
            addin.Runtimes.CopyTo(arr_runtimes);
            List<RuntimeXml> List_runtime = new List<RuntimeXml>(arr_runtimes);
            node_runtime.Tag = List_runtime;
            addinTree.Nodes.Add(node_runtime);

            // sysdll points at the model's own list, not the copy above, until doSave replaces it
            // with an edited list.
            sysdll = addin.Runtimes;

            //启动项节点
            TreeNode node_autostart = new TreeNode(AutoStartText);
            node_autostart.Name = AutoStartText;
            node_autostart.Tag = addin.AutoRun;
            addinTree.Nodes.Add(node_autostart);
            // The group node's Tag is the model list itself, not a copy. Autostart children are
            // labelled by Name, and pad children by Title.
            foreach (AutoStartXml subXml in addin.AutoRun)
            {
                TreeNode node_auto_sub = new TreeNode(subXml.Name);
                node_auto_sub.Name = subXml.Name;
                node_auto_sub.Tag = subXml;
                node_autostart.Nodes.Add(node_auto_sub);
            }

            //面板节点
            TreeNode node_pad = new TreeNode(PadText);
            node_pad.Name = PadText;
            node_pad.Tag = addin.Pads;
            addinTree.Nodes.Add(node_pad);
            foreach (PadXml subXml in addin.Pads)
            {
                TreeNode node_pad_sub = new TreeNode(subXml.Title);
                node_pad_sub.Name = subXml.Title;
                node_pad_sub.Tag = subXml;
                node_pad.Nodes.Add(node_pad_sub);
            }

            //主菜单
            TreeNode node_main_menu = new TreeNode(MainMenuText);
            node_main_menu.Name = MainMenuText;
            node_main_menu.Tag = addin.Menus;
            addinTree.Nodes.Add(node_main_menu);
            // Each main-menu page is expanded to four levels of MenuItemXml below it. Items deeper
            // than that get no node; because GetAddInFromTree reads only these levels, the
            // fourth-level items keep their own SubMenus unchanged on save.
            foreach (MenuXml subXml in addin.Menus)
            {
                TreeNode node_main_menu_sub = new TreeNode(subXml.Name);
                node_main_menu_sub.Name = subXml.Name;
                node_main_menu_sub.Tag = subXml;
                node_main_menu.Nodes.Add(node_main_menu_sub);

                //一级菜单
                foreach (MenuItemXml subXml1 in subXml.SubMenus)
                {
                    TreeNode node_menu_item1 = new TreeNode(subXml1.Label);
                    node_menu_item1.Name = subXml1.Label;
                    node_menu_item1.Tag = subXml1;
                    node_main_menu_sub.Nodes.Add(node_menu_item1);

                    //二级菜单
                    foreach (MenuItemXml subXml2 in subXml1.SubMenus)
                    {
                        TreeNode node_menu_item2 = new TreeNode(subXml2.Label);
                        node_menu_item2.Name = subXml2.Label;
                        node_menu_item2.Tag = subXml2;
                        node_menu_item1.Nodes.Add(node_menu_item2);

                        //三级菜单
                        foreach (MenuItemXml subXml3 in subXml2.SubMenus)
                        {
                            TreeNode node_menu_item3 = new TreeNode(subXml3.Label);
                            node_menu_item3.Name = subXml3.Label;
                            node_menu_item3.Tag = subXml3;
                            node_menu_item2.Nodes.Add(node_menu_item3);

                            //四级菜单
                            foreach (MenuItemXml subXml4 in subXml3.SubMenus)
                            {
                                TreeNode node_menu_item4 = new TreeNode(subXml4.Label);
                                node_menu_item4.Name = subXml4.Label;
                                node_menu_item4.Tag = subXml4;
                                node_menu_item3.Nodes.Add(node_menu_item4);
                            }
                        }
                    }
                }
            }

            //工具条
            TreeNode node_toolbar = new TreeNode(ToolbarText);
            node_toolbar.Name = ToolbarText;
            node_toolbar.Tag = addin.ToolGroups;
            addinTree.Nodes.Add(node_toolbar);
            // Toolbar groups have a single child level of ToolBarItemXml, labelled by Label.
            foreach (ToolBarGroupXml subXml in addin.ToolGroups)
            {
                TreeNode node_toolbar_sub = new TreeNode(subXml.Name);
                node_toolbar_sub.Name = subXml.Name;
                node_toolbar_sub.Tag = subXml;
                node_toolbar.Nodes.Add(node_toolbar_sub);

                //一级元素
                foreach (ToolBarItemXml subXml1 in subXml.SubTools)
                {
                    TreeNode node_tool_item1 = new TreeNode(subXml1.Label);
                    node_tool_item1.Name = subXml1.Label;
                    node_tool_item1.Tag = subXml1;
                    node_toolbar_sub.Nodes.Add(node_tool_item1);
                }
            }

            //右键菜单
            TreeNode node_ContextMenu = new TreeNode(ContextMenuText);
            node_ContextMenu.Name = ContextMenuText;
            node_ContextMenu.Tag = addin.ContextMenus;
            addinTree.Nodes.Add(node_ContextMenu);
            // Context menus use the same layout as the main menu: a ContextMenuXml node with up to
            // four levels of MenuItemXml below it.
            foreach (ContextMenuXml subXml in addin.ContextMenus)
            {
                TreeNode node_contextMenu = new TreeNode(subXml.Name);
                node_contextMenu.Name = subXml.Name;
                node_contextMenu.Tag = subXml;
                node_ContextMenu.Nodes.Add(node_contextMenu);

                //一级子菜单
                foreach (MenuItemXml subXml1 in subXml.SubMenus)
                {
                    TreeNode node_menu_item1 = new TreeNode(subXml1.Label);
                    node_menu_item1.Name = subXml1.Label;
                    node_menu_item1.Tag = subXml1;
                    node_contextMenu.Nodes.Add(node_menu_item1);

                    //二级子菜单
                    foreach (MenuItemXml subXml2 in subXml1.SubMenus)
                    {
                        TreeNode node_menu_item2 = new TreeNode(subXml2.Label);
                        node_menu_item2.Name = subXml2.Label;
                        node_menu_item2.Tag = subXml2;
                        node_menu_item1.Nodes.Add(node_menu_item2);

                        //三级子菜单
                        foreach (MenuItemXml subXml3 in subXml2.SubMenus)
                        {
                            TreeNode node_menu_item3 = new TreeNode(subXml3.Label);
                            node_menu_item3.Name = subXml3.Label;
                            node_menu_item3.Tag = subXml3;
                            node_menu_item2.Nodes.Add(node_menu_item3);

                            //四级子菜单
                            foreach (MenuItemXml subXml4 in subXml3.SubMenus)
                            {
                                TreeNode node_menu_item4 = new TreeNode(subXml4.Label);
                                node_menu_item4.Name = subXml4.Label;
                                node_menu_item4.Tag = subXml4;
                                node_menu_item3.Nodes.Add(node_menu_item4);
                            }
                        }
                    }
                }
            }
            #endregion

            // The root node is selected after filling, and Update and Refresh repaint the tree at
            // once.
            addinTree.SelectedNode = node;
            addinTree.Update();
            addinTree.Refresh();
        }

        /// <summary>
        /// 新增
        /// </summary>
        private void doNew()
        {
            //如果树控件没有节点，自动创建根节点
            if (addinTree.Nodes.Count < 1)
            {
                // An empty tree gets the seven top-level nodes without children, so a new entry
                // has a group to go under.
                CreateRootNode();
            }

            //生成当前节点的新增界面
            switch (selectedConfigType)
            {
                // Each case opens a blank editor for a child of the selected node. A group node
                // gets an editor for its item type, a menu page or menu item gets a menu-item
                // editor, and a toolbar group gets a toolbar-item editor. For sveAddin,
                // sveRuntime, sveAutostart, svePad and sveToolbarItem no case matches, so the
                // panel keeps its current editor. The node itself is added only by doSave, and
                // only when the editor then reports IsNew.
                case sveConfig.sveAutostartGeneral:
                    UCAutoStart uca = new UCAutoStart();
                    FillDetailWindow(uca);
                    break;
                case sveConfig.svePadGeneral:
                    UCPad ucpad = new UCPad();
                    FillDetailWindow(ucpad);
                    break;
                case sveConfig.sveMenuGeneral:
                    UCMenuPage ucmenu = new UCMenuPage();
                    FillDetailWindow(ucmenu);
                    break;
                case sveConfig.sveMenuPage:
                case sveConfig.sveMenuItem:
                    UCMenuItem ucmenuitem = new UCMenuItem();
                    FillDetailWindow(ucmenuitem);
                    break;
                case sveConfig.sveToolBarGeneral:
                    UCToolbarGroup uctbgroup = new UCToolbarGroup();
                    FillDetailWindow(uctbgroup);
                    break;
                case sveConfig.sveToolbarGroup:
                    UCToolbarItem uctbitem = new UCToolbarItem();
                    FillDetailWindow(uctbitem);
                    break;
                case sveConfig.sveContextMenuGeneral:
                    UCContextMenu ucContextmenu = new UCContextMenu();
                    FillDetailWindow(ucContextmenu);
                    break;
                // sveContextMenu covers a context-menu node. Menu items inside a context menu
                // reach the sveMenuItem case instead, because ShowDetail maps every MenuItemXml
                // tag there.
                case sveConfig.sveContextMenu:
                case sveConfig.sveContextMenuItem:
                    UCContextMenuItem ucContextMenuItem = new UCContextMenuItem();
                    FillDetailWindow(ucContextMenuItem);
                    break;
            }
        }

        /// <summary>
        /// 创建树节点
        /// </summary>
        private void CreateRootNode()
        {
            //AddIn节点
            TreeNode node = new TreeNode(AddInText);
            node.Name = AddInText;
            node.Tag = addin;
            addinTree.Nodes.Add(node);

            //运行库节点
            TreeNode node_runtime = new TreeNode(RuntimeText);
            node_runtime.Name = RuntimeText;
            // Here the runtime node is tagged with addin.Runtimes itself, whereas FillAddInTree
            // tags a copy. No child nodes are created for any group.
            node_runtime.Tag = addin.Runtimes;
            addinTree.Nodes.Add(node_runtime);

            //启动项节点
            TreeNode node_autostart = new TreeNode(AutoStartText);
            node_autostart.Name = AutoStartText;
            node_autostart.Tag = addin.AutoRun;
            addinTree.Nodes.Add(node_autostart);

            //面板节点
            TreeNode node_pad = new TreeNode(PadText);
            node_pad.Name = PadText;
            node_pad.Tag = addin.Pads;
            addinTree.Nodes.Add(node_pad);

            //主菜单
            TreeNode node_main_menu = new TreeNode(MainMenuText);
            node_main_menu.Name = MainMenuText;
            node_main_menu.Tag = addin.Menus;
            addinTree.Nodes.Add(node_main_menu);

            //工具条
            TreeNode node_toolbar = new TreeNode(ToolbarText);
            node_toolbar.Name = ToolbarText;
            node_toolbar.Tag = addin.ToolGroups;
            addinTree.Nodes.Add(node_toolbar);

            //右键菜单
            TreeNode node_ContextMenu = new TreeNode(ContextMenuText);
            node_ContextMenu.Name = ContextMenuText;
            node_ContextMenu.Tag = addin.ContextMenus;
            addinTree.Nodes.Add(node_ContextMenu);

            addinTree.SelectedNode = node;
            addinTree.Update();
            addinTree.Refresh();
        }

        /// <summary>
        /// 保存树控件的信息到缓存(即AddIn对象)
        /// </summary>
        private void doSave()
        {
            // Works only when the panel holds an editor that implements IConfigForm; otherwise it
            // returns without a message. If ToUpdateValue returns false, the tree and IsChanged
            // are left untouched.
            if (panelDetail.Controls.Count < 1) return;
            Control uc = panelDetail.Controls[0];
            if (!(uc is IConfigForm)) return;
            IConfigForm ucf = uc as IConfigForm;
            bool bResult = ucf.ToUpdateValue();
            if (bResult)
            {

                // XmlObject is the edited or newly created model object, and its type decides the
                // node text. Autostart entries, menu pages, toolbar groups and context menus use
                // Name; pads use Title; menu and toolbar items use Label. For any other type, the
                // text stays "untitled" and the Tag stays null.
                object xml_object = ucf.XmlObject;
                //更新树控件对应节点的标识
                TreeNode selectedNode = addinTree.SelectedNode;
                string nodeName = "untitled";
                object nodeTag = null;
                // IsChanged is set for every successful ToUpdateValue, including the AddIn and
                // runtime cases, which only retag the node.
                IsChanged = true;
                if (xml_object is AddIn)
                {
                    AddIn modifyObject = xml_object as AddIn;
                    //没有做任何操作，只保存,这样当前state会有变化
                    selectedNode.Tag = modifyObject;                   
                }
                else if (xml_object is List<RuntimeXml>)
                {
                    //系统动态更新的dll
                    List<RuntimeXml> modifyObject = xml_object as List<RuntimeXml>;
                    selectedNode.Tag = modifyObject;
                    // Editing the runtime list also replaces the static sysdll, so code reading it
                    // sees the edited list before anything is written to disk.
                    sysdll = modifyObject;
                }
                else if (xml_object is AutoStartXml)
                {
                    AutoStartXml modifyObject = xml_object as AutoStartXml;
                    nodeName = modifyObject.Name;
                    nodeTag = modifyObject;
                }
                else if (xml_object is PadXml)
                {
                    PadXml modifyObject = xml_object as PadXml;
                    nodeName = modifyObject.Title;
                    nodeTag = modifyObject;
                }
                else if (xml_object is MenuXml)
                {
                    MenuXml modifyObject = xml_object as MenuXml;
                    nodeName = modifyObject.Name;
                    nodeTag = modifyObject;
                }
                else if (xml_object is MenuItemXml)
                {
                    MenuItemXml modifyObject = xml_object as MenuItemXml;
                    nodeName = modifyObject.Label;
                    nodeTag = modifyObject;
                }
                else if (xml_object is ToolBarGroupXml)
                {
                    ToolBarGroupXml modifyObject = xml_object as ToolBarGroupXml;
                    nodeName = modifyObject.Name;
                    nodeTag = modifyObject;
                }
                else if (xml_object is ToolBarItemXml)
                {
                    ToolBarItemXml modifyObject = xml_object as ToolBarItemXml;
                    nodeName = modifyObject.Label;
                    nodeTag = modifyObject;
                }
                else if (xml_object is ContextMenuXml)
                {
                    ContextMenuXml modifyObject = xml_object as ContextMenuXml;
                    if (modifyObject != null)
                    {
                        nodeName = modifyObject.Name;
                        nodeTag = modifyObject;
                    }                     
                }
                //系统设置与运行库节点只更新标识
                if (xml_object is AddIn || xml_object is List<RuntimeXml>)
                    return;
                // For the remaining types, the editor decides what happens. When it reports IsNew,
                // the object becomes a child of the selected node; otherwise the selected node
                // itself is renamed and retagged. The model lists are not touched here;
                // GetAddInFromTree picks up the change from the tree when the file is saved.
                if (ucf.IsNew)
                {
                    //进行“新增”操作
                    TreeNode newNode = new TreeNode(nodeName);
                    newNode.Name = nodeName;
                    newNode.Tag = nodeTag;
                    selectedNode.Nodes.Add(newNode);
                    selectedNode.Expand();
                    // Selecting the new node hands it to the tree's selection handler, which shows
                    // it in the panel.
                    addinTree.SelectedNode = newNode;
                }
                else
                {
                    //进行更新操作
                    selectedNode.Text = nodeName;
                    selectedNode.Name = nodeName;
                    selectedNode.Tag = nodeTag;
                }
            }
        }

        /// <summary>
        /// 删除树控件中的节点
        /// </summary>
        private void doDelete()
        {
            // Does nothing on an empty tree.
            if (addinTree.Nodes.Count > 0)
            {
                TreeNode selectedNode = addinTree.SelectedNode;
                if (selectedNode == null)
                {
                    suMessageBox.MessageBoxInformation("请选择要删除的节点");
                }
                else
                {
                    DialogResult bResult = suMessageBox.MessageBoxQuestion("确定要删除选中节点吗？");
                    if (bResult == DialogResult.Yes)
                    {
                        // Only the tree node, with its children, is removed. The model objects
                        // leave the AddIn lists when GetAddInFromTree rebuilds them at file save.
                        selectedNode.Remove();
                        IsChanged = true;
                    }
                }
            }
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            doExit();
        }


        private void addinTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //显示详细信息
            ShowDetail();

            //不能删除的子节点
            switch (selectedConfigType)
            {
                // The seven top-level nodes cannot be deleted, because GetAddInFromTree finds each
                // model list only through its top-level node. Every other kind enables both delete
                // commands. When a Tag matches no branch in ShowDetail, the previous kind decides.
                case sveConfig.sveAddin:
                case sveConfig.sveRuntime:
                case sveConfig.sveAutostartGeneral:
                case sveConfig.svePadGeneral:
                case sveConfig.sveMenuGeneral:
                case sveConfig.sveToolBarGeneral:
                case sveConfig.sveContextMenuGeneral:
                    Delete.Enabled = false;
                    toolDelete.Enabled = false;
                    break;
                default:
                    Delete.Enabled = true;
                    toolDelete.Enabled = true;
                    break;

            }
        }
        #endregion

        #region 菜单操作函数
        private void doOpenXmlFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "XML文件|*.xml";
            DialogResult bResult = openFileDialog.ShowDialog();
            if (bResult == DialogResult.OK)
            {
                // The chosen file becomes the save target. It is loaded into the existing addin
                // object, and then the tree is rebuilt from that object. IsChanged is not reset.
                addinFileName = openFileDialog.FileName;
                addin.LoadFromFile(addinFileName);
                FillAddInTree();
            }
            
        }

        /// <summary>
        /// Rebuilds the model from the tree and writes it to addinFileName, which must already
        /// exist. IsChanged is cleared and IsToUpload set only after SaveToFile returns, so callers
        /// read IsChanged afterwards to learn whether the write happened.
        /// </summary>
        private void doSaveXMLFile()
        {
            //将本地变量赋值给Addin对象
            addin = GetAddInFromTree();
            //写文件中
            if (File.Exists(addinFileName))
            {
                FileAttributes fat = File.GetAttributes(addinFileName);
                // The attribute set is turned into its flag text and searched for the ReadOnly
                // name. For example, a file marked ReadOnly and Archive gives "ReadOnly, Archive",
                // which matches.
                if (fat.ToString().Contains(FileAttributes.ReadOnly.ToString()))
                {
                    //配置文件只读，重试则重新保存，取消则退出
                    DialogResult send = MessageBox.Show("配置文件无法写入!", "警告", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                    if (send == DialogResult.Retry)
                    {
                        // Retry calls the whole method again, which rebuilds the model and
                        // re-reads the attributes. The prompt repeats until the attribute is gone
                        // or the user cancels, and the return stops this call from writing a
                        // second time.
                        doSaveXMLFile();
                        return;
                    }
                    if (send == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                addin.SaveToFile(addinFileName);
                IsChanged = false;
                IsToUpload = true;
            }
            else
            {
                // A missing file is not created here. Save As creates one before calling this
                // method.
                MessageBox.Show("配置文件不存在!", "保存失败", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void doSaveAsXmlFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = "XML文件|*.xml";
            DialogResult bResult = saveFileDialog.ShowDialog();
            if (bResult == DialogResult.OK)
            {
                // The new path is kept even if the write below is then cancelled.
                addinFileName = saveFileDialog.FileName;
                // 保存只写入已存在的文件，新文件先建立
                if (!File.Exists(addinFileName)) File.Create(addinFileName).Close();
                // The stream from File.Create was closed at once, so the file is not held open
                // while doSaveXMLFile writes to it.
                doSaveXMLFile();
            }
        }

        /// <summary>
        /// Menu items and toolbar buttons route to the same do* methods. toolRefresh is wired
        /// directly to RefreshAll_Click.
        /// </summary>
        private void New_Click(object sender, EventArgs e)
        {
            doNew();
        }

        private void Save_Click(object sender, EventArgs e)
        {
            doSave();
        }

        private void toolNew_Click(object sender, EventArgs e)
        {
            doNew();
        }

        private void toolSave_Click(object sender, EventArgs e)
        {
            doSave();
        }
        private void toolDelete_Click(object sender, EventArgs e)
        {
            doDelete();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            doDelete();
        }

        private void doExit()
        {
            // Cancel keeps the form open. No leaves it without writing. Yes writes and then
            // closes, or keeps the form open when the write does not happen.
            if (IsChanged)
            {
                DialogResult bResult = suMessageBox.MessageBoxQuestionEx(this, "配置信息已经被修改，是否保存到配置文件中");
                if (bResult == DialogResult.Cancel)
                    return;
                else if(bResult ==DialogResult.Yes)
                {
                    doSaveXMLFile();
                    // doSaveXMLFile leaves IsChanged true when the file is missing, or when it is
                    // read-only and the user cancels, so in those cases the form stays open.
                    if (IsChanged) return;
                }
            }

            // The flag is cleared first because Close sends WM_CLOSE through WndProc, which would
            // otherwise drop that message after an earlier cancelled close.
            closeCancelled = false;
            this.Close();
            this.Dispose();
        }
        #endregion

        #region 重写函数
        /// <summary>
        /// Intercepts the close button so unsaved changes can be offered for saving. Every message
        /// not stopped below is passed on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x10 && closeCancelled)   // WM_CLOSE 取消关闭后Mono仍发送
            {
                closeCancelled = false;
                return;
            }
            // The second if is the body of the first. The low four bits of wParam are masked off
            // before comparing; for example, 0xF063 & 0xFFF0 gives 0xF060, which still counts as a
            // close.
            if (m.Msg == 0x112)   // WM_SYSCOMMAND 系统命令
            if (((int)m.WParam & 0xfff0) == 0xf060) //SC_CLOSE 关闭窗体，低四位由系统使用
            {
                // With no unsaved changes, or with the No answer, the message falls through to
                // base, and the window closes without writing.
                if (IsChanged)
                {
                    DialogResult bResult = suMessageBox.MessageBoxQuestionEx(this,"配置信息已经被修改，是否保存到配置文件中");
                    if (bResult == DialogResult.Cancel)
                    {
                        // Returning without calling base swallows the close, and the flag makes
                        // WndProc drop the WM_CLOSE that follows as well.
                        closeCancelled = true;
                        return;
                    }
                    else if (bResult == DialogResult.Yes)
                    {
                        doSaveXMLFile();
                        // 未能写入时不关闭
                        if (IsChanged)
                        {
                            // If IsChanged is still true after a Yes, nothing was written, so the
                            // close is stopped the same way as for Cancel.
                            closeCancelled = true;
                            return;
                        }
                    }
                }
            }
            base.WndProc(ref m);
        }
        #endregion

        #region 窗体事件处理函数
        private void OpenFile_Click(object sender, EventArgs e)
        {
            doOpenXmlFile();
        }

        private void SaveFile_Click(object sender, EventArgs e)
        {
            // Writes only when there are unsaved changes; with IsChanged false, this menu item
            // does nothing.
            if (IsChanged)
            {
                doSaveXMLFile();
            }
        }

        private void SaveAsFile_Click(object sender, EventArgs e)
        {
            doSaveAsXmlFile();
        }

        private void RefreshAll_Click(object sender, EventArgs e)
        {
            // Reloads addinFileName and rebuilds the tree, throwing away edits held only in tree
            // nodes. IsChanged keeps its current value.
            LoadAddInXml();
        }
        #endregion

        #region 设计界面代码
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the two image lists created in InitializeComponent, so disposing it
            // releases them together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWorkbenchConfig));
            this.imgTool = new System.Windows.Forms.ImageList(this.components);
            this.imgType = new System.Windows.Forms.ImageList(this.components);
            this.mainmenu = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsFile = new System.Windows.Forms.ToolStripMenuItem();
            this.Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.OperationMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.New = new System.Windows.Forms.ToolStripMenuItem();
            this.Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Save = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.toolNew = new System.Windows.Forms.ToolStripButton();
            this.toolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.addinTree = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelDetail = new System.Windows.Forms.Panel();
            this.mainmenu.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgTool
            // 
            this.imgTool.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTool.ImageStream")));
            this.imgTool.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTool.Images.SetKeyName(0, "");
            this.imgTool.Images.SetKeyName(1, "");
            this.imgTool.Images.SetKeyName(2, "");
            this.imgTool.Images.SetKeyName(3, "");
            this.imgTool.Images.SetKeyName(4, "");
            this.imgTool.Images.SetKeyName(5, "");
            this.imgTool.Images.SetKeyName(6, "");
            this.imgTool.Images.SetKeyName(7, "");
            this.imgTool.Images.SetKeyName(8, "");
            this.imgTool.Images.SetKeyName(9, "");
            this.imgTool.Images.SetKeyName(10, "");
            this.imgTool.Images.SetKeyName(11, "");
            this.imgTool.Images.SetKeyName(12, "");
            this.imgTool.Images.SetKeyName(13, "");
            this.imgTool.Images.SetKeyName(14, "");
            // 
            // imgType
            // 
            this.imgType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgType.ImageStream")));
            this.imgType.TransparentColor = System.Drawing.Color.Transparent;
            this.imgType.Images.SetKeyName(0, "smDatasetInfoTIN.ico");
            this.imgType.Images.SetKeyName(1, "LayerControl.ico");
            this.imgType.Images.SetKeyName(2, "smDatasetInfoTabular.ico");
            this.imgType.Images.SetKeyName(3, "output.ico");
            this.imgType.Images.SetKeyName(4, "smImageFileInfo.ico");
            this.imgType.Images.SetKeyName(5, "smDataHistoryInfo.ico");
            this.imgType.Images.SetKeyName(6, "smDatasetDirInfo.ico");
            this.imgType.Images.SetKeyName(7, "smDatasourceInfo.ico");
            this.imgType.Images.SetKeyName(8, "smDistrictCodeInfo.ico");
            this.imgType.Images.SetKeyName(9, "smMapSheetInfo.ico");
            // 
            // mainmenu
            // 
            this.mainmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.OperationMenu});
            this.mainmenu.Location = new System.Drawing.Point(0, 0);
            this.mainmenu.Name = "mainmenu";
            this.mainmenu.Size = new System.Drawing.Size(792, 24);
            this.mainmenu.TabIndex = 0;
            this.mainmenu.Text = "主菜单";
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenFile,
            this.SaveFile,
            this.SaveAsFile,
            this.Exit});
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(59, 20);
            this.FileMenu.Text = "文件(&F)";
            // 
            // OpenFile
            // 
            this.OpenFile.Name = "OpenFile";
            this.OpenFile.Size = new System.Drawing.Size(160, 22);
            this.OpenFile.Text = "打开配置文件(&O)";
            this.OpenFile.Click += new System.EventHandler(this.OpenFile_Click);
            // 
            // SaveFile
            // 
            this.SaveFile.Name = "SaveFile";
            this.SaveFile.Size = new System.Drawing.Size(160, 22);
            this.SaveFile.Text = "保存配置文件(&S)";
            this.SaveFile.Click += new System.EventHandler(this.SaveFile_Click);
            // 
            // SaveAsFile
            // 
            this.SaveAsFile.Name = "SaveAsFile";
            this.SaveAsFile.Size = new System.Drawing.Size(160, 22);
            this.SaveAsFile.Text = "另存为(&A)";
            this.SaveAsFile.Click += new System.EventHandler(this.SaveAsFile_Click);
            // 
            // Exit
            // 
            this.Exit.Name = "Exit";
            this.Exit.Size = new System.Drawing.Size(160, 22);
            this.Exit.Text = "退出(&E)";
            this.Exit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // OperationMenu
            // 
            this.OperationMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.New,
            this.Delete,
            this.Save,
            this.RefreshAll});
            this.OperationMenu.Name = "OperationMenu";
            this.OperationMenu.Size = new System.Drawing.Size(41, 20);
            this.OperationMenu.Text = "操作";
            // 
            // New
            // 
            this.New.Image = ((System.Drawing.Image)(resources.GetObject("New.Image")));
            this.New.Name = "New";
            this.New.Size = new System.Drawing.Size(112, 22);
            this.New.Text = "新建(&N)";
            this.New.Click += new System.EventHandler(this.New_Click);
            // 
            // Delete
            // 
            this.Delete.Image = ((System.Drawing.Image)(resources.GetObject("Delete.Image")));
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(112, 22);
            this.Delete.Text = "删除(&D)";
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // Save
            // 
            this.Save.Image = ((System.Drawing.Image)(resources.GetObject("Save.Image")));
            this.Save.Name = "Save";
            this.Save.Size = new System.Drawing.Size(112, 22);
            this.Save.Text = "保存(&S)";
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // RefreshAll
            // 
            this.RefreshAll.Image = ((System.Drawing.Image)(resources.GetObject("RefreshAll.Image")));
            this.RefreshAll.Name = "RefreshAll";
            this.RefreshAll.Size = new System.Drawing.Size(112, 22);
            this.RefreshAll.Text = "刷新(&R)";
            this.RefreshAll.Click += new System.EventHandler(this.RefreshAll_Click);
            // 
            // toolbar
            // 
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNew,
            this.toolDelete,
            this.toolSave,
            this.toolRefresh});
            this.toolbar.Location = new System.Drawing.Point(0, 24);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(792, 25);
            this.toolbar.TabIndex = 1;
            this.toolbar.Text = "工具栏";
            // 
            // toolNew
            // 
            this.toolNew.Image = ((System.Drawing.Image)(resources.GetObject("toolNew.Image")));
            this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNew.Name = "toolNew";
            this.toolNew.Size = new System.Drawing.Size(49, 22);
            this.toolNew.Text = "新建";
            this.toolNew.Click += new System.EventHandler(this.toolNew_Click);
            // 
            // toolDelete
            // 
            this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
            this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(49, 22);
            this.toolDelete.Text = "删除";
            this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
            // 
            // toolSave
            // 
            this.toolSave.Image = ((System.Drawing.Image)(resources.GetObject("toolSave.Image")));
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(49, 22);
            this.toolSave.Text = "保存";
            this.toolSave.ToolTipText = "临时保存";
            this.toolSave.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // toolRefresh
            // 
            this.toolRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRefresh.Image")));
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(49, 22);
            this.toolRefresh.Text = "刷新";
            this.toolRefresh.Click += new System.EventHandler(this.RefreshAll_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.addinTree);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(298, 524);
            this.panel1.TabIndex = 2;
            // 
            // addinTree
            // 
            this.addinTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addinTree.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.addinTree.HideSelection = false;
            this.addinTree.Location = new System.Drawing.Point(0, 0);
            this.addinTree.Name = "addinTree";
            this.addinTree.Size = new System.Drawing.Size(298, 524);
            this.addinTree.TabIndex = 0;
            this.addinTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.addinTree_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.splitter1.Location = new System.Drawing.Point(298, 49);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 524);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // panelDetail
            // 
            this.panelDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetail.Location = new System.Drawing.Point(301, 49);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(491, 524);
            this.panelDetail.TabIndex = 4;
            // 
            // FrmWorkbenchConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.panelDetail);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.mainmenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainmenu;
            this.Name = "FrmWorkbenchConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统界面配置";
            this.mainmenu.ResumeLayout(false);
            this.mainmenu.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
