using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 工具栏分组
    /// </summary>
    public class UCToolbarGroup : UCConfigBase
    {
        public UCToolbarGroup()
            : this(new ToolBarGroupXml())
        {
            isNew = true;
        }

        public UCToolbarGroup(ToolBarGroupXml xml)
            : base(xml, "工具栏分组：选中后点“新建”增加按钮。", 1, "名称", "Name")
        {
        }
    }
}
