/*
 * Wraps one XmlElement, held in E, as a typed TElm that supports navigation, path lookup, child
 * creation and removal, filling in attribute placeholders, and static loading. Each navigation
 * call builds a fresh TElm through CreateCore around the XmlElement it finds, so equality compares
 * the wrapped element rather than the wrapper. Path strings are split on SearchPathChars. A ':'
 * step resolves through the indexer and, when appending, creates a missing parent. A '.' step
 * resolves through Child(string). The static loaders build a GsElm.GsDoc document and convert its
 * root to TElm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

///元素的基类
namespace BelsaVo
{
	public partial class ElmBase<TElm>: SimpleElmBase where TElm: ElmBase<TElm>,new ()
	{
		/// <summary>
		/// Two wrappers are equal when both are null or both wrap the same XmlElement instance.
		/// Separate TElm objects obtained by repeated navigation to one node therefore compare
		/// equal.
		/// </summary>
		public static bool operator ==(ElmBase<TElm> e1, ElmBase<TElm> e2)
		{
			if(ReferenceEquals(e1,null))
			{
				return ReferenceEquals(e2,null);
			}

			if(ReferenceEquals(e2,null)) return false;

			return (ReferenceEquals(e1.E,(e2 as ElmBase<TElm>).E));
		}
		public static bool operator !=(ElmBase<TElm> e1, ElmBase<TElm> e2)
		{
			if(ReferenceEquals(e1,null))
			{
				return !ReferenceEquals(e2,null);
			}

			if(ReferenceEquals(e2,null)) return true;

			return !(ReferenceEquals(e1.E,(e2).E));
		}


		/// <summary>
		/// An argument that is not an ElmBase&lt;TElm&gt; becomes null through the cast and so
		/// compares unequal to this instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			return this == (obj as ElmBase<TElm>);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public new TElm Parent
		{
			get
			{
				return (TElm) base.Parent;
              	}
		}

		protected new  TElm CreateCore(XmlElement e)
		{
			return (TElm) base.CreateCore(e);
		}

		public static implicit operator TElm(ElmBase<TElm> eb)
		{
			return (TElm)eb;
		}
		
		public TElm FirstChild
		{
			get
			{
                // Goes through 直至XmlElement so that leading text, whitespace or comment nodes are
                // skipped and the first element child is returned.
                return CreateCore(直至XmlElement(E.FirstChild));
			}
		}
		public TElm NextSibling
		{
			get
			{
                return CreateCore(直至XmlElement(E.NextSibling));
			}
		}
		public TElm PreviousSibling
		{
			get
			{
                // Goes through 前一个XmlElement, which walks backwards, so non-element nodes between
                // two elements are skipped.
                return CreateCore(前一个XmlElement(E.PreviousSibling));
			}
		}
		public TElm LastChild
		{
			get
			{
                return CreateCore(前一个XmlElement(E.LastChild));
			}
		}
        ///如果不是元素则直到最后一个
        private XmlElement 直至XmlElement(XmlNode n)
        {
            // Recurses forward once for each non-element node, stopping at the first element or at
            // the end of the sibling list. A null result means no element follows.
            if (n == null) return null;
            var e=n as XmlElement;
            if (e == null)
            {
                return 直至XmlElement(n.NextSibling);
              }
            else
            {
                return e;
                }
        }
        private XmlElement 前一个XmlElement(XmlNode n)
        {
            // Works like 直至XmlElement but walks backwards through PreviousSibling.
            if (n == null) return null;
            var e = n as XmlElement;
            if (e == null)
            {
                return 前一个XmlElement(n.PreviousSibling);
            }
            else
            {
                return e;
            }
        }
		
		///类型兼容对象动态生成类型兼容的TElm
		public static TElm CreateFrom(SimpleElmBase eb)
		{
			// The owner document must be an InternalXmlDocument. The source's outer XML is cloned
			// as the root of a new document, so the result is detached from eb's tree.
			return ((InternalXmlDocument)eb.E.OwnerDocument).CloneAsRoot(eb.OuterXml).ConvertTo<TElm>();
		}
		public TElm this[string nodeName]
		{
			get
			{
				
				// Splits at the last separator. For "a.b:c" the last separator is ':', so the
				// prefix "a.b" goes through this indexer, which splits it at '.' into Child("a")
				// and then ["b"]. After that, "c" is looked up under the result. A name with no
				// separator is run as XPath against this element.
				var i= nodeName.LastIndexOfAny(SearchPathChars);
				if(i<0)
				{
                    return CreateCore(E.SelectSingleNode(nodeName) as XmlElement);
                }

				string curNodeLocate=nodeName.Substring(0,i);
				
				
				TElm parentElement;
				
				if(nodeName[i]=='.')
				{
                    parentElement = this.Child(curNodeLocate);
				}
				else
				{
					parentElement=this[curNodeLocate];
				}
				
				if(parentElement!=null)
				{
					return parentElement[nodeName.Substring(i+1)];
                }
                // A missing intermediate element yields the default (null) result rather than
                // throwing.
                return default(TElm);
			}
		}
		///0,1,..,n
		public TElm Child(int pos)
		{
			// pos counts every child node, including text and comment nodes, so when the node at
			// pos is not an element the cast gives CreateCore a null.
			return CreateCore(E.ChildNodes[pos] as XmlElement);
		}
		///按 Name 属性查找子节点，可用路径 "a.b"
		public new TElm Child(string key)
		{
			return (TElm) base.Child(key);
		}
		///SelectSingleNode("sel[@Name='所属知识点']")
		public TElm Child(string key, string nodeName)
		{
			// Matches child elements named nodeName whose Name attribute equals key. The key is
			// inserted into the XPath text as written.
			return (CreateCore(E.SelectSingleNode(nodeName + "[@Name='" + key + "']") as XmlElement));
		}
		///返回第一个满足条件的子节点，如果不存在则返回null
		public TElm FindChild(Func<TElm, bool> predicate)
		{
			return Children.FirstOrDefault(predicate);
		}
		///返回满足条件的所有子节点
		public IEnumerable<TElm> FindChildren(Func<TElm, bool> predicate)
		{
			foreach(var item in Children.Where(predicate))
			{
				yield return item;
				}
		}
		///返回满足条件的所有子节点（含子节点的子节点序列）
		public IEnumerable<TElm> FindAllChildren(Func<TElm, bool> predicate)
		{
			// Searches only two levels. Each matching child is yielded, followed by its own
			// matching children. A grandchild is reached only when its parent also matches.
			foreach(var item in this.Children.Where(predicate))
			{
				yield return item;
				
				foreach(var item2 in item.Children.Where(predicate))
				{
					yield return item2;
					}
				
				
				}
		}
		public IEnumerable<TElm> GetEnumerable()
		{
			var e= this.FirstChild;
			while(e!=null)
			{
                // Children whose node name TypeHelper.IsXml accepts are skipped, so Children,
                // FindChild and foreach never see them.
                if (!TypeHelper.IsXml(e.NodeName))
                {
                    yield return e;
                    }

				e= e.NextSibling;
				}
			
		}
		/// <summary>
		/// A public GetEnumerator lets foreach run directly over an element, as the read-only load
		/// in DocBase does on Root.
		/// </summary>
		public IEnumerator<TElm> GetEnumerator()
		{
			var e= this.FirstChild;
			while(e!=null)
			{
                if (!TypeHelper.IsXml(e.NodeName))
                {
                    yield return e;
                    }

				e= e.NextSibling;
				}
		}
		public IEnumerable<TElm> ChildrenByNodeName(string nodeName)
		{
			foreach (var item in this.GetEnumerable())
			{
				// A null nodeName turns off the filter, so every enumerated child is returned.
				if (nodeName != null && item.NodeName != nodeName)
				{
					continue;
				}
				yield return item;
			}
		}
		public IEnumerable<TElm> Children
		{
			get
			{
				foreach (var item in this.GetEnumerable())
				{
					yield return item;
				}
			}
		}
		///如果不存在则生成
		public TElm GetOrAppendChild(string nodeName)
		{
			var n=E.SelectSingleNode(nodeName) as XmlElement;
			// On a miss the same string goes to AppendChild, which reads it as a separator path
			// rather than as XPath.
			return n != null ? CreateCore(n) : AppendChild(nodeName);
		}
		///如果不存在则生成
		public TElm GetOrAppendChild(string nodeName, string key)
		{

			var n = E.SelectSingleNode(nodeName + "[@Name='" + key + "']") as XmlElement;
			if (n != null)
			{
				return CreateCore(n);
			}
			var child = AppendChild(nodeName);
			// Setting the Name attribute lets a later call with the same key find this child
			// instead of appending another one.
			child.SetAttr("Name", key);
			return child;

		}
		///如果不存在会生成
		public TElm AppendChild(string childName)
		{
			
			// Splits at the first separator. For "a:b:c", "a" is resolved through the indexer and
			// created at the end if it is missing. Then "b:c" is appended under it, which repeats
			// the step for "b" and finally creates "c".
			var i= childName.IndexOfAny(SearchPathChars);
			
			
			if(i<0)
			{
				var e=CreateElement(childName);
				this.E.AppendChild(e);
		
				return CreateCore(e);
			}
			
			string curNodeLocate=childName.Substring(0,i);
			
			var splitChar=childName[i];
			
			childName=childName.Substring(i+1);
			
			TElm parentElement;

			if(splitChar==':')
			{
				parentElement=this[curNodeLocate];
				if(parentElement==null)
				{//不存在时自动创建父节点
					parentElement=this.AppendChild(curNodeLocate);
					}
				return parentElement.AppendChild(childName);
				}
			else
			{
				 // For a '.' step the parent is resolved through Child(string), and nothing is
				 // created on this branch.
				 parentElement = this.Child(curNodeLocate);
				
				return parentElement.AppendChild(childName);
				}
		}
		public TElm AppendChildAtBegin(string childName)
		{
			
				// Only the final element goes before the current first child. Missing intermediate
				// parents are still added at the end through AppendChild.
				var i= childName.IndexOfAny(SearchPathChars);
			
			
				if(i<0)
				{
					var e=CreateElement(childName);
					this.E.InsertBefore(e,E.FirstChild);
					return CreateCore(e);
				}
			
				string curNodeLocate=childName.Substring(0,i);
			
				var splitChar=childName[i];
			
				childName=childName.Substring(i+1);
			
				TElm parentElement;

				if(splitChar==':')
				{
					parentElement=this[curNodeLocate];
					if(parentElement==null)
					{//不存在时自动创建父节点
						parentElement=this.AppendChild(curNodeLocate);
						}
					return parentElement.AppendChildAtBegin(childName);
					}
				else
				{
					 parentElement = this.Child(curNodeLocate);
				
					return parentElement.AppendChildAtBegin(childName);
					}
		}
		public void Remove()
		{
			// Detaches this element through its parent. The wrapper keeps E, which is no longer in
			// the tree afterwards.
			var parent=Parent;
			parent.RemoveChild(this);
		}
		public void RemoveChild(TElm child)
		{

			E.RemoveChild(child.E);
		
		}
		///删除一个子节点元素
		public bool RemoveChild(string childName)
		{

			var i=childName.IndexOfAny(SearchPathChars);

			if(i<0)
			{//删除当前节点下的子节点
				// Returns false, with nothing changed, when Child(string) finds no match for the
				// key.
				if(this.Child(childName)==null)
				{
					return false;
				}
				var c=this.Child(childName);
				c.Remove();

				return true;
			}

			//删除孙节点
			var parentAndChildName=childName.Substring(0,i);
			
			var splitChar=childName[i];
			
			childName=childName.Substring(i+1);
			
			
			if(splitChar==':')
			{
				var parent=this[parentAndChildName];
				
				if(parent==null)
				{
					return false;
				}
				
				if(!parent.RemoveChild(childName))
				{
					return false;
				}

				// Once the removed child was the last one and the parent has no attributes, the
				// empty parent is removed as well. For example, removing "a:b" when a holds only b
				// and no attributes also removes a. Only this one level is pruned.
				if(parent.ChildCount==0&& parent.AttrCount==0)
				{//兄弟没有了则删除父节点
					parent.Remove();
				}
				
				return true;
			}
			else
			{

                // A '.' step removes only the target, and an emptied parent is kept.
                TElm parent = this.Child(parentAndChildName);

				if(parent==null)
				{
					return false;
				}

				return parent.RemoveChild(childName);
			}
		}
		public void RemoveChildren(Func<TElm, bool> predicate)
		{
			if (predicate == null)
			{
				// Without a predicate, children are removed from the front for as long as
				// ChildCount is above zero.
				while (ChildCount > 0)
				{
					RemoveChild(FirstChild);
				}
			}
			else
			{
				var next = FirstChild;
				while (next != null)
				{
					var current = next;
					// The next sibling is read before current may be removed, because a detached
					// node no longer has siblings to step to.
					next = next.NextSibling;

					if (predicate(current))
					{
						RemoveChild(current);
					}
				}
			}
		}
		public TElm InsertBefore(string childName)
		{
			var e=CreateElement(childName);

			// Inserts a sibling through the parent node, so this element must already be attached
			// to a tree.
			this.E.ParentNode.InsertBefore(e,
				this.E);
			
			return CreateCore(e);
		}
		public TElm InsertAfter(string childName)
		{
			var e=CreateElement(childName);

			this.E.ParentNode.InsertAfter(e,
				this.E);
			
			return CreateCore(e);
		}
		public TElm Import(SimpleElmBase newItem)
		{
			// ImportElement prepares the copy for this document. The import methods then place it
			// as the last child, as the previous sibling or as the next sibling, just as
			// AppendChild, InsertBefore and InsertAfter do for newly created elements.
			var e= ImportElement(newItem);

			this.E.AppendChild(e);
			
			return CreateCore(e);
		}
		public TElm ImportBefore(SimpleElmBase newItem)
		{
			var e= ImportElement(newItem);

			this.E.ParentNode.InsertBefore(e,
				this.E);
			
			return CreateCore(e);
		}
		public TElm ImportAfter(SimpleElmBase newItem)
		{
			var e= ImportElement(newItem);
			
			this.E.ParentNode.InsertAfter(e,
				this.E);
			
			return CreateCore(e);
		}
		public T Construct<T>() where T : IElmConstructor<TElm>, new()
		{
			
			
			// For a reference type T, default(T) is null, so a new instance is created. For a
			// struct, default(T) is used, which has the same value as new T().
			var t = default(T) == null ? new T() : default(T);

			
			t.Construct(this as TElm);
			
			return t;
		}

		static IEnumerable<XmlAttribute> EnumAllAttributes(XmlElement parent)
		{
			// Non-element child nodes arrive here as null and contribute nothing.
			if(parent==null)
			{
				yield break;
			}
			else
			{
				// Order is depth-first: an element's own attributes come first, then those of each
				// child subtree in document order.
				foreach (XmlAttribute attribute in parent.Attributes)
				{
					yield return attribute;
				}
				foreach (XmlNode tn in parent.ChildNodes)
				{
					var e=tn as XmlElement;
					foreach (var element in EnumAllAttributes(e))
					{
						yield return element;
					}
				}
			}
		}

		public  IEnumerable<XmlAttribute> AllAttributesWithParam()
		{
			var elm=this.E;
			
			// Selects attributes anywhere in the subtree whose value still holds a "{@"
			// placeholder.
			foreach (var element in EnumAllAttributes(elm).Where(_ => _.Value.Contains("{@")))
			{
				yield return element;
			}
		}
		public void SetParameter(string key,string val)
		{
			
			// With key "Id" and val "5", an attribute value "x{@Id}y" becomes "x5y". Every
			// attribute in the subtree is rewritten, and so is every occurrence within one value.
			var searchVal="{@"+key+"}";
			
			foreach (var element in EnumAllAttributes(E).Where(aa => aa.Value.Contains(searchVal)))
			{
				element.Value = element.Value.Replace(searchVal, val);
			}
		}
		public void SetParameters(params string[] keyValList)
		{
			for (int i = 0; i < keyValList.Length;i++ )
			{
				// The list is read as key, value pairs, with i advancing twice per iteration. An
				// odd number of arguments makes the last ++i index past the end and throws
				// IndexOutOfRangeException.
				SetParameter(keyValList[i],keyValList[++i]);
			}
		}

        ///返回值执行它的Save
        public static TElm LoadAsWritable(string xmlFileName)
        {
            // These loaders go through the GsElm.GsDoc document type, then convert its root to
            // TElm with ConvertTo.
            var doc = ElmBase<GsElm.GsDoc, GsElm>.DocBase.LoadAsWritable(xmlFileName);
            return doc.Root.ConvertTo<TElm>();
        }
        public static TElm LoadAsReadOnly(string xmlFileName)
        {
            var doc = ElmBase<GsElm.GsDoc, GsElm>.DocBase.LoadAsReadOnly(xmlFileName);
            return doc.Root.ConvertTo<TElm>();
        }
		///返回值执行它的Save
		public static TElm FromXml(string xmlText)
		{
			var doc = ElmBase<GsElm.GsDoc, GsElm>.DocBase.FromXml(xmlText);
            return doc.Root.ConvertTo<TElm>();
		}
		public static TElm FromStream(Stream stream)
		{
			var doc = ElmBase<GsElm.GsDoc, GsElm>.DocBase.FromStream(stream);
            return doc.Root.ConvertTo<TElm>();
		}
		
		/// <summary>
		/// 创建一个仅仅包含一个根元素的空DOM
		/// </summary>
		/// <returns>执行Save()</returns>
		public static TElm CreateAsEmpty(string rootName)
		{
			var doc = ElmBase<GsElm.GsDoc, GsElm>.DocBase.CreateAsEmpty(rootName);
            return doc.Root.ConvertTo<TElm>();
			
			}

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected List<ElmBase<TElm>> _Debug子节点和复杂属性信息
		{
			get
			{
 // Wraps each element child of E for the debugger view, skipping text and other non-element nodes.
 List<ElmBase<TElm>> _Debug視圖Delegate=new List<ElmBase<TElm>>();
				
            	foreach(XmlNode node in E)
            	{
            		var tmpE= node as XmlElement;

            		if(tmpE!=null)
            		{
            			_Debug視圖Delegate.Add(CreateCore(tmpE));
            			}
            		}

            	// Returning null when there are no element children leaves the debugger with
            	// nothing to expand.
            	if(_Debug視圖Delegate.Count>0)
            	{
            		return _Debug視圖Delegate;
            		}
            	else
            	{
					return null;
              	}
           	}
		}
	}
}
