using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ExpressPlugin
{
    /// <summary>
    /// 类说明：插件配置文件（运行库、启动项、面板、主菜单、工具栏、右键菜单）
    /// </summary>
    public class AddIn
    {
        /// <summary>
        /// 默认配置文件，位于程序所在目录
        /// </summary>
        public static string DefaultConfigXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddIn.xml");

        private static AddIn instance = null;

        public string Name = "";
        public string Version = "";
        public List<RuntimeXml> Runtimes = new List<RuntimeXml>();
        public List<AutoStartXml> AutoRun = new List<AutoStartXml>();
        public List<PadXml> Pads = new List<PadXml>();
        public List<MenuXml> Menus = new List<MenuXml>();
        public List<ToolBarGroupXml> ToolGroups = new List<ToolBarGroupXml>();
        public List<ContextMenuXml> ContextMenus = new List<ContextMenuXml>();

        /// <summary>
        /// 程序中唯一的配置对象
        /// </summary>
        public static AddIn GetInstance()
        {
            if (instance == null)
            {
                instance = new AddIn();
            }
            return instance;
        }

        /// <summary>
        /// 方法描述：从文件中加载配置，替换原有的全部内容
        /// </summary>
        /// <param name="fileName">配置文件</param>
        /// <returns>文件不存在时返回false</returns>
        public bool LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return false;

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            Name = "";
            Version = "";
            Runtimes = new List<RuntimeXml>();
            AutoRun = new List<AutoStartXml>();
            Pads = new List<PadXml>();
            Menus = new List<MenuXml>();
            ToolGroups = new List<ToolBarGroupXml>();
            ContextMenus = new List<ContextMenuXml>();
            GetValueFromXml(doc.DocumentElement);
            return true;
        }

        /// <summary>
        /// 方法描述：将全部配置写入文件
        /// </summary>
        /// <param name="fileName">配置文件</param>
        public void SaveToFile(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement("addin");
            root.SetAttribute("name", Name);
            root.SetAttribute("version", Version);
            doc.AppendChild(root);

            XmlElement group = AppendGroup(root, "runtimes");
            foreach (RuntimeXml runtime in Runtimes)
            {
                group.AppendChild(runtime.ToXml(doc));
            }
            group = AppendGroup(root, "autorun");
            foreach (AutoStartXml autostart in AutoRun)
            {
                group.AppendChild(autostart.ToXml(doc));
            }
            group = AppendGroup(root, "pads");
            foreach (PadXml pad in Pads)
            {
                group.AppendChild(pad.ToXml(doc));
            }
            group = AppendGroup(root, "menus");
            foreach (MenuXml menu in Menus)
            {
                group.AppendChild(menu.ToXml(doc));
            }
            group = AppendGroup(root, "toolgroups");
            foreach (ToolBarGroupXml toolgroup in ToolGroups)
            {
                group.AppendChild(toolgroup.ToXml(doc));
            }
            group = AppendGroup(root, "contextmenus");
            foreach (ContextMenuXml contextmenu in ContextMenus)
            {
                group.AppendChild(contextmenu.ToXml(doc));
            }
            doc.Save(fileName);
        }

        private static XmlElement AppendGroup(XmlElement root, string name)
        {
            XmlElement group = root.OwnerDocument.CreateElement(name);
            root.AppendChild(group);
            return group;
        }

        #region 从XML文档中获取信息的方法
        /// <summary>
        /// 方法描述：从XmlNode中加载设定值
        /// </summary>
        /// <param name="objectNode">指定的XmlNode</param>
        public void GetValueFromXml(XmlNode objectNode)
        {
            if (objectNode == null) return;

            if (string.Compare(objectNode.Name, "addin", true) == 0)
            {
                XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    XmlAttribute att = ac[i];
                    if (att.Name.ToLower().Equals("name"))
                    {
                        Name = att.Value;
                    }
                    if (att.Name.ToLower().Equals("version"))
                    {
                        Version = att.Value;
                    }
                }

                foreach (XmlNode groupNode in objectNode.ChildNodes)
                {
                    foreach (XmlNode oneNode in groupNode.ChildNodes)
                    {
                        string name = oneNode.Name.ToLower();
                        if (name.Equals("runtime"))
                        {
                            RuntimeXml runtime = new RuntimeXml();
                            runtime.GetValueFromXml(oneNode);
                            Runtimes.Add(runtime);
                        }
                        if (name.Equals("autostart"))
                        {
                            AutoStartXml autostart = new AutoStartXml();
                            autostart.GetValueFromXml(oneNode);
                            AutoRun.Add(autostart);
                        }
                        if (name.Equals("pad"))
                        {
                            PadXml pad = new PadXml();
                            pad.GetValueFromXml(oneNode);
                            Pads.Add(pad);
                        }
                        if (name.Equals("menu"))
                        {
                            MenuXml menu = new MenuXml();
                            menu.GetValueFromXml(oneNode);
                            Menus.Add(menu);
                        }
                        if (name.Equals("toolgroup"))
                        {
                            ToolBarGroupXml toolgroup = new ToolBarGroupXml();
                            toolgroup.GetValueFromXml(oneNode);
                            ToolGroups.Add(toolgroup);
                        }
                        if (name.Equals("contextmenu"))
                        {
                            ContextMenuXml contextmenu = new ContextMenuXml();
                            contextmenu.GetValueFromXml(oneNode);
                            ContextMenus.Add(contextmenu);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
