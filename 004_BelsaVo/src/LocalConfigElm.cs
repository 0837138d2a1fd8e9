/*
 * Keeps per-page settings in an XML file under the product's LocalConfig folder, seeded from a
 * LocalConfig child of the page definition. From chooses between the saved file and the embedded
 * copy by their Ver attributes and records the file name in the document. SaveValue later writes
 * the whole root back to that file. Int scales stored integers through Enlarger, and SaveInt
 * reduces them before saving.
 */
namespace BelsaVo
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class LocalConfigElm : ElmBase<LocalConfigElm._Doc, LocalConfigElm>
    {
        /// <summary>
        /// Creates the folder once, so later reads and writes under it find the directory.
        /// </summary>
        static LocalConfigElm()
        {
            string dataPath = AppData.GetProductPath("LocalConfig");
            if (!Directory.Exists(dataPath)) Directory.CreateDirectory(dataPath);
        }

        public static LocalConfigElm From(SimpleElmBase uiRoot)
        {
            string fileName = uiRoot.Key;
            string fileFullName = AppData.GetProductPath("LocalConfig\\" + fileName + ".xml");
            var xmlRoot = uiRoot["LocalConfig"];
            LocalConfigElm lcRoot;
            if (File.Exists(fileFullName))
            {
                lcRoot = LocalConfigElm.LoadAsReadOnly(fileFullName);
                // The saved file wins unless the embedded copy has a higher Ver. For example,
                // embedded 1.2 over saved 1.1 deletes the file and rebuilds from the embedded XML.
                if (xmlRoot == null || xmlRoot.Float("Ver") <= lcRoot.Float("Ver"))
                {
                    lcRoot.Doc.FileName = fileName;
                    return lcRoot;
                }
                File.Delete(fileFullName);
            }
            if (xmlRoot != null)
            {
                lcRoot = LocalConfigElm.FromXml(xmlRoot.OuterXml);
                // Stamps the current Version only when the embedded XML has none, so an explicit
                // Ver is kept.
                if (!lcRoot.HasAttr("Ver")) lcRoot.SetAttr("Ver", Version);
            }
            else
            {
                lcRoot = LocalConfigElm.CreateAsEmpty("LocalConfig");
                lcRoot.SetAttr("Ver", Version);
            }
            lcRoot.Doc.FileName = fileName;
            return lcRoot;
        }
        private LocalConfigElm Root
        {
            get
            {
                // Walks up the parents to the node named LocalConfig, so saving from any child
                // writes the whole document.
                return this.NodeName == "LocalConfig" ? this : this.Parent.Root;
            }
        }
        public IEnumerable<string> ListViewColumnNames
        {
            get
            {
                foreach (var s in AttrNames)
                {
                    if (s != "Name" && !s.EndsWith("C")) yield return s;
                }
            }
        }
        public static LocalConfigElm GetOrCreateNew(string pageName)
        {
            var root = GblRes.GeneralRoot.Child(pageName);
            if (root != null) return From(root);

            LocalConfigElm result = LocalConfigElm.CreateAsEmpty("LocalConfig");
            result.SetAttr("Ver", Version);
            return result;
        }

        public void SaveValue(string attrName, string val)
        {
            // The attribute changes in memory first, so it keeps the new value even when the write
            // below is refused.
            this.SetAttr(attrName, val);
            var path = AppData.GetProductPath("LocalConfig\\" + this.Doc.FileName + ".xml");
            // Outside runtime mode, an existing read-only file only produces a message, and
            // nothing is written.
            if (!Gbl.RunTime && File.Exists(path) && new FileInfo(path).IsReadOnly)
            {
                Gbl.Show("文件 " + path + " 未签出，无法保存列宽度。");
                return;
            }
            File.WriteAllText(path, Root.OuterXml);
            Console.WriteLine("已保存：" + path);
        }

        public int Int(string attrName)
        {
            if (base.Int(attrName) != -1)
                return Enlarger.Int(base.Int(attrName));
            return base.Int(attrName);
        }

        public void SaveInt(string attrName, int val)
        {
            // The value passes through Enlarger.Reduce before it is stored, pairing with the
            // Enlarger.Int scaling that Int applies on read.
            SaveValue(attrName, Enlarger.Reduce(val).ToString());
        }
   
        public class _Doc : DocBase
        {
            public string FileName;
        }
        [BelsaVoConfig]
        public static string Version = "1.1";
    }
}
