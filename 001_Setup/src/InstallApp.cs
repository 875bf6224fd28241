/*
 * Reads one installable application from an installapp XML element. Its attributes set the
 * descriptive fields, and each recognised child element becomes its own setting object: a new
 * object is created, fills itself through its GetValueFromXml, and is appended to the matching
 * list. Attribute names and child element names are lower-cased before matching, so the XML may
 * use any letter case. SetupMainWindow reads AppName, Description, IsEnable and ExePath from the
 * filled object when it builds its links.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace Setup
{
	#region InstallApp类
	/// <summary>
	/// 类说明：安装的应用
	/// </summary>
	public class InstallApp : IXmlStorage
	{
        public string AppName = "";
        /// <summary>
        /// Kept as the install folder when the element has no defaultfolder attribute.
        /// </summary>
        public string DefaultFolder= "C:\\Program Files\\SuperMap\\";
        public string CopyRight="";
        public string DataFile="";
        public string LicenseFile="";
        public string Description="";
        public string URL="";
        public string Version="";
        public string ExePath = "";
        /// <summary>
        /// IsEnable defaults to true, so an app whose element omits isenable appears as an enabled
        /// link in SetupMainWindow.
        /// </summary>
        public bool IsEnable=true;
        public bool IsLicense = false;
        public bool IsLog = false;
        public string ModifyDate = "2009/05/04";        

        /// <summary>
        /// The lists are filled in the order the child elements appear in the XML and are never
        /// cleared here, so calling GetValueFromXml twice on the same object appends every child a
        /// second time.
        /// </summary>
        public List<ComDLL> comList = new List<ComDLL>();
        public List<CopyFile> copyList = new List<CopyFile>();
        public List<EnvSet> envList = new List<EnvSet>();
        public List<RegSet> regList = new List<RegSet>();
        public List<RunCmd> cmdList = new List<RunCmd>();
        public List<DesktopLink> deskList = new List<DesktopLink>();
        public List<ProgramLink> programList = new List<ProgramLink>();

		public InstallApp()
		{
		}

		#region 从XML文档中获取信息的方法
		/// <summary>
		/// 方法描述：从XmlNode中加载设定值
		/// </summary>
		/// <param name="objectNode">指定的XmlNode</param>
		public void GetValueFromXml(System.Xml.XmlNode objectNode)
		{
			if (objectNode == null) return;

            // A null node or a node not named installapp leaves the whole object, lists included,
            // untouched.
            if (objectNode.Name.ToLower().Equals("installapp"))
            {
                System.Xml.XmlAttributeCollection ac = objectNode.Attributes;
                for (int i = 0; i < ac.Count; i++)
                {
                    System.Xml.XmlAttribute att = ac[i];
                    // Some attribute names differ from the fields they fill: name sets AppName,
                    // showlicense sets IsLicense, date sets ModifyDate and runexe sets ExePath.
                    if (att.Name.ToLower().Equals("name")) {
                        this.AppName = att.Value;
                    }
                    if (att.Name.ToLower().Equals("defaultfolder")) {
                        this.DefaultFolder = att.Value;
                    }
                    if (att.Name.ToLower().Equals("datafile")) {
                        this.DataFile = att.Value;
                    }
                    if (att.Name.ToLower().Equals("licensefile")) {
                        this.LicenseFile = att.Value;
                    }
                    if (att.Name.ToLower().Equals("showlicense")) {
                        // A showlicense or isenable value that Boolean.Parse rejects is swallowed,
                        // leaving the previous value, which is false and true respectively by
                        // default.
                        try {
                            this.IsLicense = Boolean.Parse(att.Value);
                        } catch { }
                    }
                    if (att.Name.ToLower().Equals("version")) {
                        this.Version = att.Value;
                    }
                    if (att.Name.ToLower().Equals("copyright")) {
                        this.CopyRight = att.Value;
                    }
                    if (att.Name.ToLower().Equals("url")) {
                        this.URL = att.Value;
                    }
                    if (att.Name.ToLower().Equals("date")) {
                        this.ModifyDate = att.Value;
                    }
                    if (att.Name.ToLower().Equals("description")) {
                        this.Description = att.Value;
                    }
                    if (att.Name.ToLower().Equals("runexe")) {
                        this.ExePath = att.Value;
                    }
                    if (att.Name.ToLower().Equals("isenable")) {
                        try {
                            this.IsEnable = Boolean.Parse(att.Value);
                        } catch { }
                    }
                }

                //下面是当前配置节点的组件/工具列表
                XmlNodeList nl = objectNode.ChildNodes;
                // ChildNodes also holds text and comment nodes; their names, such as #text, match
                // no branch and are skipped, as are elements with unknown names.
                if (nl != null && nl.Count > 0)
                {
                    for (int i = 0; i < nl.Count; i++)
                    {
                        // Each matching child gets a fresh object, so two copyfile elements give
                        // two separate CopyFile entries in copyList.
                        XmlNode oneNode = nl[i];
                        if (oneNode.Name.ToLower().Equals("comdll"))
                        {
                            ComDLL comdll = new ComDLL();
                            comdll.GetValueFromXml(oneNode);
                            comList.Add(comdll);
                        } 
                        if (oneNode.Name.ToLower().Equals("envset"))
                        {
                            EnvSet env = new EnvSet();
                            env.GetValueFromXml(oneNode);
                            envList.Add(env);
                        }
                        if(oneNode.Name.ToLower().Equals("regset"))
                        {
                            RegSet regset = new RegSet();
                            regset.GetValueFromXml(oneNode);
                            regList.Add(regset);
                        }
                        if (oneNode.Name.ToLower().Equals("runcmd"))
                        {
                            RunCmd cmd = new RunCmd();
                            cmd.GetValueFromXml(oneNode);
                            cmdList.Add(cmd);
                        }
                        if (oneNode.Name.ToLower().Equals("desktoplink"))
                        {
                            DesktopLink desk = new DesktopLink();
                            desk.GetValueFromXml(oneNode);
                            deskList.Add(desk);
                        }
                        if (oneNode.Name.ToLower().Equals("programlink"))
                        {
                            ProgramLink prog = new ProgramLink();
                            prog.GetValueFromXml(oneNode);
                            programList.Add(prog);
                        }
                        if (oneNode.Name.ToLower().Equals("copyfile"))
                        {
                            // CopyFile.GetValueFromXml only reads attributes it recognises, so an
                            // entry is still added when the element carries none of them, with
                            // every field at its default.
                            CopyFile copyfile = new CopyFile();
                            copyfile.GetValueFromXml(oneNode);
                            copyList.Add(copyfile);
                        }
                    }
                }
            }
		}
		#endregion
	}
	#endregion

}
