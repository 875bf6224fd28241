using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 启动项：系统启动时执行的命令
    /// </summary>
    public class UCAutoStart : UCConfigBase
    {
        public UCAutoStart()
            : this(new AutoStartXml())
        {
            isNew = true;
        }

        public UCAutoStart(AutoStartXml xml)
            : base(xml, "启动项：系统启动时执行的命令。", 2, "名称", "Name", "类名", "Class")
        {
        }
    }
}
