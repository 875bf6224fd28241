/*
 * Holds one registry setting (a key path, a value name and the value text) read as strings from
 * the attributes of a regset XML element; each field stays empty when its attribute is missing.
 */
using System;

namespace Setup
{
    public class RegSet : IXmlStorage
    {
        public string RegPath = "";
        public string KeyName = "";
        public string KeyValue = "";

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            // Element and attribute names are both matched ignoring case, and a repeated attribute
            // overwrites the earlier value.
            if (string.Compare(objectNode.Name, "regset", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("regpath"))
                    {
                        RegPath = att.Value;
                    }
                    if (att.Name.ToLower().Equals("keyname"))
                    {
                        KeyName = att.Value;
                    }
                    if (att.Name.ToLower().Equals("keyvalue"))
                    {
                        KeyValue = att.Value;
                    }
                }
            }
        }
        #endregion
    }
}
