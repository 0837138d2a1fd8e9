/*
 * Wraps XML elements of a data packet, whose root node name is the packet's command and whose
 * document holds one byte buffer shared by the packet's binary attributes. PkElm builds elements
 * from a command name or from an IPacketSource, sets attributes through typed setters and a dotted
 * or colon path syntax, and converts elements into typed wrappers or plain objects. It also
 * renders attribute values as SQL WHERE, VALUES and SET fragments. PkList<T> enumerates an
 * element's children as typed wrappers, and PkList.FromXml parses the list text that XmlText
 * produces. ExtendedMethods adds joining, membership and display-text helpers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Globalization;

namespace BelsaVo
{
	/// <summary>
	/// Every helper reads or writes the wrapped node E, and the owning PkDoc through Doc, so binary
	/// data and the command are per document, not per element.
	/// </summary>
	public class PkElm : ElmBase<PkDoc, PkElm>, IPacketSourceBase
	{
		/// <summary>
		/// RootHidden makes the debugger show the list's items in place of this property node.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected new List<ElmBase<PkElm>> _Debug子节点和复杂属性信息 { get { return base._Debug子节点和复杂属性信息; } }
		#region 辅助方法

		/// <summary>
		/// 创建一个命令；根据命令名、起始规范化为命令XML；可以同时指定属性名、属性值的配对。
		/// </summary>
		public static PkElm FromCommand(string cmd, params string[] namesAndValues)
		{
			// The pairs go through SetAttrs and then SetAttr, so dotted and colon paths work in
			// namesAndValues too.
			PkElm elm = CreateAsEmpty(cmd);
			elm.SetAttrs(namesAndValues);
			return elm;
		}

		/// <summary>
		/// 把一个IPacketSource类型的对象规范化为命令XML。
		/// </summary>
		public static PkElm FromSource(IPacketSource src)
		{
			// The element is named after the source's type name, and the source then fills in its
			// own attributes.
			PkElm elm = CreateAsEmpty(Gbl.GetTypeName(src));
			src.SetToPacket(elm);
			return elm;
		}

		/// <summary>
		/// Reads the document root's command, not this element's name: for example a Cmd beginning
		/// with 'n' or 'q' counts as a query. An empty Cmd makes the index throw.
		/// </summary>
		public bool IsQuery{get{char c=Doc.Cmd[0]; return c>='m'&&c<='q';}} // 记住，这里仅仅为能知道数据包的大致用途而已。完整的去做判断还是要参照具体的XML的命名的

		/// <summary>
		/// Like IsQuery, these test the root command, so any element of the packet gives the same
		/// answer.
		/// </summary>
		public bool Is成功 { get { return Doc.Cmd.EndsWith("成功"); } }
		public bool Is失败 { get { return Doc.Cmd.EndsWith("失败"); } }


		/// <summary>
		/// An object-valued attribute is a child element whose first child is the object itself, so
		/// AttrObj returns that inner element. AttrList returns the attribute element, whose
		/// children are the items. Each returns null when the attribute is missing.
		/// </summary>
		public PkElm AttrObj(string attrName) { var attr = this[attrName]; return attr == null ? null : attr.FirstChild; }
		public TElm AttrObj<TElm>(string attrName) where TElm : PkElm, new() { var elm = AttrObj(attrName); return elm == null ? null : elm.Convert<TElm>(); }
		public PkList AttrList(string attrName) { var attr = this[attrName]; return attr == null ? null : attr.Convert<PkList>(); }
		public PkList<TElm> AttrList<TElm>(string attrName) where TElm : PkElm, new() { var attr = this[attrName]; return attr == null ? null : attr.Convert<PkList<TElm>>(); }

		/// <summary>
		/// If this is not already a TElm, a new TElm is bound to the same node E, so both wrappers
		/// read and change the same XML.
		/// </summary>
		public TElm Convert<TElm>() where TElm : PkElm, new()
		{
			TElm elm = this as TElm;
			if(elm==null)
			{
				elm = new TElm();
				elm.BindTo(E);
			}
			return elm;
		}
		#endregion


		/// <summary>
		/// 可设置当对象的属性现象为对象或列表时，进入对象的子属性。<para/>
		/// 级联属性设置时，使用 .即可。比如 master.code 即可设置  &lt;master&gt;&lt;code&gt;&lt;/code&gt;&lt;/master&gt;。<para/>
		/// 如果指定的级联试图首次创建，如master.code，但是master属性中的code属性已经存在，则整个级联进入master属性，不创建master.code。<para/>
		/// 如果存在名称为 X:Y 的设置操作，则首先进入X属性，但是不创建。
		/// </summary>
		public new void SetAttr(string name, string val)
		{
			// With no separator the name is a plain attribute. Otherwise the text before the
			// separator names a child and the rest is passed on recursively, so "a.b.c" walks two
			// levels. With ':' an existing attribute element is entered; when val is non-empty and
			// none exists, one is appended. For example, SetAttr("master:code","01") with no
			// master appends master, then sets code on it. Any other separator goes through Child.
			int pos = name.IndexOfAny(SearchPathChars);
			if(pos<0)
			{
				base.SetAttr(name,val);
			}
			else
			{
				// 首先要处理分属性情况下实际属性不存在的情口，在这种情况下进入某属性又不创建该属性属于错误。
				if(string.IsNullOrEmpty(val))
				{
					string attrName = name.Substring(0,pos);
					char readChar = name[pos];
					name = name.Substring(pos+1);
					if(readChar==':')
					{
						PkElm attr = this[attrName];
						attr.SetAttr(name,val);
					}
					else
					{
						PkElm elm = Child(attrName);
						elm.SetAttr(name,val);
					}
				}
				else
				{
					string childName = name.Substring(0,pos);
					char createChar = name[pos];
					name = name.Substring(pos+1);
					if(createChar==':') // 先进入分属性
					{
						PkElm attr = this[childName];
						if(attr==null) attr = AppendChild(childName);

						attr.SetAttr(name,val);
					}
					else
					{
						PkElm child = Child(childName);
						child.SetAttr(name,val);
					}
				}
			}
		}

		public void SetInt(string name,int val) {SetAttr(name,val.ToString());}
		public void SetBool(string name,bool val) {SetAttr(name,val?"T":"F");}
		/// <summary>
		/// Time-named fields get the time format and all others the date format, as decided by
		/// Gbl.Is时间字段 on the attribute name.
		/// </summary>
		public void SetDateTime(string name, DateTime val) { SetAttr(name, val.ToString(Gbl.Is时间字段(name)?Def.TimeDataTypeFormat:Def.DateDataTypeFormat));}
		public void SetFloat(string name,float val) {SetAttr(name,val.ToString());}
		public void SetDecimal(string name,decimal val) {SetAttr(name,val.ToString());}
		/// <summary>
		/// A null key removes the XML attribute directly on E, so a dotted name is not walked as a
		/// path here.
		/// </summary>
		public void SetResKey(string name, ResKey val) { if(val==null) E.RemoveAttribute(name); else SetAttr(name, val.ToString()); }
		/// <summary>
		/// A null source removes the child element of that name if one exists. An IPacketSource is
		/// written as name element, then an inner element named after its type: the same shape that
		/// AttrObj reads back. A PkElm is stored as its XmlText in an attribute. Any other type
		/// throws.
		/// </summary>
		public void SetPacket(string name, IPacketSourceBase src)
		{
			if(src==null)
			{
				if(E[name]!=null) E.RemoveChild(E[name]);
				return;
			}
			if(src is IPacketSource)
			{
				PkElm child = AppendChild(name).AppendChild(Gbl.GetTypeName(src));
				((IPacketSource)src).SetToPacket(child);
			}
			else if(src is PkElm) SetAttr(name,((PkElm)src).XmlText);
			else throw Gbl.Exception();
		}

		/// <summary>
		/// A null list passes null to SetAttr; otherwise the list's string form is stored.
		/// </summary>
		public void SetPacket(string name,NameList nl) { SetAttr(name,nl==null ? null : nl.ToString()); }

		/// <summary>
		/// 一次性设置多个属性；属性名、属性值成对出现，连续指定多个参数。
		/// </summary>
		public void SetAttrs(string[] namesAndValues)
		{
			// attrName set to null means a name is expected next. An unpaired trailing name is
			// dropped: ["a","1","b"] sets only a=1. A null in a name position leaves attrName
			// null, so the next item becomes the name.
			string attrName=null;
			foreach(string s in namesAndValues)
			{
				if(attrName==null)
					attrName = s;
				else
				{
					SetAttr(attrName,s);
					attrName = null;
				}
			}
		}

		public void SetEnum<T>(string name, T val) 
		{
			// T is unconstrained, so the enum check happens at run time; the value is stored by
			// its ToString name.
			if (!typeof(T).IsEnum) throw Gbl.Exception("SetEnum<T>仅支持Enum类型的数据。");
			SetAttr(name, val.ToString()); 
		}

		public static PK CreateAsEmpty<PK>() where PK:PkElm,new()
		{
			return CreateAsEmpty(Gbl.GetTypeName(typeof(PK))).Convert<PK>();
		}

		/// <summary>
		/// The attribute holds "{pos:size}" as written by SetBinary; the first and last characters
		/// are stripped before parsing. The result is null when the attribute is missing or shorter
		/// than two characters.
		/// </summary>
		public byte[] GetBinary(string name)
		{
			string v = Attr(name);
			if(v==null || v.Length<2) return null;
			return GetBinaryFromResourceText(v.Substring(1,v.Length-2));
		}

		private byte[] GetBinaryFromResourceText(string resourceText)
		{
			// Example: "{12:5}" becomes "12:5" and copies 5 bytes from offset 12, which needs a
			// buffer of at least 17 bytes. Bad text, a non-integer part or a short buffer gives
			// null.
			string[] posAndSize=resourceText.Split(new char[]{':'});
			if(posAndSize.Length!=2) return null;
			int pos,size;
			if(!int.TryParse(posAndSize[0],out pos) || !int.TryParse(posAndSize[1],out size)) return null;
			if(Doc.BinaryData==null || Doc.BinaryData.Length<pos+size) return null;
			byte[] bytes=new byte[size];
			Array.Copy(Doc.BinaryData,pos,bytes,0,size);
			return bytes;
		}

		/// <summary>
		/// Appends the bytes at the end of the document buffer and records their offset. With 12
		/// bytes already present and 5 new, the attribute becomes "{12:5}" and the buffer grows to
		/// 17. Null only removes the attribute; its earlier bytes stay in the buffer. The first
		/// array is stored by reference, not copied.
		/// </summary>
		public void SetBinary(string name,byte[] data)
		{
			if(data==null) { RemoveAttr(name); return; }
			int ExistDataTotal = Doc.BinaryData==null ? 0 : Doc.BinaryData.Length;
			SetAttr(name,"{"+ExistDataTotal+":"+data.Length+"}");
			if(Doc.BinaryData==null) Doc.BinaryData=data;
			else
			{
				byte[] newData=new byte[ExistDataTotal+data.Length];
				Array.Copy(Doc.BinaryData,newData,Doc.BinaryData.Length);
				Array.Copy(data,0,newData,Doc.BinaryData.Length,data.Length);
				Doc.BinaryData=newData;
			}
		}

		/// <summary>
		/// 以指定属性的值（对象/列表/姓名列表）创建对象
		/// </summary>
		public T Create<T>(string attrName) where T:new()
		{
			// The UserBase check comes first, whatever the attribute name is; the other branches
			// depend on TypeHelper's naming rules for attrName. A missing object or list gives
			// default(T). A name-list name with a T that is not a NameList falls through to the
			// exception.
			if(typeof(UserBase).IsAssignableFrom(typeof(T)))
			{
				// 用户可以派生UserBase类，在这里进行非常特殊的类型创建，即以一个element创建一个用户对象。
				PkElm elm = AttrObj(attrName);
				return elm==null ? default(T) : (T)(object)UserBase.CreateInstance(elm);
			}
			else if(TypeHelper.IsObj(attrName))
			{
				PkElm elm=AttrObj(attrName);
				return elm==null ? default(T) : elm.Create<T>();
			}
			else if(TypeHelper.IsList(attrName))
			{
				PkElm elm=AttrList(attrName);
				return elm==null ? default(T) : elm.Create<T>();
			}
			else if(TypeHelper.IsNameList(attrName))
			{
				T obj = new T();
				NameList nameList = obj as NameList;
				if(nameList!=null) 
				{
					nameList.InitializeItems(Attr(attrName));
					return obj;
				}
			}
			throw Gbl.Exception("数据对象必须以特殊方式进行命名。");
		}

		/// <summary>
		/// 按会话模式创建一个空对象。
		/// </summary>
		public T CreateOrEmpty<T>(string attrName) where T:new()
		{
			// Same dispatch as Create<T>(attrName), but a missing attribute yields new T(). There
			// is no UserBase or name-list branch, so those names throw.
			if(TypeHelper.IsObj(attrName))
			{
				PkElm elm=AttrObj(attrName);
				return elm==null ? new T() : elm.Create<T>();
			}
			else if(TypeHelper.IsList(attrName))
			{
				PkElm elm=AttrList(attrName);
				return elm==null ? new T() : elm.Create<T>();
			}
			throw Gbl.Exception("数据对象必须以特殊方式进行命名。");
		}

		/// <summary>
		/// 按会话模式创建一个包含指定子元素的空XML对象
		/// </summary>
		public T ConvertOrEmpty<T>(string attrName) where T:ElmBase<T>,new()
		{
			// A missing attribute yields an empty element named attrName; a present one is
			// converted with ConvertTo<T>.
			if(TypeHelper.IsObj(attrName))
			{
				PkElm elm=AttrObj(attrName);
				return elm==null ? ElmBase<T>.CreateAsEmpty(attrName) : elm.ConvertTo<T>();
			}
			else if(TypeHelper.IsList(attrName))
			{
				PkElm elm=AttrList(attrName);
				return elm==null ? ElmBase<T>.CreateAsEmpty(attrName) : elm.ConvertTo<T>();
			}
			throw Gbl.Exception("数据对象必须以特殊方式进行命名。");
		}

		/// <summary>
		/// 以新建的方式创建一个对象。
		/// </summary>
		public T Create<T>() where T:new()
		{
			T data = new T();
			SetToObject(data);
			return data;
		}

		/// <summary>
		/// 可以按IDataPacket类型数据的编解码习惯，以自身为参数，初始化对象的数据值。
		/// </summary>
		public void SetToObject(object obj)
		{
			// Order of checks: IPacketData objects read themselves from this element. Other
			// objects that are not SimpleElmBase get the attribute values copied by TypeHelper.
			// SimpleElmBase wrappers are bound to this node, except one with its own document that
			// already has an element, which calls Replace(this).
			IPacketData id = obj as IPacketData;
			if(id!=null) 
				id.GetFromPacket(this);
			else
			{
				SimpleElmBase elm = obj as SimpleElmBase;
				if(elm==null) 
					TypeHelper.设置所有属性值到对象(this,obj);
				else
				{
					if(!elm.Is自带文档的元素) 
						elm.BindTo(this);
					else if(elm.E==null) 
						elm.BindTo(this);
					else 
						elm.Replace(this);
				}
			}
		}

		/// <summary>
		/// Names starting with 'l' are list nodes, so only their children are returned:
		/// &lt;lItems&gt;&lt;a/&gt;&lt;b/&gt;&lt;/lItems&gt; gives "&lt;a/&gt;&lt;b/&gt;", which
		/// PkList.FromXml can parse again.
		/// </summary>
		public string XmlText
		{
			get { return NodeName.StartsWith("l")
					? InnerXml /* 列表元素：l开头的语法元素节点，指的是序列节点 */
					: OuterXml;
			}
		}

		#region 与数据库操作有关的方法

		private static string SqlText(string val)
		{
			// Doubles each single quote and wraps the text in quotes: O'Neil gives 'O''Neil'. Null
			// becomes ''.
			return "'" + (val ?? "").Replace("'", "''") + "'";
		}

		private static string SqlNumber(string val)
		{
			// Text that parses as an invariant-culture number, with sign, decimal point or
			// exponent, is emitted bare: "1.5e3" stays bare. Anything else, including "12,5", is
			// quoted as text.
			decimal number;
			return decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? val : SqlText(val);
		}

		/// <summary>
		/// 指定字段和含有字段对应值的属性列表，生成一个带WHERE条件的SQL串。<para/>
		/// 如果属性列表项的后面附加 :num ，对应的类型则默认为数值类型，否则会当成string，并加引号<para/>
		/// 属性不必在对象中存在，存在的说明取值存在的字段，生成应如string，只有不存在的字段会被忽略。
		/// </summary>
		/// <param name="attrList">属性和字段的清单。类似于XML数据集中的属性名，如："长度:num,大小,重量,类别,ID:num"。</param>
		/// <returns></returns>
		public string SqlConditionValues(string attrList)
		{
			// Items are not trimmed, and a ":num" suffix marks numeric quoting. The result is null
			// when no listed attribute exists. Example: "长度:num,类别" with 长度=10 and no 类别 gives "
			// WHERE 长度=10".
			string[] attrs=attrList.Split(new char[]{','});
			string ret=null;
			foreach(string item in attrs)
			{
					bool isNumber=item.EndsWith(":num");
					string attrName = isNumber ? item.Substring(0,item.Length-4) : item;
					if(HasAttr(attrName))
					{
						if(ret==null)
							ret = " WHERE ";
						else
							ret += " AND ";
						ret += attrName+"="+(isNumber?SqlNumber(Attr(attrName)):SqlText(Attr(attrName)));
					}
			}
			return ret;
		}

		/// <summary>
		/// 根据元素属性和字段列表，按对象数据拼写成T-SQL语句的VALUES (...)部分，用于INSERT语句。
		/// </summary>
		/// <returns></returns>
		public string SqlValues(string fieldList)
		{ 
			// Every listed field yields a value, so the count always matches the field list. A
			// missing attribute becomes NULL, and TypeHelper.IsSql数值类型 on the field name chooses
			// numeric or text quoting.
			string VALUES=null;
			foreach(string fieldName in fieldList.Split(new char[]{','}))
			{
				string val = Attr(fieldName);
				if(VALUES!=null) VALUES+=",";
				if(val==null) VALUES+="NULL";
				else
				{
					if(TypeHelper.IsSql数值类型(fieldName)) VALUES+=SqlNumber(val);
					else VALUES+=SqlText(val);
				}
			}
			return VALUES;
		}

		public string SqlInsertToken(string tbl, string fieldList)
		{
			// The same field list supplies both the column list and the values, so their order
			// always agrees.
			return "INSERT "+tbl+" ("+fieldList+") VALUES("+SqlValues(fieldList)+")";
		}

		/// <summary>
		/// 根据元素属性和字段列表，按对象数据拼写成T-SQL语句的SET $FIELD$=$VALUE$, ... 部分，用于UPDATE语句。
		/// </summary>
		public string SqlSetValues(string fieldList)
		{ 
			// Same value rules as SqlValues, emitted as field=value pairs. Example: "名称,数量" with
			// 名称="A" and no 数量 gives 名称='A',数量=NULL.
			string SET=null;
			foreach(string fieldName in fieldList.Split(new char[]{','}))
			{
				string val = Attr(fieldName);
				if(SET!=null) SET+=",";
				SET+=fieldName+"=";
				if(val==null) SET+="NULL";
				else
				{
					if(TypeHelper.IsSql数值类型(fieldName)) SET+=SqlNumber(val);
					else SET+=SqlText(val);
				}
			}
			return SET;
		}
		#endregion
		/// <summary>
		/// 复写默认的ToString方法，以返回指定数据对象的内容。
		/// </summary>
		public override string ToString()
		{
			// Text longer than 150 characters becomes the first 137, then "...", then the last 10,
			// which is exactly 150. ToString(maxChar) keeps the same shape at maxChar characters.
			string outerXml=OuterXml;
			return outerXml==null||outerXml.Length<=150?outerXml:outerXml.Substring(0,137)+"..."+outerXml.Substring(outerXml.Length-10);
		}

		public string ToString(int maxChar)
		{
			string outerXml = OuterXml;
			return outerXml==null||outerXml.Length<=maxChar?outerXml:outerXml.Substring(0, maxChar-13)+"..."+outerXml.Substring(outerXml.Length-10);
		}
	}


	/// <summary>
	/// 具有强类型的子对象列表。自定值列表可以是任何强类型子对象的列表，但明确地规定了子对象的类型，相当于C#中的List&lt;T&gt;。
	/// 通常在数据交换时需要数据自动编排时使用，即子对象包含集合的情况。
	/// </summary>
	public class PkList<T>:PkElm, IEnumerable<T> where T:PkElm,new()
	{
		/// <summary>
		/// This and the explicit IEnumerable&lt;T&gt; enumerator go through base.GetEnumerable. The
		/// public GetEnumerator below walks the children itself and skips nodes that
		/// TypeHelper.IsXml matches.
		/// </summary>
		public IEnumerable<T> GetEnumerable()
		{
			 foreach(PkElm element in base.GetEnumerable())
			  yield return element.Convert<T>();
		}
			 
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			foreach(PkElm element in base.GetEnumerable())
				yield return element.Convert<T>();
		}

		/// <summary>
		/// A foreach over a PkList variable binds to this method, so its items are typed as PkElm,
		/// although each one is a T wrapper.
		/// </summary>
		new public IEnumerator<PkElm> GetEnumerator()
		{
			PkElm elm = FirstChild;
			while(elm != null)
			{
				if(TypeHelper.IsXml(elm.NodeName))
				{
					// 忽略注释语句
				}
				else yield return elm.Convert<T>();
				elm=elm.NextSibling;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// 元素集。元素集（级别：C）对象的完整标记方式为 &lt;L&gt;第一元素&lt;/&gt;[&lt;/N（下一元素）&gt;[&lt;/N&gt;]...]，实际标记采用语法简化方式，可省略成为 &lt;L&gt;[&lt;/N[&lt;/N]...]
	/// </summary>
	public class PkList:PkList<PkElm>
	{
		public static new PkList FromXml(string list)
		{
			// The dummy root lets a fragment with several sibling items parse as one XML document;
			// that root then becomes the list element.
			return ElmBase<PkDoc, PkElm>.FromXml("<A>"+list+"</A>").Convert<PkList>(); // 只有一个根元素，是为了确保符合标准的XML结构；根节点名称随意，这里仅仅违规使用了A
		}
	}

	public class PkDoc : ElmBase<PkDoc, PkElm>.DocBase
	{
		/// <summary>
		/// A single buffer for the whole packet; each binary attribute indexes into it with
		/// "{pos:size}".
		/// </summary>
		public byte[] BinaryData;
		/// <summary>
		/// 表示该IDataPacket类型数据的分类，也就是说以什么类型来传送和存储数据。IDataPacket队形传输和存储的独根文件名就是这里规定的数据类型名称加 .XML。<para/>
		/// 数据类型是由所在的文档对象模型来决定的，也就是如果是IDataPacket则是从IDataPacket子类的类型名获得的。
		/// </summary>
		public string Cmd { get { return Root.NodeName; } }

		public string AppPath
		{
			get { return Root.Attr("AppPath"); }
			set { Root.SetAttr("AppPath", value); }
		}

		/// <summary>
		/// 0 when there is no buffer. HasBinaryData is false for both a null and an empty buffer.
		/// </summary>
		public int TotalDataBytes {get {return BinaryData!=null ? BinaryData.Length:0;}}

		public bool HasBinaryData {get {return BinaryData!=null && BinaryData.Length>0;}}

		/// <summary>
		/// 根据XML表示的文件来创建DataRequest.<para/>
		/// 数据包创建后仍然允许对内容进行修改。
		/// </summary>
		public static PkDoc FromXmlFile(string fullPath)
		{
			return LoadAsWritable(fullPath);
		}
		public override string ToString()
		{
			// A null AppPath adds nothing. Example: Cmd 查询 with no AppPath and 20 bytes gives
			// "Cmd=查询,BinaryLength=20," followed by the base text.
			string ret = "Cmd=" + Cmd + 
						 ","+(AppPath==null?null:("AppPath="+AppPath+","));
			int binLength = TotalDataBytes;
			if(binLength>0)
				ret+="BinaryLength=" + binLength + ",";
			return ret+ base.ToString();
		}
	}

	public static class ExtendedMethods
	{
		public static string NameWithoutExtension(this FileInfo fi)
		{
			string name = fi.Name;
			// Cuts at the last dot, so "a.b.txt" gives "a.b" and ".cfg" gives an empty string. A
			// name with no dot is returned whole.
			int pos = name.LastIndexOf('.');
			if (pos < 0)
			{
				return name;
			}
			else
			{
				return name.Substring(0, pos);
			}
		}
		/// <summary>
		/// 判断一个字符串是否是给定的字符串中的一个
		/// </summary>
		public static bool In(this string source, params string[] vals)
		{
			return vals.Any(s => s == source);
		}
		/// <summary>
		/// 判断一个字符是否是给定的字符中的一个
		/// </summary>
		public static bool In(this char source, params char[] vals)
		{
			return vals.Any(c => c == source);
		}
		/// <summary>
		/// 判断一个枚举是否是给定的枚举中的一个
		/// </summary>
		public static bool In(this Enum source, params Enum[] vals)
		{
			// Compares enum values by name, so members of different enum types with the same name
			// count as equal.
			return vals.Any(c => c.ToString() == source.ToString());
		}

		/// <summary>
		/// 返回元素在清单中的位置，找不到时返回-1
		/// </summary>
		public static int IndexOf<T>(this IEnumerable<T> list, T item)
		{
			// object.Equals handles nulls, so a null item matches the first null element.
			int index = 0;
			foreach (T obj in list)
			{
				if (object.Equals(obj, item))
					return index;
				index++;
			}
			return -1;
		}

		/// <summary>
		/// 判断清单中是否包含指定元素
		/// </summary>
		public static bool Contains<T>(this IEnumerable<T> list, T item)
		{
			foreach (T obj in list)
			{
				if (object.Equals(obj, item))
					return true;
			}
			return false;
		}

		/// <summary>
		/// 返回数据行对应列的显示名称
		/// </summary>
		public static string DispText(this DataRow row, DataColumn col)
		{
			// A date equal to Gbl.QianQiPrintDate displays as "前期"; other dates are formatted by
			// the column name. Bools map to SV.是 or SV.否, and DBNull or null gives null.
			object val = row[col.ColumnName];
			if (val is DateTime)
			{
				if ((DateTime)val == Gbl.QianQiPrintDate)
					return "前期";
				else
					return ((DateTime)val).ToString(Gbl.Is时间字段(col.ColumnName) ? Def.TimeDataTypeFormat : Def.DateDataTypeFormat);
			}
			else if (val is int)
				return ((int)val).ToString();
			else if (val is bool)
				return (bool)val ? SV.是 : SV.否;
			else if (val is DBNull || val == null)
				return null;
			else
				return val.ToString();
		}
		/// <summary>
		/// 返回数据读取器中对应列的显示名称
		/// </summary>
		public static string DispText(this System.Data.SqlClient.SqlDataReader dr, int pos)
		{
			// Same rules as the DataRow version; the column name for the date format comes from
			// GetName(pos).
			object val = dr[pos];
			if (val is DateTime)
			{
				if ((DateTime)val == Gbl.QianQiPrintDate)
					return "前期";
				else
					return ((DateTime)val).ToString(Gbl.Is时间字段(dr.GetName(pos))  ? Def.TimeDataTypeFormat : Def.DateDataTypeFormat);
			}
			else if (val is int)
				return ((int)val).ToString();
			else if (val is bool)
				return (bool)val ? SV.是 : SV.否;
			else if (val is DBNull || val == null)
				return null;
			else
				return val.ToString();
		}

		/// <summary>
		/// 清单元素去重复、逗号分隔输出
		/// </summary>
		public static string DistinctJoin(this IEnumerable<string> list)
		{
			// Keeps the first occurrence of each string, in input order. Unlike the generic
			// version, it does not skip null strings.
			string ret = null;
			List<string> coll = new List<string>();
			foreach (string s in list)
			{
				if (!coll.Contains(s))
				{
					Gbl.AddMsgSeperateComma(ref ret, s);
					coll.Add(s);
				}
			}
			return ret;
		}

		/// <summary>
		/// 清单元素去重复、逗号分隔输出
		/// </summary>
		public static string DistinctJoin<T>(this IEnumerable list, Func<T, string> d)
		{
			// foreach casts each item to T, so an item of another type throws
			// InvalidCastException. Null results of d are skipped.
			string ret = null;
			List<string> coll = new List<string>();
			foreach (T obj in list)
			{
				string s = d(obj);
				if (s != null && !coll.Contains(s))
				{
					Gbl.AddMsgSeperateComma(ref ret, s);
					coll.Add(s);
				}
			}
			return ret;
		}
		/// <summary>
		/// 清单元素逗号分隔输出
		/// </summary>
		public static string StrJoin(this IEnumerable<string> list)
		{
			string ret = null;
			foreach (string s in list)
			{
				Gbl.AddMsgSeperateComma(ref ret, s);
			}
			return ret;
		}
		/// <summary>
		/// 清单元素用指定的分隔操作对象指定的分隔符分隔输出
		/// </summary>
		public static string StrJoin<T>(this IEnumerable list, Func<T, string> d)
		{
			string ret = null;
			foreach (T obj in list)
			{
				string s = d(obj);
				if (s != null) Gbl.AddMsgSeperateComma(ref ret, s);
			}
			return ret;
		}
		/// <summary>
		/// Concatenates with no separator; null results add nothing, and an empty list returns
		/// null.
		/// </summary>
		public static string StrJoinDirect<T>(this IEnumerable list, Func<T, string> d)
		{
			string ret = null;
			foreach (T obj in list)
			{
				ret += d(obj);
			}
			return ret;
		}
		/// <summary>
		/// 清单元素用换行符分隔输出
		/// </summary>
		public static string StrJoinWithCR<T>(this IEnumerable list, Func<T, string> d)
		{
			string ret = null;
			foreach (T obj in list)
			{
				string s = d(obj);
				if (s != null) Gbl.AddMsgSeperateCR(ref ret, s);
			}
			return ret;
		}

		/// <summary>
		/// Lazy: runs only while the caller enumerates, and yields the first element for each key
		/// under the default equality of TKey.
		/// </summary>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
							Func<TSource, TKey> keySelector)
		{
			HashSet<TKey> seenKeys = new HashSet<TKey>();
			foreach (TSource element in source)
			{
				if (seenKeys.Add(keySelector(element)))
				{
					yield return element;
				}
			}
		}

		/// <summary>
		/// Both helpers test the enum member's name suffix, not its numeric value.
		/// </summary>
		public static bool Is自动缩小(this TextAlignType type) { return type.ToString().EndsWith("自动缩小"); }
		public static bool Is自动换行(this TextAlignType type) { return type.ToString().EndsWith("自动换行"); }
		/// <summary>
		/// Matches the exact name or that name followed by '_': "A_B" belongs to "A", but "AB" does
		/// not.
		/// </summary>
		public static bool IsBelong(this Enum e, string name)
		{
			string val = e.ToString();
			return (val == name || val.StartsWith(name + "_"));
		}
		/// <summary>
		/// 判断枚举所代表的状态是否是正在状态，只用于正在判断的状态
		/// </summary>
		public static bool IsWait(this Enum e)
		{
			// Decides by the member name's "正在" prefix alone.
			return e.ToString().StartsWith("正在");
		}
	}
}
