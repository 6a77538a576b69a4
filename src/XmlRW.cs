using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace G70
{
    /// <summary>
    /// 读写配置目录中的宏文件
    /// </summary>
    public class XmlRW
    {
        public const string HookFile = "Hooks.xml";

        /// <summary>
        /// 宏的数量
        /// </summary>
        public int HooksNum = 0;

        /// <summary>
        /// 宏的名称
        /// </summary>
        public List<string> liHookName = new List<string>();

        /// <summary>
        /// 读取dir中的宏，没有宏文件时数量为0
        /// </summary>
        public void ReadHooks(string dir)
        {
            liHookName.Clear();
            string path = Path.Combine(dir, HookFile);
            if (File.Exists(path))
            {
                foreach (XElement hook in XDocument.Load(path).Root.Elements("Hook"))
                {
                    liHookName.Add((string)hook.Attribute("Name"));
                }
            }
            HooksNum = liHookName.Count;
        }
    }
}
