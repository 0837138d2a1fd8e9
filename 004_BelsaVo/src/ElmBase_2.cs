/*
 * Defines GsElm and GsDoc as one concrete element and document pair. ElmBase<TDoc,TElm> adds
 * document access and a nested DocBase that owns an InternalXmlDocument, loads from a file, text,
 * stream or empty root, and saves back to FullPath. The read-only file load rewrites content: it
 * runs the global-variable step, then replaces {Key} placeholders using a SubContents element. The
 * stream load runs only the placeholder step, while the writable, text and empty loads leave
 * content as it was read. Every loader except FromXml calls OnDocumentLoaded afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace BelsaVo
{
	public class GsElm : ElmBase<GsElm.GsDoc, GsElm>
	{
		public class GsDoc : ElmBase<GsElm.GsDoc, GsElm>.DocBase
		{
		}
	}
}
namespace BelsaVo
{
	public partial class ElmBase<TDoc,TElm>: ElmBase<TElm>, IDocElmBase<TDoc>, IDocElmBase
		where TDoc:ElmBase<TDoc, TElm>.DocBase,new() where TElm:ElmBase<TDoc, TElm>,new ()
	{
 		public TDoc Doc
		{
			// Works only when the owner document is the InternalXmlDocument built by DocBase,
			// whose back-reference is cast to TDoc.
			get
			{return (TDoc)((InternalXmlDocument)this.E.OwnerDocument).DocBase;}
			}

		///返回值执行它的Save
		public static new TElm LoadAsWritable(string xmlFileName)
		{
			// Hides the ElmBase<TElm> loaders so the root comes straight from a TDoc, with no
			// ConvertTo step.
			var doc = DocBase.LoadAsWritable(xmlFileName);
			return (doc as TDoc).Root;
		}
		public static new TElm LoadAsReadOnly(string xmlFileName)
		{
			var doc = DocBase.LoadAsReadOnly(xmlFileName);
			return (doc as TDoc).Root;
		}
		///返回值执行它的Save
		public static new TElm FromXml(string xmlText)
		{
			var doc = DocBase.FromXml(xmlText);
			return (doc as TDoc).Root;
		}
		public static new TElm FromStream(System.IO.Stream stream)
		{
			var doc = DocBase.FromStream(stream);
			return (doc as TDoc).Root;
		}
		/// <summary>
		/// 创建一个仅仅包含一个根元素的空DOM
		/// </summary>
		/// <returns>执行Save()</returns>
		public static new TElm CreateAsEmpty(string rootName)
		{
			var doc = DocBase.CreateAsEmpty(rootName);
			return (doc as TDoc).Root;
			
			}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected new List<ElmBase<TElm>> _Debug子节点和复杂属性信息
		{
			get { return base._Debug子节点和复杂属性信息; }
		}
		public partial class DocBase
		{
			internal InternalXmlDocument Doc { get;private set;}

			public string FullPath;
			///用于指示此文档是否为只读
			public bool ReadOnly { get;private set;}
			
			///对外主要访问点：取当前文档元素
			public TElm Root
			{
				get{
					// Each read returns a new wrapper bound to the current document element. The
					// equality operators compare the wrapped element, so two such wrappers are
					// equal.
					var re=new TElm();
					
					re.BindTo(Doc.DocumentElement);
					
					return re;
					}
			}
			protected DocBase()
			{
				// Gives the XML document a back-reference to this DocBase and a function that
				// parses XML text into a root element of the same TDoc/TElm pair.
				Doc=new InternalXmlDocument(this, _=> ElmBase<TDoc, TElm>.DocBase.FromXml(_).Root);
				// With no resolver, external resources referenced by the XML, such as DTDs, are
				// not fetched while loading.
				Doc.XmlResolver = null;
			}

			public string InnerXml{get{return Doc.InnerXml;}}
			protected virtual void OnDocumentLoaded()
			{
				
				}
			internal static TDoc LoadAsWritable(string xmlFileName)
			{
				var xmlDoc = new TDoc();
				xmlDoc.FullPath = xmlFileName;
				
				xmlDoc.Load(readOnly:false);
				
				xmlDoc.OnDocumentLoaded();
				return xmlDoc;
			}
			internal static TDoc LoadAsReadOnly(string xmlFileName)
			{
				var xmlDoc = new TDoc();
				xmlDoc.FullPath = xmlFileName;
				
				xmlDoc.Load(readOnly:true);
				
				xmlDoc.OnDocumentLoaded();
				return xmlDoc;
			}
            internal static TDoc FromXml(string xmlText)
			{
				var doc = new TDoc();
                // Loads the text without placeholder replacement and without calling
                // OnDocumentLoaded.
                doc.Doc.LoadXml(xmlText);
				
				return doc;
			}
			
			internal static TDoc FromStream(System.IO.Stream stream)
			{
				var doc = new TDoc();
				doc.Doc.Load(stream);
				// Placeholder replacement runs here even though the document is not marked
				// ReadOnly.
				doc.替换大括号内容();
				doc.OnDocumentLoaded();
				return doc;
			}

			internal static TDoc CreateAsEmpty(string rootName)
			{
				var doc = new TDoc();
    			doc.Doc.AppendChild(doc.Doc.CreateElement(rootName));

	    			doc.OnDocumentLoaded();
				return doc;
			}
			
			
			internal static TDoc FromResElm(ResElm re)
			{
				var doc = new TDoc();
				doc.FullPath = re.FullPath;
				// Takes only the path from the ResElm and loads it read-only, so the substitution
				// steps run.
				doc.Load(readOnly:true);
				doc.OnDocumentLoaded();
				return doc;
			}

			protected void LoadXml(string xmlText)
			{
				Doc.LoadXml(xmlText);
			}

			public virtual void Load(bool readOnly)
			{
				// ReadOnly is set before loading. Only the read-only path rewrites content, so a
				// writable load keeps its placeholders when it is saved back.
				ReadOnly = readOnly;
				Doc.Load(FullPath);
				if (readOnly)
				{
					替换特殊全局变量();
					替换大括号内容();
				}
			}

			public bool Save(string path)
			{
				FullPath = path;
				return Save();
			}

			public bool Save()
			{
				try
				{
					// Writes to FullPath. Any exception is shown through Gbl.ShowExceptionMsg and
					// reported as false instead of being thrown.
					Doc.Save(FullPath);
					return true;
				}
				catch (Exception ex)
				{
					Gbl.ShowExceptionMsg(ex);
					return false;
				}
			}

			public bool Save_写入错误时允许重试()
			{
				// Repeats the save while the user chooses Retry after an
				// UnauthorizedAccessException. Cancel returns false, and other exceptions
				// propagate to the caller.
				while (true)
				{
					try
					{
						Doc.Save(FullPath);
						return true;
					}
					catch (UnauthorizedAccessException ex)
					{
						if (MessageBox.Show(null, Gbl.GetExceptionMsg(ex) + "\r\n需要重试吗？", "写入错误，文件可能未从项目中签出", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
						{
							return false;
						}
					}
				}
			}

			private void 替换特殊全局变量()
			{
				string obj = null;
				
				var changed = false;
				
				// Walks Root's element children in order, collecting each child's outer XML into
				// obj.
				foreach (var e in (ElmBase<TElm>)Root)
				{
					if (替换特殊全局变量Core(ref obj, e.OuterXml))
					{
						changed = true;
					}
				}
				
				if (changed)
				{
					// Root's content is replaced only when at least one child reported a change.
					Root.InnerXml = obj;
				}
			}
			
			///返回值代表是否作了某些修改
			private bool 替换特殊全局变量Core(ref string obj,string src)
			{
				// The pattern matches {Key} together with any surrounding whitespace, and the lazy
				// group stops at the first closing brace.
				var matches=System.Text.RegularExpressions.Regex.Matches(src, @"\s*\{(?<Key>.*?)\}\s*");
				
				bool flag=false;
				
				if(matches.Count==0)
				{
					obj=obj+src;
				}
				else
				{
					string src_tmp=src;
					foreach (Match match in matches)
					{
			            var layoutKey = match.Groups["Key"].Value;
			            // Keys starting with "@" are left for SetParameter.
			            if (!layoutKey.StartsWith("@"))
			            {
							var replacePattern = "{" + layoutKey + "}";
						}
					}
					obj=obj+src_tmp;
				}
				
				return flag;
			}

			///用 SubContents 下的内容替换文档中的 {Key}
			private void 替换大括号内容()
			{
				// Nothing is replaced when the root has no SubContents child.
				var subContents = Root["SubContents"];
				if (subContents == null)
				{
					return;
				}
				// The whole inner XML, SubContents included, is rewritten as text and then
				// reparsed through InnerXml.
				Root.InnerXml = 替换大括号内容Core(Root.InnerXml, subContents);
			}

			private string 替换大括号内容Core(string txt, TElm subContents)
			{
				// In ` a="{T}" `, Groups[0] also takes in the surrounding whitespace, while Key is
				// "T".
				var matches = Regex.Matches(txt, @"\s*\{(?<Key>.*?)\}\s*");
				if (matches.Count == 0)
				{
					return txt;
				}
				foreach (Match match in matches)
				{
					var key = match.Groups["Key"].Value;
					if (key.StartsWith("@"))
					{
						continue;
					}
					// Replace rewrites every occurrence of "{key}", so a repeated placeholder is
					// filled at its first match and later matches find nothing left to replace.
					var pattern = "{" + key + "}";
					var content = subContents.Child(key);
					// A key with no SubContents entry leaves its placeholder in the text.
					if (content == null)
					{
						if (Root["SubContents"].Bool("Is没有匹配时不显示警告"))
						{
							continue;
						}
					}
					else
					{
						switch (content.NodeName)
						{
							case "LinkText":
								// If the entry is LinkText with Val="Hi", then "{T}" becomes "Hi".
								txt = txt.Replace(pattern, content.Attr("Val"));
								continue;
							case "LinkField":
								// If the entry is LinkField with Key "F" and Val "x", then "{T}"
								// becomes "F=(x)".
								txt = txt.Replace(pattern, content.Key + "=(" + content.Attr("Val") + ")");
								continue;
							case "LinkAttrs":
								// Replaces the whole LinkAttrs="{T}" attribute with the entry's
								// trimmed inner text, which can supply other attributes in its
								// place.
								txt = txt.Replace("LinkAttrs=\"" + pattern + "\"", content.InnerText.Trim());
								continue;
							case "InnerContent":
								// Replaces the whole match, including the surrounding whitespace,
								// with the entry's inner XML.
								txt = txt.Replace(match.Groups[0].Value, content.InnerXml);
								continue;
							case "InnerText":
								txt = txt.Replace(pattern, content.InnerText.Trim());
								continue;
						}
						// Any other entry type is inserted whole, as its outer XML, in place of
						// the match with its whitespace.
						txt = txt.Replace(match.Groups[0].Value, content.OuterXml);
					}
				}
				return txt;
			}

			public override string ToString()
			{
				// FullPath is included only when it is set.
				return string.Concat(FullPath == null ? null : "(Path=" + FullPath + ")", Root);
			}
		}
	}

}
