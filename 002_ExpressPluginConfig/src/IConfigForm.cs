using System;

namespace ExpressPluginConfig
{
    /// <summary>
    /// 详细信息界面的公共接口
    /// </summary>
    public interface IConfigForm
    {
        /// <summary>
        /// 检查界面上的输入，有错误时提示并返回false；否则写入对象（新建时创建对象），返回true
        /// </summary>
        bool ToUpdateValue();

        /// <summary>
        /// 界面编辑的对象
        /// </summary>
        object XmlObject { get; }

        /// <summary>
        /// 是否为新建界面
        /// </summary>
        bool IsNew { get; }
    }
}
