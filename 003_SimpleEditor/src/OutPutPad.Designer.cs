namespace SimpleEditor {
    partial class OutPutPad
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutPutPad));
            this.outputBox = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.itemFontSet = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // outputBox
            // 
            this.outputBox.BackColor = System.Drawing.SystemColors.Window;
            this.outputBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.outputBox.ContextMenuStrip = this.contextMenuStrip;
            this.outputBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputBox.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outputBox.Location = new System.Drawing.Point(0, 0);
            this.outputBox.Name = "outputBox";
            this.outputBox.ReadOnly = true;
            this.outputBox.Size = new System.Drawing.Size(150, 150);
            this.outputBox.TabIndex = 1;
            this.outputBox.Text = "";
            this.outputBox.SelectionChanged += new System.EventHandler(this.outputBox_SelectionChanged);
            this.outputBox.TextChanged += new System.EventHandler(this.outputBox_TextChanged);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemClear,
            this.itemCopy,
            this.itemSave,
            this.itemSeparator,
            this.itemFontSet});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(153, 120);
            // 
            // itemClear
            // 
            this.itemClear.Image = ((System.Drawing.Image)(resources.GetObject("itemClear.Image")));
            this.itemClear.Name = "itemClear";
            this.itemClear.Size = new System.Drawing.Size(152, 22);
            this.itemClear.Text = "清除";
            this.itemClear.Click += new System.EventHandler(this.itemClear_Click);
            // 
            // itemCopy
            // 
            this.itemCopy.Image = ((System.Drawing.Image)(resources.GetObject("itemCopy.Image")));
            this.itemCopy.Name = "itemCopy";
            this.itemCopy.Size = new System.Drawing.Size(152, 22);
            this.itemCopy.Text = "复制";
            this.itemCopy.Click += new System.EventHandler(this.itemCopy_Click);
            // 
            // itemSave
            // 
            this.itemSave.Image = ((System.Drawing.Image)(resources.GetObject("itemSave.Image")));
            this.itemSave.Name = "itemSave";
            this.itemSave.Size = new System.Drawing.Size(152, 22);
            this.itemSave.Text = "保存";
            this.itemSave.Click += new System.EventHandler(this.itemSave_Click);
            // 
            // itemSeparator
            // 
            this.itemSeparator.Name = "itemSeparator";
            this.itemSeparator.Size = new System.Drawing.Size(149, 6);
            // 
            // itemFontSet
            // 
            this.itemFontSet.Image = ((System.Drawing.Image)(resources.GetObject("itemFontSet.Image")));
            this.itemFontSet.Name = "itemFontSet";
            this.itemFontSet.Size = new System.Drawing.Size(152, 22);
            this.itemFontSet.Text = "字体设置";
            this.itemFontSet.Click += new System.EventHandler(this.itemFontSet_Click);
            // 
            // OutPutPad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.outputBox);
            this.Name = "OutPutPad";
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
