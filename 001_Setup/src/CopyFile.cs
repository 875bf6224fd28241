/*
 * Holds one file-copy instruction read from a copyfile XML element: GetValueFromXml copies the
 * element's attributes into the public fields, which are the file name, source, destination, a cut
 * flag, a create-directory flag and an error message.
 */
using System;

namespace Setup
{
    public class CopyFile : IXmlStorage
    {
        public string FileName = "";
        public string From = "";
        public string To = "";
        /// <summary>
        /// IsCut and IsCreateDir keep these defaults (false and true) when their attribute is
        /// absent or fails to parse.
        /// </summary>
        public bool IsCut = false;
        public bool IsCreateDir = true;
        public string ErrMsg = "";

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(System.Xml.XmlNode objectNode)
        {
            if (objectNode == null) return;

            // Only an element named copyfile, compared ignoring case, is read; any other node
            // leaves every field at its default or earlier value.
            if (string.Compare(objectNode.Name, "copyfile", true) == 0)
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                // Attribute names are lower-cased before comparing, so FROM and from both fill
                // From; if a name repeats, the last occurrence wins.
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("filename"))
                    {
                        FileName = att.Value;
                    }
                    if (att.Name.ToLower().Equals("from"))
                    {
                        From = att.Value;
                    }
                    if (att.Name.ToLower().Equals("to"))
                    {
                        To = att.Value;
                    }
                    if (att.Name.ToLower().Equals("iscut"))
                    {
                        // Boolean.Parse accepts only true or false in any letter case; a value
                        // such as yes or 1 throws, and the empty catch keeps the previous value.
                        try
                        {
                            this.IsCut = Boolean.Parse(att.Value);
                        }
                        catch { }
                    }
                    if (att.Name.ToLower().Equals("iscreatedir"))
                    {
                        try
                        {
                            this.IsCreateDir = Boolean.Parse(att.Value);
                        }
                        catch { }
                    }
                    if (att.Name.ToLower().Equals("errmsg"))
                    {
                        ErrMsg = att.Value;
                    }
                }
            }
        }
        #endregion
    }
}
