using System;

namespace Setup
{
    /// <summary>
    /// Holds one command read from a "runcmd" node, run after the install and waited on; CmdPath
    /// may use $dir and $appdata.
    /// </summary>
    public class RunCmd : IXmlStorage
    {
        public string CmdPath = "";
        public string CmdArgs = "";

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            if (string.Compare(objectNode.Name, "runcmd", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("cmdpath"))
                    {
                        CmdPath = att.Value;
                    }
                    if (att.Name.ToLower().Equals("cmdargs"))
                    {
                        CmdArgs = att.Value;
                    }
                }
            }
        }
        #endregion
    }
}
