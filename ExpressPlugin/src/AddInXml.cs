/*
 * Maps the add-in configuration XML to plain objects and back. Each element class reads its
 * attributes through XmlAttributeReader.Read in GetValueFromXml. In ToXml it writes a fresh
 * element with the same lowercase name, so reading and then writing keeps the attribute values.
 * Menu items nest: MenuXml, ContextMenuXml and MenuItemXml collect their menuitem children through
 * ReadMenuItems, which calls MenuItemXml.GetValueFromXml again, so the whole tree is read by
 * recursion and written the same way through WriteMenuItems.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ExpressPlugin
{
    /// <summary>
    /// 读写配置节点属性的公共方法，属性名不区分大小写
    /// </summary>
    internal class XmlAttributeReader
    {
        /// <summary>
        /// Returns the value of the attribute whose lowercased name equals name, else defaultValue.
        /// Only the attribute side is lowercased, so name must already be lowercase, as every
        /// caller here passes it. If two attributes differ only in case, such as Label and LABEL,
        /// the loop keeps going and the last one wins. Callers pass their current field as
        /// defaultValue, so a missing attribute leaves the field unchanged. Attributes is null for
        /// nodes that are not elements.
        /// </summary>
        public static string Read(XmlNode objectNode, string name, string defaultValue)
        {
            XmlAttributeCollection ac = objectNode.Attributes;
            for (int i = 0; i < ac.Count; i++)
            {
                XmlAttribute att = ac[i];
                if (att.Name.ToLower().Equals(name))
                {
                    defaultValue = att.Value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Builds a new list from the direct children named menuitem in any letter case; text,
        /// comments and other elements are skipped. Each item reads its own children through this
        /// method again, so the nesting depth follows the XML. A node with no such children yields
        /// an empty list, not null.
        /// </summary>
        public static List<MenuItemXml> ReadMenuItems(XmlNode objectNode)
        {
            List<MenuItemXml> items = new List<MenuItemXml>();
            foreach (XmlNode oneNode in objectNode.ChildNodes)
            {
                if (oneNode.Name.ToLower().Equals("menuitem"))
                {
                    MenuItemXml item = new MenuItemXml();
                    item.GetValueFromXml(oneNode);
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Each child element is created in the element's own document, because AppendChild rejects
        /// nodes from another XmlDocument. Nesting is written by recursion through
        /// MenuItemXml.ToXml. Returns the same element for chaining.
        /// </summary>
        public static XmlElement WriteMenuItems(XmlElement element, List<MenuItemXml> items)
        {
            foreach (MenuItemXml item in items)
            {
                element.AppendChild(item.ToXml(element.OwnerDocument));
            }
            return element;
        }
    }

    /// <summary>
    /// 运行库：查找配置中类名的程序集
    /// </summary>
    public class RuntimeXml
    {
        /// <summary>
        /// Assembly path that WorkbenchSingleton.CreateObject combines with the application's base
        /// directory and loads; stays empty when the attribute is absent.
        /// </summary>
        public string FileName = "";

        public void GetValueFromXml(XmlNode objectNode)
        {
            FileName = XmlAttributeReader.Read(objectNode, "filename", FileName);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("runtime");
            element.SetAttribute("filename", FileName);
            return element;
        }
    }

    /// <summary>
    /// 启动项：系统启动时执行的命令
    /// </summary>
    public class AutoStartXml
    {
        public string Name = "";
        /// <summary>
        /// Full type name that WorkbenchSingleton creates, casts to AbstractMenuCommand and runs
        /// once at startup.
        /// </summary>
        public string Class = "";

        public void GetValueFromXml(XmlNode objectNode)
        {
            Name = XmlAttributeReader.Read(objectNode, "name", Name);
            Class = XmlAttributeReader.Read(objectNode, "class", Class);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("autostart");
            element.SetAttribute("name", Name);
            element.SetAttribute("class", Class);
            return element;
        }
    }

    /// <summary>
    /// 面板
    /// </summary>
    public class PadXml
    {
        public string Title = "";
        /// <summary>
        /// Full type name of an IPadContent; an empty Title leaves the pad's own title in place.
        /// </summary>
        public string Class = "";

        public void GetValueFromXml(XmlNode objectNode)
        {
            Title = XmlAttributeReader.Read(objectNode, "title", Title);
            Class = XmlAttributeReader.Read(objectNode, "class", Class);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("pad");
            element.SetAttribute("title", Title);
            element.SetAttribute("class", Class);
            return element;
        }
    }

    /// <summary>
    /// 主菜单的一页
    /// </summary>
    public class MenuXml
    {
        public string Name = "";
        /// <summary>
        /// GetValueFromXml replaces this list with a new one, so reading twice does not duplicate
        /// items.
        /// </summary>
        public List<MenuItemXml> SubMenus = new List<MenuItemXml>();

        public void GetValueFromXml(XmlNode objectNode)
        {
            Name = XmlAttributeReader.Read(objectNode, "name", Name);
            SubMenus = XmlAttributeReader.ReadMenuItems(objectNode);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("menu");
            element.SetAttribute("name", Name);
            return XmlAttributeReader.WriteMenuItems(element, SubMenus);
        }
    }

    /// <summary>
    /// 菜单项，可以嵌套子菜单
    /// </summary>
    public class MenuItemXml
    {
        public string Label = "";
        /// <summary>
        /// Type name of the command run on click; when empty the item has no command and only opens
        /// its submenu.
        /// </summary>
        public string Class = "";
        public List<MenuItemXml> SubMenus = new List<MenuItemXml>();

        public void GetValueFromXml(XmlNode objectNode)
        {
            Label = XmlAttributeReader.Read(objectNode, "label", Label);
            Class = XmlAttributeReader.Read(objectNode, "class", Class);
            SubMenus = XmlAttributeReader.ReadMenuItems(objectNode);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("menuitem");
            element.SetAttribute("label", Label);
            element.SetAttribute("class", Class);
            return XmlAttributeReader.WriteMenuItems(element, SubMenus);
        }
    }

    /// <summary>
    /// 工具栏分组
    /// </summary>
    public class ToolBarGroupXml
    {
        public string Name = "";
        public List<ToolBarItemXml> SubTools = new List<ToolBarItemXml>();

        public void GetValueFromXml(XmlNode objectNode)
        {
            Name = XmlAttributeReader.Read(objectNode, "name", Name);
            // Reset first so a repeated read replaces the tools instead of appending; only
            // children named toolitem, in any case, are kept.
            SubTools = new List<ToolBarItemXml>();
            foreach (XmlNode oneNode in objectNode.ChildNodes)
            {
                if (oneNode.Name.ToLower().Equals("toolitem"))
                {
                    ToolBarItemXml item = new ToolBarItemXml();
                    item.GetValueFromXml(oneNode);
                    SubTools.Add(item);
                }
            }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("toolgroup");
            element.SetAttribute("name", Name);
            foreach (ToolBarItemXml item in SubTools)
            {
                element.AppendChild(item.ToXml(doc));
            }
            return element;
        }
    }

    /// <summary>
    /// 工具栏按钮，Image为按钮图片的名称
    /// </summary>
    public class ToolBarItemXml
    {
        public string Label = "";
        public string Class = "";
        /// <summary>
        /// Key passed to ResourceService.GetImage, a png file name without extension; with no match
        /// the button is created without an image.
        /// </summary>
        public string Image = "";

        public void GetValueFromXml(XmlNode objectNode)
        {
            Label = XmlAttributeReader.Read(objectNode, "label", Label);
            Class = XmlAttributeReader.Read(objectNode, "class", Class);
            Image = XmlAttributeReader.Read(objectNode, "image", Image);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("toolitem");
            element.SetAttribute("label", Label);
            element.SetAttribute("class", Class);
            element.SetAttribute("image", Image);
            return element;
        }
    }

    /// <summary>
    /// 右键菜单
    /// </summary>
    public class ContextMenuXml
    {
        /// <summary>
        /// Lookup key for MenuService.ShowContextMenu; several entries with the same name are
        /// merged into one menu.
        /// </summary>
        public string Name = "";
        public List<MenuItemXml> SubMenus = new List<MenuItemXml>();

        public void GetValueFromXml(XmlNode objectNode)
        {
            Name = XmlAttributeReader.Read(objectNode, "name", Name);
            SubMenus = XmlAttributeReader.ReadMenuItems(objectNode);
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("contextmenu");
            element.SetAttribute("name", Name);
            return XmlAttributeReader.WriteMenuItems(element, SubMenus);
        }
    }
}
