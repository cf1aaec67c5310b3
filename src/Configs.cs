/*
 * Reads and writes key/value settings in an XML file. Each call reloads the file; GetConfig
 * searches the add elements by key, and UpdateConfig edits or appends one element and saves the
 * whole tree back.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace 上位机控制程序1
{
    /// <summary>
    /// 软件配置文件：程序运行目录下的 Config.xml，每项为 &lt;add key="" value=""/&gt;。
    /// </summary>
    class Configs
    {
        public const string FileName = "Config.xml";
        /// <summary>
        /// The path is fixed when the instance is created, from the working directory at that
        /// moment.
        /// </summary>
        private readonly string path = Path.Combine(Environment.CurrentDirectory, FileName);

        /// <summary>
        /// 读取配置，没有该项时返回 null
        /// </summary>
        public string GetConfig(string key)
        {
            // If a key appears more than once, the first matching add element wins.
            XElement item = Load().Elements("add").FirstOrDefault(x => (string)x.Attribute("key") == key);
            return item == null ? null : (string)item.Attribute("value");
        }
        /// <summary>
        /// 保存配置，没有该项时新增
        /// </summary>
        public void UpdateConfig(string key, string value)
        {
            XElement root = Load();
            XElement item = root.Elements("add").FirstOrDefault(x => (string)x.Attribute("key") == key);
            if (item == null)
                root.Add(new XElement("add", new XAttribute("key", key), new XAttribute("value", value)));
            else
                item.SetAttributeValue("value", value);
            root.Save(path);
        }
        private XElement Load()
        {
            // With no file yet, an empty Configs root is returned, so reads give null and the
            // first UpdateConfig creates the file.
            if (!File.Exists(path))
                return new XElement("Configs");
            return XElement.Load(path);
        }
    }
}
