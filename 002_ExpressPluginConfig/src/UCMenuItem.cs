using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 菜单项（主菜单和右键菜单共用）
    /// </summary>
    public class UCMenuItem : UCConfigBase
    {
        public UCMenuItem()
            : this(new MenuItemXml())
        {
            isNew = true;
        }

        public UCMenuItem(MenuItemXml xml)
            : base(xml, "菜单项：点击时执行的命令。选中后点“新建”增加子菜单项。", 2, "标签", "Label", "类名", "Class")
        {
        }
    }

    /// <summary>
    /// 右键菜单下新建的菜单项
    /// </summary>
    public class UCContextMenuItem : UCMenuItem
    {
    }
}
