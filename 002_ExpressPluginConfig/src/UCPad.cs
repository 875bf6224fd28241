using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 面板：停靠在主窗口中的窗口
    /// </summary>
    public class UCPad : UCConfigBase
    {
        public UCPad()
            : this(new PadXml())
        {
            isNew = true;
        }

        public UCPad(PadXml xml)
            : base(xml, "面板：停靠在主窗口中的窗口。", 2, "标题", "Title", "类名", "Class")
        {
        }
    }
}
