/*
 * Extends the picture data for an item whose resource is a Pnx element tree. The constructor loads
 * the tree from the Rk path, can narrow it to the PnxSubItem child, and then parses the item.
 * Settings come from the item first and fall back to the element's own attributes, while keys of
 * the form "child.attr" create SubItem entries that start from the matching child element's
 * attributes and are then overridden. Backward items mirror this: with no forward item they list
 * what differs from the element tree, with prefixed keys for each sub item, and with a forward
 * item they compare key by key and pass prefixed keys to CreateBackwardSubItemCore.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using BelsaVo;

namespace BelsaVo
{
    /// <summary>Pnx面板数据，对应Pic节的单个项。</summary>
    public class PnxBoardData : PicBoardData
    {
        /// <summary>
        /// Name of the child element that Root is narrowed to; null keeps the whole loaded tree.
        /// </summary>
        public string PnxSubItem;

        /// <summary>
        /// The base constructor is told not to parse, because the Init属性 override reads Root, so
        /// parsing runs last in this constructor.
        /// </summary>
        public PnxBoardData(PicNodeItem pni)
            : base(pni, false)
        {
            PnxSubItem = pni["PnxSubItem"];
            var rpath = pni["Rk"];
            // The path is the FullPath of a matching GblRes element when one is found, otherwise
            // what Res8.GetPath returns for the Rk value.
            var res = GblRes.FindElm(rpath);
            var path = res != null ? res.FullPath : Res8.GetPath(rpath);
            Root = PnxElm.LoadAsReadOnly(path);
            Root.Doc.Png = null;

            // From here on Root is the named child, so every fallback and backward comparison uses
            // that child's attributes.
            if (PnxSubItem != null)
                Root = Root.Child(PnxSubItem);

            Init属性(pni);
        }

        /// <summary>从Pic节项初始化当前窗口的属性。</summary>
        /// <param name="pni">Pic节项。</param>
        public override void Init属性(PicNodeItem pni)
        {
            // Position precedence: item X/Y, then item V2, then Root's V2. With X=5 and V2="1,2"
            // in the item, V2 is ignored and Y keeps its current value.
            if (pni["X"] != null || pni["Y"] != null)
            {
                if (pni["X"] != null)
                    Init属性Core("X", pni["X"]);
                if (pni["Y"] != null)
                    Init属性Core("Y", pni["Y"]);
            }
            else if (pni["V2"] != null)
                Init属性Core("V2", pni["V2"]);
            else if (Root.HasAttr("V2"))
                Init属性Core("V2", Root.Attr("V2"));

            // CAP is taken only from the item, never from Root.
            if (pni["CAP"] != null)
                Init属性Core("CAP", pni["CAP"]);

            Init属性Pnx(pni, "ScaleCenter");
            Init属性Pnx(pni, "Scale");
            Init属性Pnx(pni, "Rotation");
            Init属性Pnx(pni, "Origin");
            Init属性Pnx(pni, "Visible");
            Init属性Pnx(pni, "Text");
            Init属性Pnx(pni, "DisplayFrame");
            Init属性Pnx(pni, "Animation");
            Init属性Pnx(pni, "Status");
            Init属性Pnx(pni, "Twinkle");

            // A dotted key splits at its last dot: "a.b.X" targets sub item "a.b" with attribute
            // "X". The sub item is created from Root's child on first use, then the item value is
            // applied over it.
            foreach (string key in pni.Keys)
            {
                int i = key.LastIndexOf('.');
                if (i >= 0)
                {
                    var key1 = key.Substring(0, i);
                    var item = GetOrCreateSubItem(key1);
                    item.Init属性Core(key.Substring(i + 1), pni[key]);
                }
            }
        }

        /// <summary>
        /// An item value wins but only its first comma part is passed, so "1.5,200" from the item
        /// sets Scale=1.5 with ScaleTime=0; a Root attribute is passed whole, so a timing written
        /// there applies.
        /// </summary>
        private void Init属性Pnx(PicNodeItem pni, string attr)
        {
            var val = pni[attr];
            if (val != null)
                Init属性Core(attr, val.Split(',')[0]);
            else
            {
                val = Root.Attr(attr);
                if (val != null)
                    Init属性Core(attr, val);
            }
        }

        /// <summary>调整当前窗口的属性。</summary>
        /// <param name="pni">Pic节项。</param>
        public override void 调整属性(PicNodeItem pni)
        {
            // Unlike Init属性 there is no Root fallback and values are passed whole, so timings such
            // as MoveTime in an adjustment take effect; dotted keys go to their sub items.
            foreach (string key in pni.Keys)
            {
                int i = key.LastIndexOf('.');
                if (i < 0)
                    Init属性Core(key, pni[key]);
                else
                {
                    var key1 = key.Substring(0, i);
                    var item = GetOrCreateSubItem(key1);
                    item.Init属性Core(key.Substring(i + 1), pni[key]);
                }
            }
        }

		/// <summary>从当前项得到一个参数更改项，更改到已知的初始(forward)参数。</summary>
		/// <param name="forward">已知的初始参数项。</param>
        public override PicNodeItem CreateBackwardItem(PicNodeItem forward)
        {
            // Does not call the base version; both branches write into this one item.
            var rt = new PicNodeItem(Key);
            if (forward == null)
            {
                rt["Rk"] = RKey;
                if (Key != RKey)
                    rt["Alias"] = Key;
                if (PnxSubItem != null)
                    rt["PnxSubItem"] = PnxSubItem;

                // With no forward item, settings are compared with Root's attributes rather than
                // with field defaults.
                CreateBackwardItem_Root(rt, Root);
            }
            else
            {
                // Plain keys are compared as in the base class; dotted keys are resolved to sub
                // items.
                foreach (string key in forward.Keys)
                {
                    int i = key.LastIndexOf('.');
                    if (i < 0)
                        switch (key)
                        {
                            case "Visible":
                                if (forward.Visible != Visible)
                                    rt[key] = Visible ? "1" : "0";
                                break;
                            case "X":
                                if (forward.X != X)
                                    rt[key] = X.ToString();
                                break;
                            case "Y":
                                if (forward.Y != Y)
                                    rt[key] = Y.ToString();
                                break;
                            case "V2":
                                var vs = forward["V2"].Split(',');
                                int fw_x = Parser.ToInt(vs[0]), fw_y = Parser.ToInt(vs[1]);
                                if (fw_x != X && fw_y != Y)
                                    rt[key] = X + "," + Y;
                                else if (fw_x != X)
                                    rt["X"] = X.ToString();
                                else if (fw_y != Y)
                                    rt["Y"] = Y.ToString();
                                break;
                            case "Scale":
                                if (forward.Scale != Scale)
                                    rt[key] = Scale.ToString();
                                break;
                            case "ScaleCenter":
                                if (forward.ScaleCenter != ScaleCenter)
                                    rt[key] = ScaleCenter.ToString();
                                break;
                            case "Rotation":
                                if (forward.Rotation != Rotation)
                                    rt[key] = Rotation.ToString();
                                break;
                            case "Origin":
                                if (forward.Origin != Origin)
                                    rt[key] = Origin.ToString();
                                break;
                            case "Text":
                                if (forward["Text"] != Text)
                                    rt[key] = Text;
                                break;
                            case "DisplayFrame":
                                if (Parser.ToInt(forward["DisplayFrame"]) != DisplayFrame)
                                    rt[key] = DisplayFrame.ToString();
                                break;
                            case "Animation":
                                if (Parser.ToBool(forward["Animation"]) != Animation)
                                    rt[key] = Animation ? "1" : "0";
                                break;
                            case "Status":
                                if (forward["Status"] != Status)
                                    rt[key] = Status;
                                break;
                            case "Twinkle":
                                var ts = Twinkle == null ? null : Twinkle.ToString();
                                if (forward["Twinkle"] != ts)
                                    rt[key] = ts;
                                break;
                        }
                    else
                    {
                        var key1 = key.Substring(0, i);
                        string attrName = key.Substring(i + 1);
                        // An existing sub item is used when present; otherwise one is created from
                        // Root's child, so the comparison starts from the element's values.
                        var item = SubItemAdjusts.SingleOrDefault(p => p.Key == key1);
                        if (item == null)
                        {
                            Root.Child(key1);
                            item = GetOrCreateSubItem(key1);
                        }

                        string v = null;
                        // Only the first part (first two for V2) of the forward value is compared,
                        // so timing suffixes are ignored: "a.Scale"="2,300" is compared as "2". A
                        // V2 value must have two parts here.
                        var vs = forward[key].Split(',');
                        if (attrName == "V2")
                            v = vs[0] + "," + vs[1];
                        else
                            v = vs[0];
                        item.CreateBackwardSubItemCore(rt, key, attrName, v);
                    }
                }

            }

            return rt;
        }

        /// <summary>
        /// Writes into pni each setting of this object and its sub items that differs from the
        /// element tree. Position is written as X and Y together when the point differs: with Root
        /// V2 "10,20" and X=10, Y=30, both X=10 and Y=30 are written.
        /// </summary>
        private void CreateBackwardItem_Root(PicNodeItem pni, PnxElm root)
        {
            if (new Point(X, Y) != root.Point("V2"))
            {
                pni["X"] = X.ToString();
                pni["Y"] = Y.ToString();
            }

            if (Scale != root.Float("Scale", 1f))
                pni["Scale"] = Scale.ToString();
            if (ScaleCenter != root.Enum<AlignType>("ScaleCenter"))
                pni["ScaleCenter"] = ScaleCenter.ToString();
            if (Rotation != root.Float("Rotation"))
                pni["Rotation"] = Rotation.ToString();
            if (Origin != root.Enum<AlignType>("Origin"))
                pni["Origin"] = Origin.ToString();
            if (Visible != root.BoolDefTrue("Visible"))
                pni["Visible"] = Visible ? "1" : "0";
            // The top level compares with the element's Text, while sub items below compare with
            // their Text attribute.
            if (Text != root.Text)
                pni["Text"] = Text;
            if (DisplayFrame != root.Int("DisplayFrame"))
                pni["DisplayFrame"] = DisplayFrame.ToString();
            // Animation is compared with the file's Animation, which defaults to on.
            if (Animation != root.BoolDefTrue("Animation"))
                pni["Animation"] = Animation ? "1" : "0";
            var val2 = Status;
            if (val2 != root.Attr("Status"))
                pni["Status"] = Status;
            val2 = Twinkle == null ? null : Twinkle.ToString();
            if (val2 != root.Attr("Twinkle"))
                pni["Twinkle"] = val2;

            // Each sub item is compared with the child of the same key, and its keys carry the
            // prefix; sub items with no matching child are skipped.
            foreach (PicBoardData item in this.SubItemAdjusts)
            {
                var e = root.Child(item.Key);
                if (e == null)
                    continue;
                var pt = e.Point("V2");
                {
                    // With the child's V2 at 5,5 and item X=6, Y=5, only "key.X"="6" is written;
                    // when both differ, "key.V2" holds the pair.
                    if (item.X != pt.X && item.Y != pt.Y)
                        pni[item.Key + ".V2"] = item.X + "," + item.Y;
                    else if (item.X != pt.X)
                        pni[item.Key + ".X"] = item.X.ToString();
                    else if (item.Y != pt.Y)
                        pni[item.Key + ".Y"] = item.Y.ToString();
                }
                if (item.Scale != e.Float("Scale", 1f))
                    pni[item.Key + ".Scale"] = item.Scale.ToString();
                if (item.ScaleCenter != e.Enum<AlignType>("ScaleCenter"))
                    pni[item.Key + ".ScaleCenter"] = item.ScaleCenter.ToString();
                if (item.Rotation != e.Float("Rotation"))
                    pni[item.Key + ".Rotation"] = item.Rotation.ToString();
                if (item.Origin != e.Enum<AlignType>("Origin"))
                    pni[item.Key + ".Origin"] = item.Origin.ToString();
                if (item.Visible != e.BoolDefTrue("Visible"))
                    pni[item.Key + ".Visible"] = item.Visible ? "1" : "0";
                if (item.Text != e.Attr("Text"))
                    pni[item.Key + ".Text"] = item.Text;
                if (item.DisplayFrame != e.Int("DisplayFrame"))
                    pni[item.Key + ".DisplayFrame"] = item.DisplayFrame.ToString();
                if (item.Animation != e.BoolDefTrue("Animation"))
                    pni[item.Key + ".Animation"] = item.Animation ? "1" : "0";
                if (item.Status != e.Attr("Status"))
                    pni[item.Key + ".Status"] = item.Status;
                string ts = item.Twinkle == null ? null : item.Twinkle.ToString();
                if (ts != e.Attr("Twinkle"))
                    pni[item.Key + ".Twinkle"] = ts;
            }
        }

        /// <summary>调试格式</summary>
        public override string ToString()
        {
            // Appends the sub item count and their keys to the base text when any sub items exist.
            if (SubItemAdjusts.Count == 0)
                return base.ToString();

            var s = "Sub=" + SubItemAdjusts.Count + ":" + SubItemAdjusts.StrJoin<PicBoardData>(b => b.Key);
            return base.ToString() + "(" + s + ")";
        }
        /// <summary>
        /// SingleOrDefault expects at most one SubItem per key and throws on duplicates. A new item
        /// is added first and then initialised from Root's child through the element overload of
        /// Init属性, so the child's attributes become its baseline before item values are applied.
        /// </summary>
        private SubItem GetOrCreateSubItem(string key)
        {
            var item = SubItemAdjusts.SingleOrDefault(p => p.Key == key);
            if (item != null)
                return item;

            item = new SubItem(key);
            SubItemAdjusts.AddCore(item);
            var rel = Root.Child(key);
            item.Init属性(rel);

            return item;
        }

        /// <summary>
        /// Assigned only in the constructor: the loaded tree, or its PnxSubItem child.
        /// </summary>
        public PnxElm Root { get; private set; }
        /// <summary>
        /// Filled lazily, in creation order, as dotted keys are met during parsing or backward
        /// comparison.
        /// </summary>
        public List<SubItem> SubItemAdjusts = new List<SubItem>();

        /// <summary>
        /// Carries only Key; RKey stays null and settings come from its child element and prefixed
        /// keys.
        /// </summary>
        public class SubItem : PicBoardData
        {
            public SubItem(string key) : base(key)
            { }
        }
    }
}
