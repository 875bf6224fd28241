using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 右键菜单
    /// </summary>
    public class UCContextMenu : UCConfigBase
    {
        public UCContextMenu()
            : this(new ContextMenuXml())
        {
            isNew = true;
        }

        public UCContextMenu(ContextMenuXml xml)
            : base(xml, "右键菜单：按名称挂到控件上。选中后点“新建”增加菜单项。", 1, "名称", "Name")
        {
        }
    }
}
