/*
 * Wraps an XmlElement in a lightweight view that reads and writes its attributes, moves around the
 * tree and edits it. Nothing is cached: each Parent, FirstChild, NextSibling or lookup result is a
 * fresh wrapper made by CreateCore. CreateCore clones this object and rebinds the clone, so
 * results keep the runtime type of their source. Values live either in XML attributes or in named
 * child elements, called blocks here. Attr, Child and the indexer accept paths where '.' steps to
 * a child by its Name attribute and ':' steps by an XPath expression. Wrappers bound to one node
 * share it, so an edit through one shows through all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace BelsaVo
{
    /// <summary>
    /// 元素及文档片段基类
    /// </summary>
    public abstract class SimpleElmBase : IEnumerable<SimpleElmBase>, IListViewData
    {
        /// <summary>
        /// Clone&lt;TElm&gt; casts E.OwnerDocument to this type to reach CloneAsRoot, so cloning
        /// that way works only on elements whose document is an InternalXmlDocument.
        /// </summary>
        internal class InternalXmlDocument : XmlDocument
        {
            /// <summary>
            /// Receives the outer XML of the element being cloned and returns the wrapper whose
            /// element Clone then binds to.
            /// </summary>
            public Func<string, SimpleElmBase> CloneAsRoot { get; private set; }

            public object DocBase { get; private set; }

            public InternalXmlDocument(object docBase, Func<string, SimpleElmBase> cloneAsRoot)
            {
                DocBase = docBase;
                CloneAsRoot = cloneAsRoot;
            }
        }

        //对应解析的英文属性值，可得到对应的中文属性值
        protected static NameObjectCollection<NameObjectCollection<string>> EditableChineseAttrNamesCollection = new NameObjectCollection<NameObjectCollection<string>> ();

        /// <summary>
        /// In a path, '.' resolves the part before it with Child, which matches by Name attribute,
        /// and ':' resolves it with the indexer, which uses XPath. Each step splits only at the
        /// last separator and resolves the prefix recursively.
        /// </summary>
        protected static char[] SearchPathChars = new char[] { '.', ':' };

        /// <summary>
        /// Fallback for Attr when nothing is stored under the asked name. It looks up a map keyed
        /// first by Gbl.GetTypeName(this), then by that name, and reads the value stored under the
        /// mapped name. It returns null when either key has no entry.
        /// </summary>
        private string ChineseAttrValue(string engAttrName)
        {
            var chineseAttrNames = EditableChineseAttrNamesCollection[Gbl.GetTypeName(this)];
            if (chineseAttrNames == null)
                return null;
            string chineseAttrName = chineseAttrNames[engAttrName];
            return chineseAttrName == null ? null : AttrCore(E, chineseAttrName);
        }

        /// <summary>
        /// 对元素的全部子元素进行迭代。
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Delegates to the generic enumerator, so both interfaces yield the same sequence.
            foreach (var elm in this)
                yield return elm;
        }

        /// <summary>
        /// 对元素的全部子元素进行迭代。返回的是SimpleElm类型，这样，GsElm和AppElm可以不必强制转换成对方类型直接来操作子元素
        /// </summary>
        /// <returns></returns>
        public IEnumerator<SimpleElmBase> GetEnumerator()
        {
            // Walks child elements through FirstChild and NextSibling, which skip text, comment
            // and other non-element nodes, and yields a new wrapper at each step. Block elements
            // are yielded too, unlike ChildCount, which leaves them out.
            SimpleElmBase elm = FirstChild;
            while (elm != null)
            {
                yield return elm;
                elm = elm.NextSibling;
            }
        }

        /// <summary>
        /// Same walk as GetEnumerator, exposed as a property for the LINQ helpers below.
        /// </summary>
        public IEnumerable<SimpleElmBase> Children
        {
            get
            {
                SimpleElmBase elm = FirstChild;
                while (elm != null)
                {
                    yield return elm;
                    elm = elm.NextSibling;
                }
            }
        }

        #region 绑定到Xml的Node元素

        /// <summary>
        /// The node this wrapper views. It is null unless BindTo has run, and most members use it
        /// without a check.
        /// </summary>
        XmlElement ee;
        /// <summary>
        /// 节点元素
        /// </summary>
        public XmlElement E { get { return ee; } }

        /// <summary>
        /// Points this wrapper at eb's node, so from then on both read and write one element.
        /// </summary>
        public void BindTo(SimpleElmBase eb)
        {
            BindTo(eb.E);
        }

        /// <summary>
        /// Virtual so derived wrappers can react to rebinding. CreateCore, ConvertTo, Clone and
        /// Replace all go through it.
        /// </summary>
        protected virtual void BindTo(XmlElement e)
        {
            ee = e;
        }

        #endregion

        /// <summary>
        /// 返回具有指定类型的实例。this 如果已经是 TElm 类型，则直接返回 this；否则创建一个绑定到同一节点的 TElm 实例。
        /// </summary>
        /// <typeparam name="TElm"></typeparam>
        /// <returns></returns>
        public TElm ConvertTo<TElm>() where TElm : SimpleElmBase, new()
        {
            var elm = this as TElm;
            if (elm != null)
                return elm;

            elm = new TElm();
            elm.BindTo(E);
            // The check runs on the newly bound instance: targets implementing IDocElmBase are
            // refused, and the message points to Clone instead.
            if (elm.Is自带文档的元素)
                throw Gbl.Exception("不支持转换具有独立文档的元素，建议使用 Clone 方法替代。");

            return elm;
        }

        /// <summary>
        /// 获取属性值或 xml 类型的字块。注意：字符串属性值不可修改（因为build出来的对象结构中的状态、颜色等等都是文档属性值）。
        /// </summary>
        /// <param name="attrName"></param>
        /// <returns></returns>
        public virtual string Attr(string attrName)
        {
            // Example: "Grid.Width" splits at index 4. The '.' makes Child("Grid") find the child
            // with Name="Grid", and that wrapper's Attr("Width") gives the result. A failed step
            // returns null.
            int nChar = attrName.LastIndexOfAny(SearchPathChars);
            if (nChar < 0)
            {
                return AttrCore(E, attrName) ?? ChineseAttrValue(attrName); //如果此元素没有对应英文属性值，则返回对应的中文属性值
            }

            string name = attrName.Substring(0, nChar);
            var elm = attrName[nChar] == '.' ? Child(name) : this[name];
            if (elm == null)
                return null;

            return elm.Attr(attrName.Substring(nChar + 1));
        }

        protected static string AttrCore(XmlElement e, string attrName)
        {
            // Names beginning with lowercase "l" or "o" are read from the first child element of
            // that name instead of an attribute. "l" returns the whole element including its own
            // tags, "o" only its content.
            if (attrName.StartsWith("l"))
            {
                var child = e[attrName];
                return child == null ? null : child.OuterXml;
            }

            if (attrName.StartsWith("o"))
            {
                var child = e[attrName];
                return child == null ? null : child.InnerXml;
            }

            // GetAttribute gives "" for a missing attribute, so an empty value and an absent one
            // both come back as null.
            string val = e.GetAttribute(attrName);
            return val != "" ? val : null;
        }

        /// <summary>
        /// 是否有属性值或字块
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool HasAttr(string name)
        {
            // Goes through Attr, so paths and the mapped-name fallback count as present, while an
            // empty attribute counts as absent.
            return Attr(name) != null;
        }

        public void SetAttr(string name, string val)
        {
            // Null or empty clears the attribute instead of storing "", which matches AttrCore
            // reading "" as missing.
            if (string.IsNullOrEmpty(val))
            {
                E.RemoveAttribute(name);
                return;
            }

            if (TypeHelper.IsXml(name))
            {
                // The value is parsed as raw XML inside a new child element, so it must be
                // well-formed. Any existing block of that name is replaced by the new one.
                var block = CreateElement(name);
                block.InnerXml = val;
                var old = E[name];
                if (old != null)
                    E.ReplaceChild(block, old);
                else
                    E.AppendChild(block);
                return;
            }

            E.SetAttribute(name, val);
        }

        public void RemoveAttr(string name)
        {
            // Blocks are child elements, so they are removed as nodes. Other names are plain
            // attributes, and RemoveAttribute ignores a name that is not there.
            if (TypeHelper.IsXml(name))
            {
                E.RemoveChild(E[name]);
                return;
            }

            E.RemoveAttribute(name);
        }

        public bool Bool(string name)
        {
            return Parser.ToBool(Attr(name));
        }

        public bool BoolDefTrue(string name)
        {
            // Absent means true. A present value is parsed, so only a value Parser.ToBool reads as
            // false gives false.
            return !HasAttr(name) || Parser.ToBool(Attr(name));
        }

        public int Int(string name)
        {
            // A missing attribute returns 0 at once, so Parser.ToInt never sees null.
            if (!HasAttr(name)) //不用 return Int(name, 0);
                return 0;

            return Parser.ToInt(Attr(name));
        }

        public int Int(string name, int defValue)
        {
            // Example: Int("Width", 5) gives 5 both when Width is absent and when it is Width="",
            // since AttrCore maps "" to null.
            string val = Attr(name);
            return val == null ? defValue : Parser.ToInt(val);
        }

        public float Float(string name)
        {
            return Parser.ToFloat(Attr(name));
        }

        public float Float(string name, float defValue)
        {
            string val = Attr(name);
            return val == null ? defValue : Parser.ToFloat(val);
        }

        public Decimal Decimal(string name)
        {
            return Parser.ToDecimal(Attr(name));
        }

        public Point Point(string name)
        {
            return Parser.ToPoint(Attr(name));
        }

        public PointF PointF(string name)
        {
            return Parser.ToPointF(Attr(name));
        }

        public Size Size(string name)
        {
            return Parser.ToSize(Attr(name));
        }

        public SizeF SizeF(string name)
        {
            return Parser.ToSizeF(Attr(name));
        }

        public Rectangle Rectangle(string name)
        {
            return Parser.ToRectangle(Attr(name));
        }

        public Font Font(string name)
        {
            // Without the attribute, the shared FontHelper.Standard is returned.
            if (!HasAttr(name))
                return FontHelper.Standard;

            return FontHelper.CreateFrom(Attr(name));
        }

        public XY XY(string name)
        {
            string val = Attr(name);
            // Written as BelsaVo.XY because inside this class the bare name XY refers to this
            // method. A missing value gives XY.Pass.
            return val == null ? BelsaVo.XY.Pass : BelsaVo.XY.Parse(val);
        }

        public ENUM Enum<ENUM>(string name)
        {
            return Parser.ToEnum<ENUM>(Attr(name));
        }

        public string NodeName
        {
            get { return E == null ? null : E.Name; }
        }

        /// <summary>
        /// Setting null or empty removes the Name attribute through SetAttr.
        /// </summary>
        public string Key { get { return Attr("Name"); } set { SetAttr("Name", value); } }

        public virtual string Val { get { return Attr("Val"); } }

        public string Text { get { return Attr("Text"); } }

        public string Type { get { return Attr("Type"); } }

        public string Help { get { return Attr("Help"); } }

        /// <summary>
        /// Falls back to Key, so an element without Caption shows its Name.
        /// </summary>
        public string Caption { get { return Attr("Caption") ?? Key; } }

        public AlignType Align { get { return Parser.ToEnum<AlignType>(Attr("Align")); } }

        public string TextAlign { get { return Attr("TextAlign"); } }

        public string Format { get { return Attr("Format"); } }

        /// <summary>
        /// 子元素（不包括 xml 属性字块）的数量
        /// </summary>
        public int ChildCount { get { return E.ChildNodes.OfType<XmlElement>().Where(e => !TypeHelper.IsXml(e.Name)).Count(); } }

        /// <summary>
        /// 属性的数量
        /// </summary>
        public int AttrCount { get { return E.Attributes.Count + E.ChildNodes.OfType<XmlElement>().Where(e => TypeHelper.IsXml(e.Name)).Count(); } }

        public string InnerText { get { return E.InnerText; } set { E.InnerText = value; } }

        /// <summary>
        /// Both getters turn "" into null, in line with Attr.
        /// </summary>
        public string InnerXml { get { string s = E.InnerXml; return s == "" ? null : s; } set { E.InnerXml = value; } }

        public string OuterXml { get { string s = E.OuterXml; return s == "" ? null : s; } }

        public bool Is自带文档的元素 { get { return this is IDocElmBase; } }

        protected SimpleElmBase CreateCore(XmlElement e)
        {
            // Null in gives null out, which is how navigation reports running past the end of the
            // tree.
            if (e == null)
                return null;

            //用 MemberwiseClone 直接克隆，可屏蔽 this 为 GsElm, AppElm[], Way[] 等派生类中构造函数的影响
            var elm = (SimpleElmBase)MemberwiseClone();
            // The clone is shallow: it starts with this wrapper's field values, and only the bound
            // element changes.
            elm.BindTo(e);
            return elm;
        }

        internal XmlElement CreateElement(string name)
        {
            // The new element belongs to this document but is not yet attached anywhere.
            return E.OwnerDocument.CreateElement(name);
        }

        /// <summary>
        /// item 可以是其他文档的元素。用元素做参数，是方便 InsertAfter 等函数。
        /// </summary>
        /// <param name="item"></param>
        internal XmlElement ImportElement(SimpleElmBase item)
        {
            // A deep import copies item's element and subtree into this document. The copy is
            // unattached, and item keeps its own node.
            return E.OwnerDocument.ImportNode(item.E, true) as XmlElement;
        }

        /// <summary>
        /// 父级
        /// </summary>
        public SimpleElmBase Parent
        {
            // For the root element, ParentNode is the XmlDocument rather than an XmlElement, so
            // Parent is null.
            get { return CreateCore(E.ParentNode as XmlElement); }
        }

        public string ParentAttr(string attrName)
        {
            var parent = Parent;
            return parent == null ? null : parent.Attr(attrName);
        }

        /// <summary>
        /// 首子元素
        /// </summary>
        public SimpleElmBase FirstChild
        {
            get { return CreateCore(直至XmlElement(E.FirstChild)); }
        }

        XmlElement 直至XmlElement(XmlNode n)
        {
            // Recursive forward scan: returns n if it is an element, else tries its next sibling,
            // and gives null at the end of the list.
            return n == null ? null : n is XmlElement ? (XmlElement)n : 直至XmlElement(n.NextSibling);
        }

        /// <summary>
        /// 下一个兄弟元素
        /// </summary>
        public SimpleElmBase NextSibling
        {
            get { return CreateCore(直至XmlElement(E.NextSibling)); }
        }

        /// <summary>
        /// 上一个兄弟元素
        /// </summary>
        public SimpleElmBase PreviousSibling
        {
            get { return CreateCore(前一个XmlElement(E.PreviousSibling)); }
        }

        /// <summary>
        /// 末子元素
        /// </summary>
        public SimpleElmBase LastChild
        {
            get { return CreateCore(前一个XmlElement(E.LastChild)); }
        }

        XmlElement 前一个XmlElement(XmlNode n)
        {
            // Mirror of 直至XmlElement, stepping backward through PreviousSibling.
            return n == null ? null : n is XmlElement ? (XmlElement)n : 前一个XmlElement(n.PreviousSibling);
        }

        /// <summary>
        /// 根据所提供的路径表达式返回节点集合中的第一个子级的 SimpleElm 类型元素。
        /// Path: "Name"、"GsElm"、"Name.Key"、"GsElm.Key"、"GsElm[Key]"、"GsElm[@Key]"、"AppElm[User/InitUser]"（GsElm 的子元素中的 AppElm[User] 的子元素）
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public SimpleElmBase this[string nodeName]
        {
            get
            {
                // With no separator, the whole string is XPath relative to E: "GsElm[@Key]" picks
                // the first GsElm child that has a Key attribute. With separators, the prefix
                // resolves first, so "Panel.Title" is Child("Panel") and then ["Title"] on that
                // result.
                int nChar = nodeName.LastIndexOfAny(SearchPathChars);
                if (nChar < 0)
                    return CreateCore(E.SelectSingleNode(nodeName) as XmlElement);

                string name = nodeName.Substring(0, nChar);
                var elm = nodeName[nChar] == '.' ? Child(name) : this[name];
                if (elm != null)
                    return elm[nodeName.Substring(nChar + 1)];

                return null;
            }
        }

        /// <summary>
        /// 根据所提供的名称查找元素的第一子级的 SimpleElm 类型元素。
        /// key: "Key"、"GsElm"、"Key.Key"、"GsElm.Key"、"GsElm[Key]"、"GsElm[@Key]"、"AppElm[User/InitUser]"（GsElm 的子元素中的 AppElm[User] 的子元素）
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public SimpleElmBase Child(string key)
        {
            int nChar = key.LastIndexOfAny(SearchPathChars);
            if (nChar < 0)
                return CreateCore(E.SelectSingleNode("*[@Name=" + XPathLiteral(key) + "]") as XmlElement);

            string name = key.Substring(0, nChar);
            var elm = key[nChar] == '.' ? Child(name) : this[name];
            return elm == null ? null : elm.Child(key.Substring(nChar + 1));
        }

        /// <summary>
        /// 根据所提供的位置返回子节点对应的 SimpleElm 类型元素。
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public SimpleElmBase Child(int pos)
        {
            // pos counts all child nodes, not just elements, so a text or comment node at that
            // position gives null.
            return CreateCore(E.ChildNodes[pos] as XmlElement);
        }

        /// <summary>
        /// nodeName: 节点名称 如 AppElm
        /// key: Name 属性的值
        /// 根据所提供的节点名称及 Name 属性值查找元素的第一子级的 SimpleElm 类型元素。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public SimpleElmBase Child(string key, string nodeName)
        {
            // nodeName goes into the XPath unquoted, as a node test such as "AppElm", while key is
            // quoted as a literal.
            return CreateCore(E.SelectSingleNode(nodeName + "[@Name=" + XPathLiteral(key) + "]") as XmlElement);
        }

        static string XPathLiteral(string s)
        {
            // XPath 1.0 literals have no escape character, so the quote kind is chosen from the
            // content. For example, O'Neil contains ' but no ", so it is wrapped in double quotes.
            if (s == null || s.IndexOf('\'') < 0)
                return "'" + s + "'";

            if (s.IndexOf('"') < 0)
                return "\"" + s + "\"";

            // When both quote kinds are present, the string is split at each apostrophe and
            // rejoined with concat, so a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + s.Replace("'", "',\"'\",'") + "')";
        }

        public SimpleElmBase FindChild(Func<SimpleElmBase, bool> predicate)
        {
            // SingleOrDefault gives null when nothing matches and throws InvalidOperationException
            // when more than one child matches.
            return Children.SingleOrDefault(predicate);
        }

        public IEnumerable<SimpleElmBase> FindChildren(Func<SimpleElmBase, bool> predicate)
        {
            // Lazy: the predicate runs as the caller enumerates, on fresh wrappers each time.
            foreach (var e in Children.Where(predicate))
                yield return e;
        }

        /// <summary>
        /// 克隆一个元素。ElmBase 克隆自 GsAdo / AppAdo 时必须指定类型 TDoc，否则可不指定类型（这种情况下，GsAdo / AppAdo 派生的实例将丢失原有派生类的方法与字段）。
        /// </summary>
        /// <typeparam name="TElm"></typeparam>
        /// <returns></returns>
        public TElm Clone<TElm>() where TElm : SimpleElmBase, new()
        {
            // The element is serialized and passed to its document's CloneAsRoot. A new TElm is
            // then bound to the element of the returned wrapper.
            var e = ((InternalXmlDocument)E.OwnerDocument).CloneAsRoot(OuterXml);
            var elm = new TElm();
            elm.BindTo(e.E);
            return elm;
        }

        /// <summary>
        /// 克隆一个元素。ElmBase 克隆自 GsAdo / AppAdo 时必须指定类型 TDoc, 否则可不指定类型（这种情况下，GsAdo / AppAdo 派生的实例将丢失原有派生类的方法与字段）。
        /// </summary>
        /// <returns></returns>
        public TElm Clone<TDoc, TElm>()
            where TDoc : ElmBase<TDoc, TElm>.DocBase, new()
            where TElm : ElmBase<TDoc, TElm>, new()
        {
            // Rebuilt from the serialized element through ElmBase.FromXml, so the result's
            // document and element types come from TDoc and TElm.
            return ElmBase<TDoc, TElm>.FromXml(OuterXml);
        }

        /// <summary>
        /// 将 this 与前一个兄弟元素交换位置
        /// </summary>
        /// <returns></returns>
        public bool ExchangeWithPreviousSibling()
        {
            // Only an element directly before E counts. A whitespace or comment node in between
            // makes this return false without moving anything.
            var p = E.PreviousSibling as XmlElement;
            if (p == null)
                return false;

            var parent = E.ParentNode as XmlElement;
            // InsertBefore moves E itself, so this wrapper stays bound to it at the new position.
            parent.InsertBefore(E, p);
            return true;
        }

        /// <summary>
        /// 将 this 与后一个兄弟元素交换位置
        /// </summary>
        /// <returns></returns>
        public bool ExchangeWithNextSibling()
        {
            // Same rule as the previous-sibling case: a non-element node right after E stops the
            // swap.
            var n = E.NextSibling as XmlElement;
            if (n == null)
                return false;

            var parent = E.ParentNode as XmlElement;
            parent.InsertAfter(E, n);
            return true;
        }

        public string GetInfo(int infoCount)
        {
            // Example: <Btn Name="Ok" X="3" Y="4"/> with infoCount 2 gives "Btn: Ok, X=3". The
            // first attribute shows only its value, and at most infoCount attributes appear. The
            // number in parentheses counts all child nodes, text included.
            string info = E.Name;

            if (E.ChildNodes.Count > 0)
                info += "(" + E.ChildNodes.Count + ")";

            if (E.Attributes.Count == 0 || infoCount == 0)
                return info;

            info += ": " + E.Attributes[0].Value;

            for (int i = 1; i < E.Attributes.Count && i < infoCount; i++)
                info += ", " + E.Attributes[i].Name + "=" + E.Attributes[i].Value;

            return info;
        }

        public IEnumerable<string> AttrNames
        {
            get
            {
                // Plain attributes come first, in document order, followed by the names of block
                // child elements.
                foreach (XmlAttribute attr in E.Attributes)
                    yield return attr.Name;

                foreach (XmlNode n in E.ChildNodes)
                {
                    if (TypeHelper.IsXml(n.Name))
                        yield return n.Name;
                }
            }
        }

        public void Replace(SimpleElmBase newItem)
        {
            // newItem is copied in and keeps its own node. After the swap this wrapper is rebound
            // to the copy, while other wrappers bound to the old node still hold the detached
            // element.
            var ie = ImportElement(newItem);
            E.ParentNode.ReplaceChild(ie, E);
            BindTo(ie);
        }

        public void ReplaceNodeName(string newName)
        {
            // Rewrites the tags in the serialized text. Example: for NodeName "Btn", <Btn
            // X="1">t</Btn> and newName "Key", skipping 4 characters gives <Key X="1">t</Btn>.
            // Cutting the trailing "Btn>" and adding "Key>" then gives <Key X="1">t</Key>. A
            // self-closing element has no end tag to change.
            int n = NodeName.Length;
            string a = "<" + newName + OuterXml.Substring(n + 1);
            if (a.EndsWith("</" + NodeName + ">"))
                a = a.Substring(0, a.Length - n - 1) + newName + ">";

            // The new text is parsed as a GsElm document and swapped in through Replace, which
            // rebinds this wrapper.
            Replace(ElmBase<GsElm.GsDoc, GsElm>.FromXml(a)); //虽慢点，但也够用了
        }

        public override string ToString()
        {
            // Header example: "Btn(Ok,3)" with Name="Ok" and 3 child elements, "Btn(3)" without a
            // Name.
            string s = E.Name;
            if (E.HasAttribute("Name"))
                s += "(" + E.GetAttribute("Name") + ((ChildCount > 0) ? "," + ChildCount : null) + ")";
            else if (ChildCount > 0)
                s += "(" + ChildCount + ")";

            string s2 = ToString属性文本(false);
            if (s2 != null)
            {
                // Text over 100 characters is rebuilt in the shortened form. Anything still over
                // 120 is cut to 117 characters plus "...", exactly 120.
                if (s2.Length > 100)
                    s2 = ToString属性文本(true);

                //截去太长的属性内容
                if (s2.Length > 120)
                    s2 = s2.Substring(0, 117) + "...";
            }

            return s + s2;
        }

        /// <summary>
        /// 简略模式 简化 xml，忽略 Name 属性
        /// </summary>
        /// <param name="简略内容"></param>
        /// <returns></returns>
        private string ToString属性文本(bool 简略内容)
        {
            // Stays null when there is no attribute other than Name, so ToString appends nothing.
            string s = null;

            foreach (var name in AttrNames)
            {
                if (name == "Name")
                    continue;

                var val = Attr(name) ?? "";

                // The first entry opens with ": " and later ones with ", ".
                s += s == null ? ": " : ", ";

                //简化 xml 属性
                if (简略内容)
                {
                    if (TypeHelper.IsXml(name))
                    {
                        // Block values are cut at their first space, with "..." added. Other
                        // values over 30 characters become 27 characters plus "...".
                        int i = val.IndexOf(' ');
                        if (i > 0)
                            val = val.Substring(0, i) + "...";
                    }
                    else if (val.Length > 30)
                    {
                        val = val.Substring(0, 27) + "...";
                    }
                }

                s += name + "=" + val;
            }

            return s;
        }
    }
}
