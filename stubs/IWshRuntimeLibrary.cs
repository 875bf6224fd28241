// Stand-in for IWshRuntimeLibrary, the COM interop of the Windows Script Host that writes .lnk
// shortcuts, which no registry serves. Save writes the shortcut's values as plain text lines at
// its path; the Windows shell-link format is not rebuilt.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        /// <summary>
        /// Returns an IWshShortcut for that path; nothing is written before Save.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            IWshShortcut shortcut = new IWshShortcut();
            shortcut.FullName = PathLink;
            return shortcut;
        }
    }

    /// <summary>
    /// Stands for the COM interface of that name.
    /// </summary>
    public class IWshShortcut
    {
        public string FullName = "";
        public string TargetPath = "";
        public string Arguments = "";
        public string WorkingDirectory = "";
        public string Description = "";
        public int WindowStyle = 1;

        public void Save()
        {
            File.WriteAllLines(FullName, new string[] {
                "TargetPath=" + TargetPath,
                "Arguments=" + Arguments,
                "WorkingDirectory=" + WorkingDirectory,
                "Description=" + Description,
                "WindowStyle=" + WindowStyle });
        }
    }
}
