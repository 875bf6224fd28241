using System;
using ExpressPlugin;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 系统设置：配置的名称和版本
    /// </summary>
    public class UCAddIn : UCConfigBase
    {
        public UCAddIn(AddIn addin)
            : base(addin, "系统设置：系统的名称（显示为主窗口标题）和版本。", 1, "名称", "Name", "版本", "Version")
        {
        }
    }
}
