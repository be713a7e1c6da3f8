/*
 * Stand-in for the backend's data (the contract web API's database and template store): files in
 * one folder.
 *   items.json                     the contract items (ContractDTO fields without the template's)
 *   templates/<any>/N_V.xml, N_V.tx a template: its xml (root Template with guid, name, version...)
 *                                  and its document in the TX stand-in's format, same base name
 *   contents/<itemGuid>.json       the ExportJsonData last posted for that item
 *   update.json                    the update manifest: {"Programs":[{"Name":..,"Version":..}]}
 * A new store is seeded from the sample data shipped beside the exe (Data/); existing files stay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Ionic.Zip;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using Newtonsoft.Json.Linq;

namespace ContractServer
{
    public class TemplateFiles
    {
        public string Guid;
        public string Name;
        public string Version;
        public string Description;
        public string XmlPath;
        public string TxPath;

        /// <summary>
        /// name_version, the base name the program gives the template's files and zip.
        /// </summary>
        public string FileName
        {
            get { return Name + "_" + Version; }
        }
    }

    public class Store
    {
        private readonly string root;

        public Store(string root, string sampleDir)
        {
            this.root = Path.GetFullPath(root);
            Directory.CreateDirectory(this.root);
            if (Directory.Exists(sampleDir))
            {
                foreach (string file in Directory.GetFiles(sampleDir, "*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(this.root, file.Substring(sampleDir.Length).TrimStart('/', '\\'));
                    if (!File.Exists(target))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.Copy(file, target);
                    }
                }
            }
            Directory.CreateDirectory(Path.Combine(this.root, "contents"));
        }

        public string Root
        {
            get { return root; }
        }

        public List<JObject> Items()
        {
            return JArray.Parse(File.ReadAllText(Path.Combine(root, "items.json"), Encoding.UTF8)).OfType<JObject>().ToList();
        }

        public JObject FindItem(string itemGuid)
        {
            return Items().FirstOrDefault(x => string.Equals((string)x["ItemAguid"], itemGuid, StringComparison.OrdinalIgnoreCase));
        }

        public TemplateFiles FindTemplate(string templateGuid)
        {
            foreach (string xmlPath in Directory.GetFiles(Path.Combine(root, "templates"), "*.xml", SearchOption.AllDirectories))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(xmlPath);
                XmlElement r = xml.DocumentElement;
                if (r.Name == "Template" && string.Equals(r.GetAttribute("guid"), templateGuid, StringComparison.OrdinalIgnoreCase))
                {
                    return new TemplateFiles
                    {
                        Guid = r.GetAttribute("guid"),
                        Name = r.GetAttribute("name"),
                        Version = r.GetAttribute("version"),
                        Description = r.GetAttribute("description"),
                        XmlPath = xmlPath,
                        TxPath = Path.ChangeExtension(xmlPath, ".tx")
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// The stored ExportJsonData of the item, or null when nothing was stored for it.
        /// </summary>
        public JObject GetContent(string itemGuid)
        {
            string path = ContentPath(itemGuid);
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path, Encoding.UTF8)) : null;
        }

        public void SaveContent(string itemGuid, JObject exportJsonData)
        {
            File.WriteAllText(ContentPath(itemGuid), exportJsonData.ToString(Formatting.Indented), new UTF8Encoding(false));
        }

        public string UpdateManifest()
        {
            return File.ReadAllText(Path.Combine(root, "update.json"), Encoding.UTF8);
        }

        /// <summary>
        /// The template package ContractTemplateStream hands out: N_V.tx and N_V.xml in a zip with
        /// the given password.
        /// </summary>
        public byte[] TemplatePackage(TemplateFiles template, string password)
        {
            return Zip(password, new Dictionary<string, byte[]>
            {
                { template.FileName + ".tx", File.ReadAllBytes(template.TxPath) },
                { template.FileName + ".xml", File.ReadAllBytes(template.XmlPath) }
            });
        }

        /// <summary>
        /// The planning package of one item for 合同策划包导入: the template's .tx and .xml and an
        /// ExportJsonData .json holding the item's stored values (none stored: an empty map).
        /// </summary>
        public void WritePlanningPackage(string itemGuid, string outPath, string password)
        {
            JObject item = FindItem(itemGuid);
            if (item == null)
            {
                throw new Exception("合同项不存在：" + itemGuid);
            }
            TemplateFiles template = FindTemplate((string)item["ContractTemplateAguid"]);
            if (template == null)
            {
                throw new Exception("模板不存在：" + (string)item["ContractTemplateAguid"]);
            }
            JObject stored = GetContent(itemGuid);
            JObject json = new JObject
            {
                ["ProjectPackageItemguid"] = (string)item["ItemAguid"],
                ["ContractTemplateAguid"] = template.Guid,
                ["contractKeyContent"] = stored != null && stored["contractKeyContent"] is JObject ? stored["contractKeyContent"] : new JObject(),
                ["biddingKeyContent"] = new JObject()
            };
            byte[] zip = Zip(password, new Dictionary<string, byte[]>
            {
                { template.FileName + ".tx", File.ReadAllBytes(template.TxPath) },
                { template.FileName + ".xml", File.ReadAllBytes(template.XmlPath) },
                { (string)item["ItemAguid"] + ".json", new UTF8Encoding(false).GetBytes(json.ToString(Formatting.Indented)) }
            });
            File.WriteAllBytes(outPath, zip);
        }

        private string ContentPath(string itemGuid)
        {
            // Item guids come from the request: only a known item's own guid names a file.
            return Path.Combine(root, "contents", (string)FindItem(itemGuid)["ItemAguid"] + ".json");
        }

        /// <summary>
        /// Entries at the root, names in UTF-8, as the program's CompressHelper writes and reads them.
        /// </summary>
        private static byte[] Zip(string password, Dictionary<string, byte[]> entries)
        {
            using (ZipFile zip = new ZipFile(Encoding.UTF8))
            using (MemoryStream ms = new MemoryStream())
            {
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                }
                foreach (KeyValuePair<string, byte[]> entry in entries)
                {
                    zip.AddEntry(entry.Key, entry.Value);
                }
                zip.Save(ms);
                return ms.ToArray();
            }
        }
    }
}
