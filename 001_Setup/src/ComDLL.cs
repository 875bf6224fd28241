using System;

namespace Setup
{
    /// <summary>
    /// Holds one COM component read from a "comdll" node, registered with regsvr32 after the
    /// install; FileName may use $dir and $appdata.
    /// </summary>
    public class ComDLL : IXmlStorage
    {
        public string FileName = "";

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            if (string.Compare(objectNode.Name, "comdll", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("filename"))
                    {
                        FileName = att.Value;
                    }
                }
            }
        }
        #endregion
    }
}
