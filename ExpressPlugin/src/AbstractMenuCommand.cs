using System;

namespace ExpressPlugin
{
    /// <summary>
    /// 菜单、工具栏及右键菜单命令的基类
    /// </summary>
    public abstract class AbstractMenuCommand
    {
        /// <summary>
        /// 命令是否可用，默认可用
        /// </summary>
        public virtual bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public abstract void Run();
    }

    /// <summary>
    /// 命令的用途说明
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CommandUsageAttribute : Attribute
    {
        private string usage;

        public CommandUsageAttribute(string usage)
        {
            this.usage = usage;
        }

        public string Usage
        {
            get
            {
                return usage;
            }
        }
    }
}
