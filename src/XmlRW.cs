/*
 * Keeps macros in Hooks.xml under a given folder, as a Hooks root holding Hook elements. Each Hook
 * has a Name attribute and one Key child per recorded key. Every call loads the file anew and
 * treats a missing file as an empty root, so a macro's index is its position in the file.
 * liHookName and HooksNum change only in ReadHooks, so callers must reread after AddHook or
 * DeleteHook.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            foreach (XElement hook in LoadHooks(dir).Root.Elements("Hook"))
            {
                liHookName.Add((string)hook.Attribute("Name"));
            }
            HooksNum = liHookName.Count;
        }

        /// <summary>
        /// 在宏文件末尾添加一个宏，keys为录制的按键
        /// </summary>
        public void AddHook(string dir, string name, ArrayList keys)
        {
            XDocument doc = LoadHooks(dir);
            XElement hook = new XElement("Hook", new XAttribute("Name", name));
            foreach (object key in keys)
            {
                hook.Add(new XElement("Key", key));
            }
            doc.Root.Add(hook);
            doc.Save(Path.Combine(dir, HookFile));
        }

        /// <summary>
        /// 删除第index个宏
        /// </summary>
        public void DeleteHook(string dir, int index)
        {
            XDocument doc = LoadHooks(dir);
            // An index outside the macros makes ElementAt throw ArgumentOutOfRangeException.
            doc.Root.Elements("Hook").ElementAt(index).Remove();
            doc.Save(Path.Combine(dir, HookFile));
        }

        private static XDocument LoadHooks(string dir)
        {
            string path = Path.Combine(dir, HookFile);
            // The empty document is only written by a later save.
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Hooks"));
        }
    }
}
