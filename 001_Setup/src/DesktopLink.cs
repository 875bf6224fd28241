/*
 * Holds one desktop shortcut description (name, target, working folder, description and
 * arguments), copied as plain strings from the attributes of a desktoplink XML element; any field
 * whose attribute is missing stays empty.
 */
using System;

namespace Setup
{
    public class DesktopLink : IXmlStorage
    {
        public string Name="";
        public string Target = "";
        public string WorkFolder = "";
        public string Description = "";
        public string Args = "";

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            // The element name is compared ignoring case; a null node or a node with another name
            // leaves every field unchanged.
            if (string.Compare(objectNode.Name, "desktoplink", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                // Each attribute name is lower-cased and checked against every key, so matching
                // ignores case and a repeated attribute overwrites the earlier value.
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("name"))
                    {
                        Name = att.Value;
                    }
                    if (att.Name.ToLower().Equals("target"))
                    {
                        Target = att.Value;
                    }
                    if (att.Name.ToLower().Equals("workfolder"))
                    {
                        WorkFolder = att.Value;
                    }
                    if (att.Name.ToLower().Equals("description")) {
                        Description = att.Value;
                    }
                    if (att.Name.ToLower().Equals("args"))
                    {
                        Args = att.Value;
                    }
                }
            }
        }
        #endregion
    }
}
