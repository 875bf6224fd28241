using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 运行库：查找类名的程序集列表
    /// </summary>
    public class UCRuntime : UCConfigBase
    {
        private ListBox lstRuntime;
        private Button btnAdd;
        private Button btnModify;
        private Button btnRemove;

        public UCRuntime(List<RuntimeXml> runtimes)
            : base(runtimes, "运行库：查找类名的程序集。“添加”“修改”“删除”列表中的文件，“保存”后生效。", 0, "文件名", null)
        {
            InitializeComponent();
            foreach (RuntimeXml runtime in runtimes)
                lstRuntime.Items.Add(runtime.FileName);
        }

        /// <summary>
        /// 用列表中的文件替换运行库
        /// </summary>
        public override bool ToUpdateValue()
        {
            List<RuntimeXml> runtimes = (List<RuntimeXml>)XmlObject;
            runtimes.Clear();
            foreach (string fileName in lstRuntime.Items)
            {
                RuntimeXml runtime = new RuntimeXml();
                runtime.FileName = fileName;
                runtimes.Add(runtime);
            }
            return true;
        }

        private void lstRuntime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstRuntime.SelectedIndex >= 0)
                txt1.Text = (string)lstRuntime.SelectedItem;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (CheckFilled(1))
                lstRuntime.Items.Add(txt1.Text);
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (lstRuntime.SelectedIndex >= 0 && CheckFilled(1))
                lstRuntime.Items[lstRuntime.SelectedIndex] = txt1.Text;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstRuntime.SelectedIndex >= 0)
                lstRuntime.Items.RemoveAt(lstRuntime.SelectedIndex);
        }

        #region 设计界面代码
        private void InitializeComponent()
        {
            this.lstRuntime = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(80, 95);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "添加";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(161, 95);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(75, 23);
            this.btnModify.TabIndex = 8;
            this.btnModify.Text = "修改";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(242, 95);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "删除";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lstRuntime
            // 
            this.lstRuntime.ItemHeight = 12;
            this.lstRuntime.Location = new System.Drawing.Point(80, 127);
            this.lstRuntime.Name = "lstRuntime";
            this.lstRuntime.Size = new System.Drawing.Size(300, 196);
            this.lstRuntime.TabIndex = 10;
            this.lstRuntime.SelectedIndexChanged += new System.EventHandler(this.lstRuntime_SelectedIndexChanged);
            // 
            // UCRuntime
            // 
            this.Controls.Add(this.lstRuntime);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnAdd);
            this.Name = "UCRuntime";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
