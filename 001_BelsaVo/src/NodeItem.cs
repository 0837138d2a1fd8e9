/*
 * Key/value records for board nodes. NameList parses and prints "key:value" lists, and PicNodeItem
 * adds a picture key with typed accessors. NodeMisc gathers one node's marks, presents, freehand
 * strings, picture items and comment, which AdjustMisc later applies to a board.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo
{
	public class NameList : NameObjectCollection<String>
	{
        public NameList() { }
		public NameList(String val) 
		{
			InitializeItems(val);
		}

		public void InitializeItems(String val)
		{
			if (String.IsNullOrEmpty(val)) { return; }

			// The text is split at the first colon only, so "X:10,Tip:a:b" gives X="10" and
			// Tip="a:b". Parts without a colon are skipped, and a value read this way cannot hold
			// a comma.
			foreach (String s in val.Split(','))
			{
				int i = s.IndexOf(':');
				if (i >= 0) { this.Add(s.Substring(0, i), s.Substring(i + 1)); }
			}
		}

		public String Val(String key)
		{
			return this[key];
		}
		public int Int(String key)
		{
			return Parser.ToInt(this[key]);
		}
		public float Float(String key)
		{
			return Parser.ToFloat(this[key]);
		}

		public override string ToString()
		{
			// The result stays null when there are no keys, so an empty list prints as null rather
			// than "".
			string str = null;
			foreach (String key in this.Keys)
			{
				Gbl.AddMsgSeperateComma(ref str, key + ":" + this[key]);
			}
			return str;
		}
	}
	
	public class PicNodeItem : NameList
	{
		public String Key;
        public PicNodeItem(String key) { this.Key = key; }
        public PicNodeItem(String key,string firstItemKey, string firstItemVal)
            : this(key)
        {
            this.Add(firstItemKey, firstItemVal);
        }

		/// <summary>
		/// Only the part before the first comma is parsed, so a stored "10,20" reads as 10.
		/// ScaleCenter and Origin parse the whole value.
		/// </summary>
		public int X { get { return Parser.ToInt(this["X"].Split(',')[0]); } }
		public int Y { get { return Parser.ToInt(this["Y"].Split(',')[0]); } }
		
		public float Scale { get { return Parser.ToFloat(this["Scale"].Split(',')[0]); } }
		public AlignType ScaleCenter { get { return Parser.ToEnum<AlignType>(this["ScaleCenter"]); } }

		public bool Visible { get { return Parser.ToBool(this["Visible"].Split(',')[0]); } }
		public float Rotation { get { return Parser.ToFloat(this["Rotation"].Split(',')[0]); } }
		public AlignType Origin { get { return Parser.ToEnum<AlignType>(this["Origin"]); } }
		



		public override string ToString()
		{
			return this.Key + '(' + base.ToString() + ')';
		}
	}

    public class NodeMisc
    {
		public Mark Marks = new Mark();
		public Mark Presents = new Mark();
		public List<string> Freehands = new List<string>();
		public List<PicNodeItem> Pictures = new List<PicNodeItem>();

		/// <summary>
		/// Marks with a null key are not counted. Freehand entries starting with "r:", which
		/// AdjustMisc treats as removals, are not counted either.
		/// </summary>
		public bool HasMark { get { return Marks.Any(m => m.Key != null); } }
        public bool HasFreehand { get { return Freehands.Any(fh => !fh.StartsWith("r:")); } }
		public bool HasPicture { get { return Pictures.Count > 0; } }
		public string Comment { get; set; }

		/// <summary>
		/// An empty string still counts as a comment; only null does not.
		/// </summary>
		public bool HasComment { get { return Comment != null; } }

		public override string ToString()
		{
			string s=null ;
			if (Marks.Count > 0)
			{
				s += "(Mark=" + Marks + ")";
			}
			if (Presents.Count > 0)
			{
				s += "(Present=" + Presents + ")";
			}
			if (HasComment) { s += "(Comment=" + Comment + ")"; }
			if (Freehands.Count > 0)
			{
				// One item prints just "(Freehand)", while more print the count, so three give
				// "(Freehand=3)". With nothing set, the whole result is null.
				s += "(Freehand" + (Freehands.Count == 1 ? null : "=" + Freehands.Count) + ")";
			}
			if (Pictures.Count > 0)
			{
				s += "(Picture"+ (Pictures.Count == 1 ? null : "=" + Pictures.Count) + ")";
			}
			return s;
		}
	}
}
