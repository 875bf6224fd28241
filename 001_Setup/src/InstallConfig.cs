using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Setup
{
    /// <summary>
    /// 类说明：安装配置文件（标题、说明和要安装的应用列表），根节点为"installconfig"
    /// </summary>
    public class InstallConfig
    {
        private static InstallConfig instance = null;

        public string Title = "";
        public string Remark = "";
        public List<InstallApp> AppList = new List<InstallApp>();

        /// <summary>
        /// 程序中唯一的配置对象
        /// </summary>
        public static InstallConfig GetInstance()
        {
            if (instance == null)
            {
                instance = new InstallConfig();
            }
            return instance;
        }

        /// <summary>
        /// 方法描述：从文件中加载配置，替换原有的全部内容
        /// </summary>
        /// <param name="fileName">配置文件</param>
        /// <returns>文件不存在、不是XML或不是安装配置文件时返回false</returns>
        public bool LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return false;

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(fileName);
            }
            catch (XmlException)
            {
                return false;
            }
            XmlNode root = doc.DocumentElement;
            if (string.Compare(root.Name, "installconfig", true) != 0) return false;

            Title = "";
            Remark = "";
            AppList = new List<InstallApp>();
            XmlAttributeCollection ac = root.Attributes;
            for (int i = 0; i < ac.Count; i++)
            {
                XmlAttribute att = ac[i];
                if (att.Name.ToLower().Equals("title"))
                {
                    Title = att.Value;
                }
                if (att.Name.ToLower().Equals("remark"))
                {
                    Remark = att.Value;
                }
            }

            // 每个installapp节点是一个要安装的应用，其它节点忽略
            foreach (XmlNode oneNode in root.ChildNodes)
            {
                if (oneNode.Name.ToLower().Equals("installapp"))
                {
                    InstallApp app = new InstallApp();
                    app.GetValueFromXml(oneNode);
                    AppList.Add(app);
                }
            }
            return true;
        }
    }
}
