/*
 * Builds and runs the main window from the add-in configuration. InitializeWorkbench creates
 * WorkbenchWindow, whose constructor turns the configured menus, tool groups and pads into
 * controls. Every command, pad and auto-start class is created by CreateObject, which searches the
 * configured runtime assemblies for the type name. MenuService ties each menu item or toolbar
 * button to one command object kept in its Tag. Clicks call Run, and IsEnabled is read again when
 * a drop-down opens, when a context menu is shown, and for toolbar buttons whenever the
 * application goes idle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ExpressPlugin
{
    /// <summary>
    /// 程序中唯一的工作台
    /// </summary>
    public class WorkbenchSingleton
    {
        /// <summary>
        /// Set by InitializeWorkbench before the auto-start commands run, so those commands can
        /// already reach the window through Workbench; null before that.
        /// </summary>
        private static WorkbenchWindow workbench = null;

        public static event EventHandler WorkbenchCreated;

        public static WorkbenchWindow Workbench
        {
            get
            {
                return workbench;
            }
        }

        /// <summary>
        /// 方法描述：由配置创建主窗口，执行启动项，然后运行主窗口直到关闭
        /// </summary>
        public static void InitializeWorkbench()
        {
            AddIn addin = AddIn.GetInstance();
            workbench = new WorkbenchWindow(addin);
            // Auto-start commands run after the window exists but before it is shown; each Class
            // must name an AbstractMenuCommand or the cast throws.
            foreach (AutoStartXml autostart in addin.AutoRun)
            {
                ((AbstractMenuCommand)CreateObject(autostart.Class)).Run();
            }
            if (WorkbenchCreated != null)
            {
                WorkbenchCreated(workbench, EventArgs.Empty);
            }
            // Blocks until the main window closes.
            Application.Run(workbench);
        }

        /// <summary>
        /// 方法描述：在运行库（相对于程序所在目录，即应用程序域的基目录）中查找类并创建对象
        /// </summary>
        public static object CreateObject(string className)
        {
            // Runtimes are tried in configuration order, and the first assembly that contains the
            // type wins. className must be the namespace-qualified name, and the type needs a
            // public parameterless constructor. A missing runtime file throws from LoadFrom
            // instead of being skipped.
            foreach (RuntimeXml runtime in AddIn.GetInstance().Runtimes)
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, runtime.FileName));
                Type type = assembly.GetType(className);
                if (type != null)
                {
                    return Activator.CreateInstance(type);
                }
            }
            throw new TypeLoadException("运行库中未找到类：" + className);
        }
    }

    /// <summary>
    /// 主窗口：主菜单、工具栏、视图选项卡及面板
    /// </summary>
    public class WorkbenchWindow : Form
    {
        private MenuStrip menuStrip;
        private ToolStrip toolStrip;
        private TabControl tabControl;
        private List<IPadContent> pads = new List<IPadContent>();
        private List<Panel> padPanels = new List<Panel>();

        public WorkbenchWindow(AddIn addin)
        {
            InitializeComponent();
            Text = addin.Name;
            // Top-level menus get an empty class name, so they carry no command and only open
            // their submenu.
            foreach (MenuXml menu in addin.Menus)
            {
                menuStrip.Items.Add(MenuService.CreateMenuItem(menu.Name, "", menu.SubMenus));
            }
            foreach (ToolBarGroupXml group in addin.ToolGroups)
            {
                // A separator is added only when the strip already holds items, so none comes
                // before the first group. For example, if the first group is empty, the second
                // group also gets none.
                if (toolStrip.Items.Count > 0)
                {
                    toolStrip.Items.Add(new ToolStripSeparator());
                }
                foreach (ToolBarItemXml tool in group.SubTools)
                {
                    ToolStripButton button = new ToolStripButton(tool.Label, ResourceService.GetImage(tool.Image));
                    MenuService.AddCommand(button, tool.Class);
                    toolStrip.Items.Add(button);
                }
            }
            foreach (PadXml padXml in addin.Pads)
            {
                // The pad type must implement IPadContent and be found in a runtime; an empty
                // configured title keeps the pad's own Title.
                IPadContent pad = (IPadContent)WorkbenchSingleton.CreateObject(padXml.Class);
                if (padXml.Title != "")
                {
                    pad.Title = padXml.Title;
                }
                AddPad(pad);
            }
            // 工具栏按钮在程序空闲时更新可用状态
            Application.Idle += new EventHandler(Application_Idle);
        }

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(800, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(800, 25);
            this.toolStrip.TabIndex = 1;
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 49);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(800, 551);
            this.tabControl.TabIndex = 2;
            // 
            // WorkbenchWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "WorkbenchWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 当前选中的选项卡中的视图，没有选项卡时为null
        /// </summary>
        public IViewContent ActiveViewContent
        {
            get
            {
                if (tabControl.SelectedTab == null)
                {
                    return null;
                }
                // Tag holds the view that ShowView stored.
                return (IViewContent)tabControl.SelectedTab.Tag;
            }
        }

        /// <summary>
        /// 方法描述：在新的选项卡中显示视图并选中它，选项卡标题随视图的Title改变
        /// </summary>
        public void ShowView(IViewContent view)
        {
            TabPage page = new TabPage(view.Title);
            page.Tag = view;
            view.ViewContentControl.Dock = DockStyle.Fill;
            page.Controls.Add(view.ViewContentControl);
            // The handler captures this page, so later Title changes rename it.
            view.TitleChanged += delegate { page.Text = view.Title; };
            tabControl.TabPages.Add(page);
            tabControl.SelectedTab = page;
        }

        /// <summary>
        /// 指定类型的面板，没有时返回null
        /// </summary>
        public IPadContent GetPad(Type type)
        {
            foreach (IPadContent pad in pads)
            {
                // Exact type match: a subclass instance is not returned when its base type is
                // asked for, and the first matching pad wins.
                if (pad.GetType() == type)
                {
                    return pad;
                }
            }
            return null;
        }

        /// <summary>
        /// 方法描述：重新显示所有被关闭的面板
        /// </summary>
        public void ShowAllContents()
        {
            foreach (Panel panel in padPanels)
            {
                panel.Show();
            }
        }

        /// <summary>
        /// 方法描述：面板按DockState停靠，上方的标题栏显示Title，关闭按钮隐藏面板
        /// </summary>
        private void AddPad(IPadContent pad)
        {
            Panel panel = new Panel();
            panel.Dock = pad.DockState;
            panel.Size = pad.MiniSize;
            Panel bar = new Panel();
            bar.Dock = DockStyle.Top;
            bar.Height = 20;
            bar.BackColor = SystemColors.ActiveCaption;
            bar.Visible = pad.IsShowBar;
            Label title = new Label();
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleLeft;
            title.Text = pad.Title;
            pad.TitleChanged += delegate { title.Text = pad.Title; };
            Button close = new Button();
            close.Dock = DockStyle.Right;
            close.Width = 20;
            close.FlatStyle = FlatStyle.Flat;
            close.Font = new Font(close.Font.FontFamily, 7F);
            close.Padding = new Padding(0);
            close.BackColor = SystemColors.Control;
            close.Text = "X";
            close.Visible = pad.IsShowClose;
            // Only hides the panel; the pad stays in pads and padPanels, so GetPad still returns
            // it and ShowAllContents can show it again.
            close.Click += delegate { panel.Hide(); };
            bar.Controls.Add(title);
            // Added after the label, so it is docked first and takes the right 20 pixels before
            // the label fills the rest.
            bar.Controls.Add(close);
            pad.PadControl.Dock = DockStyle.Fill;
            panel.Controls.Add(pad.PadControl);
            // The bar, added last, is docked first at the top, and the pad control fills what
            // remains.
            panel.Controls.Add(bar);
            // 放在选项卡之后、工具栏之前，使面板停靠在菜单和工具栏之下
            Controls.Add(panel);
            // After InitializeComponent the order is tabControl 0, toolStrip 1, menuStrip 2; the
            // panel moves to 1 and pushes the strips to 2 and 3. Docking runs from the highest
            // index down: menu, toolbar, earlier pads, this pad, and the tab control fills the
            // rest. Each later pad therefore sits inside the earlier ones.
            Controls.SetChildIndex(panel, 1);
            pads.Add(pad);
            padPanels.Add(panel);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Only toolbar buttons are refreshed here; menu items are refreshed as their
            // drop-downs open.
            MenuService.UpdateEnabled(toolStrip.Items);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Application.Idle is static and would keep calling this closed window. The new
            // delegate removes the earlier one because delegates compare by target and method.
            Application.Idle -= new EventHandler(Application_Idle);
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// 菜单：由配置创建菜单项，菜单项单击时执行其命令，显示时按命令的IsEnabled设置可用状态
    /// </summary>
    public class MenuService
    {
        /// <summary>
        /// One ContextMenuStrip per name, built on the first request and reused on later calls.
        /// </summary>
        private static Dictionary<string, ContextMenuStrip> contextMenus = new Dictionary<string, ContextMenuStrip>();

        /// <summary>
        /// 方法描述：在控件的x, y处显示配置中该名称的右键菜单
        /// </summary>
        public static void ShowContextMenu(object owner, string name, Control control, int x, int y)
        {
            ContextMenuStrip menu;
            if (!contextMenus.TryGetValue(name, out menu))
            {
                menu = new ContextMenuStrip();
                // Every configured context menu with this name adds its items to the same strip;
                // an unknown name caches an empty menu.
                foreach (ContextMenuXml contextMenu in AddIn.GetInstance().ContextMenus)
                {
                    if (contextMenu.Name == name)
                    {
                        AddMenuItems(menu.Items, contextMenu.SubMenus);
                    }
                }
                contextMenus[name] = menu;
            }
            // Refreshes only the top-level items; deeper ones update when their drop-down opens.
            UpdateEnabled(menu.Items);
            menu.Show(control, x, y);
        }

        internal static ToolStripMenuItem CreateMenuItem(string label, string className, List<MenuItemXml> subMenus)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(label);
            // Each item refreshes its children's Enabled state just before showing them.
            item.DropDownOpening += new EventHandler(item_DropDownOpening);
            AddCommand(item, className);
            // Recurses through AddMenuItems, so the whole nested tree is built at once.
            AddMenuItems(item.DropDownItems, subMenus);
            return item;
        }

        private static void AddMenuItems(ToolStripItemCollection items, List<MenuItemXml> subMenus)
        {
            foreach (MenuItemXml subMenu in subMenus)
            {
                items.Add(CreateMenuItem(subMenu.Label, subMenu.Class, subMenu.SubMenus));
            }
        }

        internal static void AddCommand(ToolStripItem item, string className)
        {
            // An empty class name leaves no Tag and no Click handler. Otherwise one command object
            // is created now, during construction, and reused for every click; a CreateObject
            // failure escapes from the window constructor.
            if (className != "")
            {
                item.Tag = WorkbenchSingleton.CreateObject(className);
                item.Click += new EventHandler(item_Click);
            }
        }

        internal static void UpdateEnabled(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                AbstractMenuCommand command = item.Tag as AbstractMenuCommand;
                if (command != null)
                {
                    // Items without a command keep whatever Enabled state they had.
                    item.Enabled = command.IsEnabled;
                }
            }
        }

        private static void item_DropDownOpening(object sender, EventArgs e)
        {
            UpdateEnabled(((ToolStripMenuItem)sender).DropDownItems);
        }

        /// <summary>
        /// AddCommand wires this handler only after setting Tag, which must hold an
        /// AbstractMenuCommand for the cast to succeed.
        /// </summary>
        private static void item_Click(object sender, EventArgs e)
        {
            ((AbstractMenuCommand)((ToolStripItem)sender).Tag).Run();
        }
    }
}
