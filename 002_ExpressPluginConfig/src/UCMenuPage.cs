using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 主菜单的一页
    /// </summary>
    public class UCMenuPage : UCConfigBase
    {
        public UCMenuPage()
            : this(new MenuXml())
        {
            isNew = true;
        }

        public UCMenuPage(MenuXml xml)
            : base(xml, "主菜单页：选中后点“新建”增加菜单项。", 1, "名称", "Name")
        {
        }
    }
}
