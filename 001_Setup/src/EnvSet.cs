using System;

namespace Setup
{
    /// <summary>
    /// Holds one environment variable setting read from an "envset" node; the install steps do not
    /// apply it.
    /// </summary>
    public class EnvSet : IXmlStorage
    {
        public string Name = "";
        public string Value = "";

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            if (string.Compare(objectNode.Name, "envset", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("name"))
                    {
                        Name = att.Value;
                    }
                    if (att.Name.ToLower().Equals("value"))
                    {
                        Value = att.Value;
                    }
                }
            }
        }
        #endregion
    }
}
