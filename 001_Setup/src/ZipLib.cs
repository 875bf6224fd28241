using System;
using ICSharpCode.SharpZipLib.Zip;

namespace Setup
{
    /// <summary>
    /// 类说明：安装数据包的解压
    /// </summary>
    public class ZipLib
    {
        /// <summary>
        /// 方法描述：把压缩包中的全部文件和文件夹解压到指定目录，目录不存在时创建，同名文件被覆盖
        /// </summary>
        /// <param name="zipFile">压缩包</param>
        /// <param name="folder">目标目录</param>
        public static void Decompress(string zipFile, string folder)
        {
            FastZip fastZip = new FastZip();
            fastZip.CreateEmptyDirectories = true;
            fastZip.ExtractZip(zipFile, folder, null);
        }
    }
}
