using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 工具栏按钮
    /// </summary>
    public class UCToolbarItem : UCConfigBase
    {
        public UCToolbarItem()
            : this(new ToolBarItemXml())
        {
            isNew = true;
        }

        public UCToolbarItem(ToolBarItemXml xml)
            : base(xml, "工具栏按钮：点击时执行的命令，图片为按钮图片的资源名称。", 2, "标签", "Label", "类名", "Class", "图片", "Image")
        {
        }
    }
}
