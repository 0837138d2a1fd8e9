/*
 * Keeps a player's gift state as attributes of an element and builds the reward for each gift
 * type. The static helpers read a description from the product's Gift file and produce the same
 * three rewards in two forms, an o奖励 element and a Prize. The instance properties record whether
 * the profile and newbie gifts were claimed and the last level whose gift was claimed.
 */
namespace BelsaVo.Xna.Wn
{
    public class Gift : ElmBase<Gift>
    {
        private static PnxElm GiftElm;

        public static string Get描述(string name)
        {
            // The Gift file is loaded again on every call and stored in the static field, before
            // the named child's 描述 attribute is read.
            GiftElm = AppData.LoadProductFile("Gift").Clone<PnxElm>();
            return GiftElm.Child(name).Attr("描述");
        }

        public static PkElm 创建奖励Elm(GiftType type)
        {
            // Types outside the switch get a bare o奖励 element with no attributes; the amounts set
            // here match those in 创建Prize.
            PkElm Elm = PkElm.CreateAsEmpty("o奖励");
            switch (type)
            {
                case GiftType.完善资料:
                    Elm.SetAttr("i钻石", "15");
                    Elm.SetAttr("i天数", "15");
                    break;
                case GiftType.等级礼包:
                    Elm.SetAttr("i钻石", "7");
                    Elm.SetAttr("i天数", "7");
                    break;
                case GiftType.新手礼包:
                    Elm.SetAttr("i钻石", "30");
                    Elm.SetAttr("i金币", "800");
                    break;
            }
            return Elm;
        }

        public static Prize 创建Prize(GiftType type)
        {
            // Stays null for any gift type the switch does not list.
            Prize Elm = null;
            switch (type)
            {
                case GiftType.完善资料:
                    Elm = new Prize("钻石:15,天数:15");
                    break;
                case GiftType.等级礼包:
                    Elm = new Prize("钻石:7,天数:7");
                    break;
                case GiftType.新手礼包:
                    Elm = new Prize("钻石:30,金币:800");
                    break;
            }
            return Elm;
        }

        public bool Is已完善资料
        {
            get
            {
                return Bool("Is已完善资料");
            }
            set
            {
                // Stored as the text T or F.
                SetAttr("Is已完善资料", value ? "T" : "F");
            }
        }

        public int 已领取等级
        {
            get
            {
                return Int("i已领取等级");
            }
            set
            {
                SetAttr("i已领取等级", value.ToString());
            }
        }

        public bool Is允许领取等级礼包
        {
            get
            {
                // Level gifts come every five levels past the last claimed one: with 已领取等级 10,
                // level 15 qualifies and level 14 does not.
                return WnData.Player.等级 >= 已领取等级 + 5;
            }
        }

        public bool Is已领取新手礼包
        {
            get
            {
                return Bool("Is已领取新手礼包");
            }
            set
            {
                SetAttr("Is已领取新手礼包", value ? "T" : "F");
            }
        }
    }
}
