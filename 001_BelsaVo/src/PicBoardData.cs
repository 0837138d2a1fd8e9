/*
 * Holds the display settings of one picture item (position, scale, centre, rotation, origin,
 * visibility, text, frame, animation, status and twinkle), parsed from string attributes and
 * written back as attribute items. Building from a PicNodeItem copies Rk and Key and normally runs
 * Init属性, which passes each key/value pair to Init属性Core; there, comma-separated values can also
 * carry move, scale and rotation timings. CreateBackwardItem builds an item that restores the
 * current state. With no forward item it lists each setting that differs from its field default.
 * With one, it lists the current value for each key the forward item names where the values
 * differ. CreateBackwardSubItemCore does the same for one prefixed attribute and is called from
 * the PnxBoardData subclass.
 */
using System;


using BelsaVo;
using BelsaVo.Wq;

namespace BelsaVo
{
    /// <summary>Pic面板数据，对应Pic节的单个项。</summary>
    public class PicBoardData
    {
        /// <summary>
        /// Sets only Key, so RKey stays null and every other field keeps its initializer until a
        /// later Init属性 call fills it; SubItem is built this way.
        /// </summary>
        protected PicBoardData(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Passing false for isInit属性 lets a subclass parse later; PnxBoardData does so because its
        /// Init属性 override reads Root, which is not loaded yet while this base constructor runs.
        /// </summary>
        public PicBoardData(PicNodeItem pni, bool isInit属性 = true)
        {
            RKey = pni["Rk"];
            Key = pni.Key;
			if (isInit属性)
                Init属性(pni);
        }

        /// <summary>
        /// Reads settings from an element's attributes with its typed readers; unknown names are
        /// ignored and unnamed fields keep their values. Unlike Init属性Core this sets no MoveTime,
        /// ScaleTime, RotationTime or FadeMode, and V2 uses only its first two parts.
        /// </summary>
        public void Init属性(PnxElm e)
        {
            foreach (var key in e.AttrNames)
                switch (key)
                {
					// V2 is expected as "x,y": "10,20" sets X=10 and Y=20.
					case "V2": var vs = e.Attr(key).Split(','); X = Parser.ToInt(vs[0]); Y = Parser.ToInt(vs[1]); break;
					// 1f is passed as the second argument, matching the field's initial value.
					case "Scale": Scale = e.Float(key, 1f); break;
					case "ScaleCenter": ScaleCenter = e.Enum<AlignType>(key); break;
					case "Visible": Visible = e.BoolDefTrue(key); break;
					case "Text": Text = e.Attr(key); break;
					case "DisplayFrame": DisplayFrame = e.Int(key); break;
					case "Animation": Animation = e.BoolDefTrue(key); break;
					case "Status": Status = e.Attr("Status"); break;
					case "Rotation": Rotation = e.Float("Rotation"); break;
					case "Origin": Origin = e.Enum<AlignType>(key); break;
                }
        }

        /// <summary>从Pic节项初始化当前窗口的属性。</summary>
        /// <param name="pni">Pic节项。</param>
        public virtual void Init属性(PicNodeItem pni)
        {
            // Keys are applied in the item's order, so a later key overwrites fields set by an
            // earlier one: X then V2 leaves V2's X. Keys Init属性Core does not handle, such as Rk
            // and Alias, have no effect.
            foreach (string key in pni.Keys)
                Init属性Core(key, pni[key]);
        }

        internal void Init属性Core(string key, string val)
        {
			// A null value skips the key and leaves the field unchanged.
			if (val == null) return;

            // The parts are shared by the cases below; ScaleCenter, DisplayFrame, Animation, CAP
            // and Status use the whole val instead.
            var ss = val.Split(',');
            switch (key)
            {
                // Format "x[,time[,loop]]": "100,500,1" sets X=100, MoveTime=500 and
                // IsLoopMove=true, while plain "100" resets MoveTime to 0 and IsLoopMove to false.
                case "X":
                    X = Parser.ToInt(ss[0]);
                    if (ss.Length > 1)
                    {
                        MoveTime = Parser.ToInt(ss[1]);
                        // Looping is on only when the third part is exactly "1".
                        IsLoopMove = ss.Length > 2 && ss[2] == "1";
                    }
                    else
                    {
                        MoveTime = 0;
						IsLoopMove = false;
                    }
                    break;
                // Same format as X and the same MoveTime and IsLoopMove fields, so whichever of X,
                // Y or V2 is applied last decides the timing.
                case "Y":
                    Y = Parser.ToInt(ss[0]);
                    if (ss.Length > 1)
                    {
                        MoveTime = Parser.ToInt(ss[1]);
                        IsLoopMove = ss.Length > 2 && ss[2] == "1";
                    }
                    else
                    {
                        MoveTime = 0;
						IsLoopMove = false;
                    }
                    break;
                // Format "x,y[,time[,loop]]": "10,20,300" sets X=10, Y=20, MoveTime=300 and
                // IsLoopMove=false.
                case "V2":
                    X = Parser.ToInt(ss[0]);
                    Y = Parser.ToInt(ss[1]);
                    if (ss.Length > 2)
                    {
                        MoveTime = Parser.ToInt(ss[2]);
                        IsLoopMove = ss.Length > 3 && ss[3] == "1";
                    }
                    else
                    {
                        MoveTime = 0;
						IsLoopMove = false;
                    }
                    break;
                // Format "scale[,time]": "1.5,200" sets Scale=1.5 and ScaleTime=200; "1.5" alone
                // sets ScaleTime to 0.
                case "Scale":
                    Scale = Parser.ToFloat(ss[0]);
                    if (ss.Length > 1)
                        ScaleTime = Parser.ToInt(ss[1]);
                    else
                        ScaleTime = 0;
                    break;
                case "ScaleCenter":
					ScaleCenter = Parser.ToEnum<AlignType>(val);
                    break;
                // Format "visible[,fade]": the second part is kept as the FadeMode string, and a
                // missing one clears FadeMode to null.
                case "Visible":
                    Visible = Parser.ToBool(ss[0]);
                    if (ss.Length > 1)
                        FadeMode = ss[1];
                    else 
                        FadeMode = null;
                    break;
                case "Text":
                    // Only the text before the first comma is kept: "a,b" gives "a".
                    Text = ss[0];
                    break;
                case "DisplayFrame":
                    DisplayFrame = Parser.ToInt(val);
                    break;
                case "Animation":
                    Animation = Parser.ToBool(val);
                    break;
                case "CAP":
                    // The first character picks the side (黑 gives ST.黑, anything else ST.白) and
                    // the rest goes to XY.Parse, so val needs at least one character.
                    CaptureMove = new SetupMove(XY.Parse(val.Substring(1)), val.Substring(0, 1) == "黑" ? ST.黑 : ST.白);
                    break;
                case "Status":
                    Status = val;
                    break;
                case "Twinkle":
                    // The third number is used only when there are exactly three parts and is 0
                    // otherwise; at least two parts are expected.
                    Twinkle = new Twinkle(Parser.ToInt(ss[0]), Parser.ToInt(ss[1]), ss.Length == 3 ? Parser.ToInt(ss[2]) : 0);
                    break;
                // Format "angle[,time[,loop]]", handled like X: "90,400,1" sets Rotation=90,
                // RotationTime=400 and IsLoopRotation=true.
                case "Rotation":
                    Rotation = Parser.ToFloat(ss[0]);
                    if (ss.Length > 1)
                    {
                        RotationTime = Parser.ToInt(ss[1]);
                        IsLoopRotation = ss.Length > 2 && ss[2] == "1";
                    }
                    else
                    {
                        RotationTime = 0;
						IsLoopRotation = false;
                    }
                    break;
                case "Origin":
                    Origin = Parser.ToEnum<AlignType>(val);
                    break;
                //Rk,Alias,PnxSubItem
            }
        }

        /// <summary>调整当前窗口的属性。</summary>
        /// <param name="pni">Pic节项。</param>
        public virtual void 调整属性(PicNodeItem pni)
        {
            // In the base class an adjustment is parsed the same way as an initial item, so fields
            // it does not name keep their values.
            Init属性(pni);
        }

        public virtual PicNodeItem CreateBackwardItem(PicNodeItem forward)
        {
			// A null forward gives a full description of the state; otherwise only the keys of
			// forward that now differ are returned.
			if (forward == null) 
				return CreateBackwardItemDefault();
			else//从当前项得到一个参数更改项，更改到已知的初始(forward)参数。
				return CreateBackwardItemCore(forward);
        }

		/// <summary>创建一个初始化项，项的属性是构造当前对象的。</summary>
        private PicNodeItem CreateBackwardItemDefault()
        {
            // Fields equal to their initial values (0, 1f, true or null) are left out, because
            // parsing such an item leaves them at those values. MoveTime, ScaleTime, RotationTime,
            // FadeMode and CaptureMove are not written.
            var rt = new PicNodeItem(Key);
            rt["Rk"] = RKey;
            // Alias is added only when the item key differs from the resource key.
            if (Key != RKey) 
				rt["Alias"] = Key;
            if (X != 0)
                rt["X"] = X.ToString();
            if (Y != 0)
                rt["Y"] = Y.ToString();
            if (Scale != 1f)
                rt["Scale"] = Scale.ToString();
            if (ScaleCenter != 0)
                rt["ScaleCenter"] = ScaleCenter.ToString();
            if (Rotation != 0f)
                rt["Rotation"] = Rotation.ToString();
            if (Origin != 0)
                rt["Origin"] = Origin.ToString();
            if (!Visible)
                rt["Visible"] = "0";
            if (Text != null) 
				rt["Text"] = Text;
            if (DisplayFrame != 0)
                rt["DisplayFrame"] = DisplayFrame.ToString();
            if (!Animation) 
				rt["Animation"] = "0";
            if (Status != null) 
				rt["Status"] = Status;
            if (Twinkle != null) 
				rt["Twinkle"] = Twinkle.ToString();

            return rt;
        }

		/// <summary>从当前项得到一个参数更改项，更改到已知的初始(forward)参数。</summary>
		/// <param name="forward">已知的初始参数项。</param>
        private PicNodeItem CreateBackwardItemCore(PicNodeItem forward)
        {
            // Only keys present in forward are checked, so a field that changed but is not named
            // in forward is not put back.
            var fw_item = new PicNodeItem(Key);

            foreach (string key in forward.Keys)
                switch (key)
                {
                    case "Visible":
                        if (forward.Visible != Visible)
                            fw_item[key] = Visible ? "1" : "0";
                        break;
                    case "X":
                        if (forward.X != X)
                            fw_item[key] = X.ToString();
                        break;
                    case "Y":
                        if (forward.Y != Y)
                            fw_item[key] = Y.ToString();
                        break;
                    case "V2":
                        var vs = forward["V2"].Split(',');
                        int fw_x = Parser.ToInt(vs[0]), fw_y = Parser.ToInt(vs[1]);
                        // With forward V2 "10,20" and current X=10, Y=25, only Y=25 is written;
                        // when both differ the pair goes under V2, and when neither differs
                        // nothing is written.
                        if (fw_x != X && fw_y != Y)
                            fw_item[key] = X + "," + Y;
                        else if (fw_x != X)
                            fw_item["X"] = X.ToString();
                        else if (fw_y != Y)
                            fw_item["Y"] = Y.ToString();
                        break;
                    case "Scale":
                        if (forward.Scale != Scale)
                            fw_item[key] = Scale.ToString();
                        break;
                    case "ScaleCenter":
                        if (forward.ScaleCenter != ScaleCenter)
                            fw_item[key] = ScaleCenter.ToString();
                        break;
                    case "Rotation":
                        if (forward.Rotation != Rotation)
                            fw_item[key] = Rotation.ToString();
                        break;
                    case "Origin":
                        if (forward.Origin != Origin)
                            fw_item[key] = Origin.ToString();
                        break;
                    case "Text":
                        if (forward["Text"] != Text)
                            fw_item[key] = Text;
                        break;
                    case "DisplayFrame":
                        if (Parser.ToInt(forward["DisplayFrame"]) != DisplayFrame)
                            fw_item[key] = DisplayFrame.ToString();
                        break;
                    case "Animation":
                        if (Parser.ToBool(forward["Animation"]) != Animation)
                            fw_item[key] = Animation ? "1" : "0";
                        break;
                    case "Status":
                        if (forward["Status"] != Status)
                            fw_item[key] = Status;
                        break;
                    case "Twinkle":
                        // Twinkle is compared by its string form; a null Twinkle writes a null
                        // value when forward had one.
                        string ts = Twinkle == null ? null : Twinkle.ToString();
                        if (forward["Twinkle"] != ts)
                            fw_item["Twinkle"] = ts;
                        break;
                }
            return fw_item;
        }

        /// <summary>
        /// Compares val, one attribute value taken from a forward item, with this object's field
        /// and writes the field into rt under the full key such as "child.Scale" when they differ.
        /// Most cases compare text, so "1.50" differs from Scale 1.5, whose string is "1.5", and is
        /// written.
        /// </summary>
        internal void CreateBackwardSubItemCore(PicNodeItem rt, string key, string attrName, string val)
        {
            switch (attrName)
            {
                case "Visible":
                    // Visible counts as on only for "1", while Animation below counts as on for
                    // anything but "0".
                    if ((val == "1") != Visible)
                        rt[key] = Visible ? "1" : "0";
                    break;
                case "X":
                    if (val != X.ToString())
                        rt[key] = X.ToString();
                    break;
                case "Y":
                    if (val != Y.ToString())
                        rt[key] = Y.ToString();
                    break;
                case "V2":
                    var vs = val.Split(',');
                    // A one-part V2 uses the same number for both coordinates: "7" is read as 7,7.
                    int v1 = Parser.ToInt(vs[0]), v2 = Parser.ToInt(vs.Length == 1 ? vs[0] : vs[1]);
                    if (v1 != X && v2 != Y)
                        rt[key] = X + "," + Y;
                    else if (v1 != X)
                        rt["X"] = X.ToString();
                    else if (v2 != Y)
                        rt["Y"] = Y.ToString();
                    break;
                case "Scale":
                    if (val != Scale.ToString())
                        rt[key] = Scale.ToString();
                    break;
                case "ScaleCenter":
                    if (val != ScaleCenter.ToString())
                        rt[key] = ScaleCenter.ToString();
                    break;
                case "Rotation":
                    if (val != Rotation.ToString())
                        rt[key] = Rotation.ToString();
                    break;
                case "Origin":
                    if (val != Origin.ToString())
                        rt[key] = Origin.ToString();
                    break;
                case "Text":
                    if (val != Text)
                        rt[key] = Text;
                    break;
                case "DisplayFrame":
                    if (Parser.ToInt(val) != DisplayFrame)
                        rt[key] = DisplayFrame.ToString();
                    break;
                case "Animation":
                    if ((val != "0") != Animation)
                        rt[key] = Animation ? "1" : "0";
                    break;
                case "Status":
                    if (val != Status)
                        rt[key] = Status;
                    break;
                case "Twinkle":
                    string ts = Twinkle == null ? null : Twinkle.ToString();
                    if (val != ts)
                        rt[key] = ts;
                    break;
            }
        }

        /// <summary>调试格式</summary>
        public override string ToString()
        {
            // Always shows Key, X and Y, adds RK when set, and adds the other fields only when
            // they differ from their initial values.
            string s = Key;
            if (RKey != null)
                s += ",RK=" + RKey;
            s += ",X=" + X + ",Y=" + Y;
            if (Scale != 1f)
                s += ",Scale=" + Scale;
            if (ScaleCenter != 0)
                s += ",ScaleCenter=" + ScaleCenter;
            if (Rotation != 0f)
                s += ",Rotation=" + Rotation;
            if (Origin != 0)
                s += ",Orgion=" + Origin;
            if (Text != null)
                s += ",Text=" + Text;
            if (DisplayFrame != 0)
                s += ",DisplayFrame=" + DisplayFrame;
            if (Animation == false)
                s += ",Animation=0";
            if (Status != null)
                s += ",Status=" + Status;
            if (Twinkle != null)
                s += ",Twinkle=" + Twinkle;
            return s;
        }

        /// <summary>获取或设置图片在棋盘上的缩放比率。</summary>
        public float Scale = 1f;
        /// <summary>缩放的时间(ms)。</summary>
        public int ScaleTime;

        /// <summary>项应该显示的次数。</summary>
        public int DisplayFrame;

        /// <summary>Pic节的项的标识。</summary>
        public string Key;
        /// <summary>Png节的项的标识。</summary>
        public string RKey;
        /// <summary>移动的时间。</summary>
        public int MoveTime;
        /// <summary>图片状态。</summary>
		public string Status;
        /// <summary>图片的显示状态。</summary>
        public bool Visible = true;
        /// <summary>是否显示图片中的动画。</summary>
        public bool Animation = true;

        /// <summary>所属对象的定位方式，默认左上角。</summary>
        public AlignType Origin;
        /// <summary>缩放的中心位置。</summary>
        public AlignType ScaleCenter;

        /// <summary>
        /// Second part of a Visible value; null when none is given.
        /// </summary>
        public string FadeMode;

        /// <summary>
        /// Set only from a CAP key.
        /// </summary>
        public BelsaVo.Wq.SetupMove CaptureMove;

        /// <summary>
        /// Null means no text was given, and such a value is left out of backward items.
        /// </summary>
        public string Text;

        /// <summary>
        /// Null until a Twinkle key is parsed; compared with attribute values by its ToString form.
        /// </summary>
        public Twinkle Twinkle;
        public float Rotation;
        /// <summary>
        /// Second part of a Rotation value; 0 when absent.
        /// </summary>
        public int RotationTime;
        public int X;
        public int Y;

        /// <summary>
        /// Shared by X, Y and V2; true only when their loop part is "1".
        /// </summary>
        public bool IsLoopMove;
        public bool IsLoopRotation;
    }
}
