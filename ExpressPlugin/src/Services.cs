/*
 * Static helpers: LoggingService prints timestamped, levelled lines to the console, and
 * ResourceService caches png images from the Images folder so toolbar buttons can look them up by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace ExpressPlugin
{
    /// <summary>
    /// 日志：带时间和级别的行，写到标准输出
    /// </summary>
    public class LoggingService
    {
        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Fatal(string message)
        {
            Write("FATAL", message);
        }

        private static void Write(string level, string message)
        {
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message);
        }
    }

    /// <summary>
    /// 资源：程序所在目录下Images文件夹中的图片，按文件名（不含扩展名）查找
    /// </summary>
    public class ResourceService
    {
        private static Dictionary<string, Image> images = new Dictionary<string, Image>();

        /// <summary>
        /// If this has not run before the workbench is built, GetImage finds nothing and toolbar
        /// buttons get no images.
        /// </summary>
        public static void LoadImageResources()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images");
            // Directory.GetFiles throws when the Images folder is missing. Keys are the file names
            // without extension, compared case-sensitively, and a later file with the same key
            // replaces an earlier one.
            foreach (string file in Directory.GetFiles(folder, "*.png"))
            {
                images[Path.GetFileNameWithoutExtension(file)] = Image.FromFile(file);
            }
        }

        /// <summary>
        /// 没有该名称的图片时返回null
        /// </summary>
        public static Image GetImage(string name)
        {
            Image image = null;
            images.TryGetValue(name, out image);
            return image;
        }
    }
}
