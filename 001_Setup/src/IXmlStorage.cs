using System;

namespace Setup
{
    /// <summary>
    /// 接口说明：从XML节点中加载设定值的配置项
    /// </summary>
    public interface IXmlStorage
    {
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        void GetValueFromXml(System.Xml.XmlNode objectNode);
    }
}
