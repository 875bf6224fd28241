using System;

namespace Setup
{
    /// <summary>
    /// Holds one Start-menu shortcut read from a "programlink" node; Folder is the menu folder
    /// (ending with a separator), and the shortcut is also copied to Quick Launch and Startup when
    /// IsAddToQuickstart and IsAutostart are true (both default to false).
    /// </summary>
    public class ProgramLink : IXmlStorage
    {
        public string Name = "";
        public string Folder = "";
        public string Target = "";
        public string WorkFolder = "";
        public string Description = "";
        public string Args = "";
        public bool IsAddToQuickstart = false;
        public bool IsAutostart = false;

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            if (string.Compare(objectNode.Name, "programlink", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("name"))
                    {
                        Name = att.Value;
                    }
                    if (att.Name.ToLower().Equals("folder"))
                    {
                        Folder = att.Value;
                    }
                    if (att.Name.ToLower().Equals("target"))
                    {
                        Target = att.Value;
                    }
                    if (att.Name.ToLower().Equals("workfolder"))
                    {
                        WorkFolder = att.Value;
                    }
                    if (att.Name.ToLower().Equals("description"))
                    {
                        Description = att.Value;
                    }
                    if (att.Name.ToLower().Equals("args"))
                    {
                        Args = att.Value;
                    }
                    // A value that is not "true" or "false" is swallowed, leaving the default.
                    if (att.Name.ToLower().Equals("isaddtoquickstart"))
                    {
                        try
                        {
                            IsAddToQuickstart = Boolean.Parse(att.Value);
                        }
                        catch { }
                    }
                    if (att.Name.ToLower().Equals("isautostart"))
                    {
                        try
                        {
                            IsAutostart = Boolean.Parse(att.Value);
                        }
                        catch { }
                    }
                }
            }
        }
        #endregion
    }
}
