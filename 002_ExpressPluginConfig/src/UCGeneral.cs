using System;
using System.Windows.Forms;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 分类节点的说明界面
    /// </summary>
    public class UCGeneral : UserControl
    {
        protected Label lblInfo;

        public UCGeneral()
        {
            InitializeComponent();
        }

        protected UCGeneral(string info)
            : this()
        {
            lblInfo.Text = info;
        }

        #region 设计界面代码
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(446, 48);
            this.lblInfo.TabIndex = 0;
            // 
            // UCGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblInfo);
            this.Name = "UCGeneral";
            this.Size = new System.Drawing.Size(470, 360);
            this.ResumeLayout(false);
        }
        #endregion
    }

    public class UCAutoStartGeneral : UCGeneral
    {
        public UCAutoStartGeneral()
            : base("启动项：系统启动时依次执行的命令。点“新建”增加一个启动项。")
        {
        }
    }

    public class UCPadGeneral : UCGeneral
    {
        public UCPadGeneral()
            : base("面板：停靠在主窗口中的窗口。点“新建”增加一个面板。")
        {
        }
    }

    public class UCMenuGeneral : UCGeneral
    {
        public UCMenuGeneral()
            : base("主菜单：主窗口菜单栏上的各页菜单。点“新建”增加一页菜单。")
        {
        }
    }

    public class UCToolBarGeneral : UCGeneral
    {
        public UCToolBarGeneral()
            : base("工具栏：主窗口工具栏上的按钮分组。点“新建”增加一个分组。")
        {
        }
    }

    public class UCContextMenuGeneral : UCGeneral
    {
        public UCContextMenuGeneral()
            : base("右键菜单：控件上弹出的菜单。点“新建”增加一个右键菜单。")
        {
        }
    }
}
