using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn
{
    public partial class RK
    { 
        /// <summary>
        /// 地区战队资源领域
        /// </summary>
        public static partial class AreaTeam
        {
            /// <summary> 黄南丹朱棋战队 </summary>
            public static ResKey 黄南丹朱棋战队 { get { return ResKey.From("AreaTeam.黄南丹朱棋战队"); } }
            /// <summary> 青海海南丹朱棋战队 </summary>
            public static ResKey 青海海南丹朱棋战队 { get { return ResKey.From("AreaTeam.青海海南丹朱棋战队"); } }
            /// <summary> 青海海西丹朱棋战队 </summary>
            public static ResKey 青海海西丹朱棋战队 { get { return ResKey.From("AreaTeam.青海海西丹朱棋战队"); } }
            /// <summary> 西宁丹朱棋战队 </summary>
            public static ResKey 西宁丹朱棋战队 { get { return ResKey.From("AreaTeam.西宁丹朱棋战队"); } }
            /// <summary> 玉树丹朱棋战队 </summary>
            public static ResKey 玉树丹朱棋战队 { get { return ResKey.From("AreaTeam.玉树丹朱棋战队"); } }
            /// <summary> 滨州丹朱棋战队 </summary>
            public static ResKey 滨州丹朱棋战队 { get { return ResKey.From("AreaTeam.滨州丹朱棋战队"); } }
            /// <summary> 德州丹朱棋战队 </summary>
            public static ResKey 德州丹朱棋战队 { get { return ResKey.From("AreaTeam.德州丹朱棋战队"); } }
            /// <summary> 东营丹朱棋战队 </summary>
            public static ResKey 东营丹朱棋战队 { get { return ResKey.From("AreaTeam.东营丹朱棋战队"); } }
            /// <summary> 菏泽丹朱棋战队 </summary>
            public static ResKey 菏泽丹朱棋战队 { get { return ResKey.From("AreaTeam.菏泽丹朱棋战队"); } }
            /// <summary> 济南丹朱棋战队 </summary>
            public static ResKey 济南丹朱棋战队 { get { return ResKey.From("AreaTeam.济南丹朱棋战队"); } }
            /// <summary> 济宁丹朱棋战队 </summary>
            public static ResKey 济宁丹朱棋战队 { get { return ResKey.From("AreaTeam.济宁丹朱棋战队"); } }
            /// <summary> 莱芜丹朱棋战队 </summary>
            public static ResKey 莱芜丹朱棋战队 { get { return ResKey.From("AreaTeam.莱芜丹朱棋战队"); } }
            /// <summary> 聊城丹朱棋战队 </summary>
            public static ResKey 聊城丹朱棋战队 { get { return ResKey.From("AreaTeam.聊城丹朱棋战队"); } }
            /// <summary> 临沂丹朱棋战队 </summary>
            public static ResKey 临沂丹朱棋战队 { get { return ResKey.From("AreaTeam.临沂丹朱棋战队"); } }
            /// <summary> 青岛丹朱棋战队 </summary>
            public static ResKey 青岛丹朱棋战队 { get { return ResKey.From("AreaTeam.青岛丹朱棋战队"); } }
            /// <summary> 日照丹朱棋战队 </summary>
            public static ResKey 日照丹朱棋战队 { get { return ResKey.From("AreaTeam.日照丹朱棋战队"); } }
            /// <summary> 泰安丹朱棋战队 </summary>
            public static ResKey 泰安丹朱棋战队 { get { return ResKey.From("AreaTeam.泰安丹朱棋战队"); } }
            /// <summary> 威海丹朱棋战队 </summary>
            public static ResKey 威海丹朱棋战队 { get { return ResKey.From("AreaTeam.威海丹朱棋战队"); } }
            /// <summary> 潍坊丹朱棋战队 </summary>
            public static ResKey 潍坊丹朱棋战队 { get { return ResKey.From("AreaTeam.潍坊丹朱棋战队"); } }
            /// <summary> 烟台丹朱棋战队 </summary>
            public static ResKey 烟台丹朱棋战队 { get { return ResKey.From("AreaTeam.烟台丹朱棋战队"); } }
            /// <summary> 枣庄丹朱棋战队 </summary>
            public static ResKey 枣庄丹朱棋战队 { get { return ResKey.From("AreaTeam.枣庄丹朱棋战队"); } }
            /// <summary> 淄博丹朱棋战队 </summary>
            public static ResKey 淄博丹朱棋战队 { get { return ResKey.From("AreaTeam.淄博丹朱棋战队"); } }
            /// <summary> 长治丹朱棋战队 </summary>
            public static ResKey 长治丹朱棋战队 { get { return ResKey.From("AreaTeam.长治丹朱棋战队"); } }
            /// <summary> 大同丹朱棋战队 </summary>
            public static ResKey 大同丹朱棋战队 { get { return ResKey.From("AreaTeam.大同丹朱棋战队"); } }
            /// <summary> 晋城丹朱棋战队 </summary>
            public static ResKey 晋城丹朱棋战队 { get { return ResKey.From("AreaTeam.晋城丹朱棋战队"); } }
            /// <summary> 晋中丹朱棋战队 </summary>
            public static ResKey 晋中丹朱棋战队 { get { return ResKey.From("AreaTeam.晋中丹朱棋战队"); } }
            /// <summary> 临汾丹朱棋战队 </summary>
            public static ResKey 临汾丹朱棋战队 { get { return ResKey.From("AreaTeam.临汾丹朱棋战队"); } }
            /// <summary> 吕梁丹朱棋战队 </summary>
            public static ResKey 吕梁丹朱棋战队 { get { return ResKey.From("AreaTeam.吕梁丹朱棋战队"); } }
            /// <summary> 朔州丹朱棋战队 </summary>
            public static ResKey 朔州丹朱棋战队 { get { return ResKey.From("AreaTeam.朔州丹朱棋战队"); } }
            /// <summary> 太原丹朱棋战队 </summary>
            public static ResKey 太原丹朱棋战队 { get { return ResKey.From("AreaTeam.太原丹朱棋战队"); } }
            /// <summary> 忻州丹朱棋战队 </summary>
            public static ResKey 忻州丹朱棋战队 { get { return ResKey.From("AreaTeam.忻州丹朱棋战队"); } }
            /// <summary> 阳泉丹朱棋战队 </summary>
            public static ResKey 阳泉丹朱棋战队 { get { return ResKey.From("AreaTeam.阳泉丹朱棋战队"); } }
            /// <summary> 运城丹朱棋战队 </summary>
            public static ResKey 运城丹朱棋战队 { get { return ResKey.From("AreaTeam.运城丹朱棋战队"); } }
            /// <summary> 安康丹朱棋战队 </summary>
            public static ResKey 安康丹朱棋战队 { get { return ResKey.From("AreaTeam.安康丹朱棋战队"); } }
            /// <summary> 宝鸡丹朱棋战队 </summary>
            public static ResKey 宝鸡丹朱棋战队 { get { return ResKey.From("AreaTeam.宝鸡丹朱棋战队"); } }
            /// <summary> 汉中丹朱棋战队 </summary>
            public static ResKey 汉中丹朱棋战队 { get { return ResKey.From("AreaTeam.汉中丹朱棋战队"); } }
            /// <summary> 商洛丹朱棋战队 </summary>
            public static ResKey 商洛丹朱棋战队 { get { return ResKey.From("AreaTeam.商洛丹朱棋战队"); } }
            /// <summary> 铜川丹朱棋战队 </summary>
            public static ResKey 铜川丹朱棋战队 { get { return ResKey.From("AreaTeam.铜川丹朱棋战队"); } }
            /// <summary> 渭南丹朱棋战队 </summary>
            public static ResKey 渭南丹朱棋战队 { get { return ResKey.From("AreaTeam.渭南丹朱棋战队"); } }
            /// <summary> 西安丹朱棋战队 </summary>
            public static ResKey 西安丹朱棋战队 { get { return ResKey.From("AreaTeam.西安丹朱棋战队"); } }
            /// <summary> 咸阳丹朱棋战队 </summary>
            public static ResKey 咸阳丹朱棋战队 { get { return ResKey.From("AreaTeam.咸阳丹朱棋战队"); } }
            /// <summary> 延安丹朱棋战队 </summary>
            public static ResKey 延安丹朱棋战队 { get { return ResKey.From("AreaTeam.延安丹朱棋战队"); } }
            /// <summary> 榆林丹朱棋战队 </summary>
            public static ResKey 榆林丹朱棋战队 { get { return ResKey.From("AreaTeam.榆林丹朱棋战队"); } }
            /// <summary> 上海丹朱棋战队 </summary>
            public static ResKey 上海丹朱棋战队 { get { return ResKey.From("AreaTeam.上海丹朱棋战队"); } }
            /// <summary> 阿坝丹朱棋战队 </summary>
            public static ResKey 阿坝丹朱棋战队 { get { return ResKey.From("AreaTeam.阿坝丹朱棋战队"); } }
            /// <summary> 巴中丹朱棋战队 </summary>
            public static ResKey 巴中丹朱棋战队 { get { return ResKey.From("AreaTeam.巴中丹朱棋战队"); } }
            /// <summary> 成都丹朱棋战队 </summary>
            public static ResKey 成都丹朱棋战队 { get { return ResKey.From("AreaTeam.成都丹朱棋战队"); } }
            /// <summary> 达州丹朱棋战队 </summary>
            public static ResKey 达州丹朱棋战队 { get { return ResKey.From("AreaTeam.达州丹朱棋战队"); } }
            /// <summary> 德阳丹朱棋战队 </summary>
            public static ResKey 德阳丹朱棋战队 { get { return ResKey.From("AreaTeam.德阳丹朱棋战队"); } }
            /// <summary> 甘孜丹朱棋战队 </summary>
            public static ResKey 甘孜丹朱棋战队 { get { return ResKey.From("AreaTeam.甘孜丹朱棋战队"); } }
            /// <summary> 广安丹朱棋战队 </summary>
            public static ResKey 广安丹朱棋战队 { get { return ResKey.From("AreaTeam.广安丹朱棋战队"); } }
            /// <summary> 广元丹朱棋战队 </summary>
            public static ResKey 广元丹朱棋战队 { get { return ResKey.From("AreaTeam.广元丹朱棋战队"); } }
            /// <summary> 乐山丹朱棋战队 </summary>
            public static ResKey 乐山丹朱棋战队 { get { return ResKey.From("AreaTeam.乐山丹朱棋战队"); } }
            /// <summary> 凉山丹朱棋战队 </summary>
            public static ResKey 凉山丹朱棋战队 { get { return ResKey.From("AreaTeam.凉山丹朱棋战队"); } }
            /// <summary> 泸州丹朱棋战队 </summary>
            public static ResKey 泸州丹朱棋战队 { get { return ResKey.From("AreaTeam.泸州丹朱棋战队"); } }
            /// <summary> 眉山丹朱棋战队 </summary>
            public static ResKey 眉山丹朱棋战队 { get { return ResKey.From("AreaTeam.眉山丹朱棋战队"); } }
            /// <summary> 绵阳丹朱棋战队 </summary>
            public static ResKey 绵阳丹朱棋战队 { get { return ResKey.From("AreaTeam.绵阳丹朱棋战队"); } }
            /// <summary> 内江丹朱棋战队 </summary>
            public static ResKey 内江丹朱棋战队 { get { return ResKey.From("AreaTeam.内江丹朱棋战队"); } }
            /// <summary> 南充丹朱棋战队 </summary>
            public static ResKey 南充丹朱棋战队 { get { return ResKey.From("AreaTeam.南充丹朱棋战队"); } }
            /// <summary> 攀枝花丹朱棋战队 </summary>
            public static ResKey 攀枝花丹朱棋战队 { get { return ResKey.From("AreaTeam.攀枝花丹朱棋战队"); } }
            /// <summary> 遂宁丹朱棋战队 </summary>
            public static ResKey 遂宁丹朱棋战队 { get { return ResKey.From("AreaTeam.遂宁丹朱棋战队"); } }
            /// <summary> 雅安丹朱棋战队 </summary>
            public static ResKey 雅安丹朱棋战队 { get { return ResKey.From("AreaTeam.雅安丹朱棋战队"); } }
            /// <summary> 宜宾丹朱棋战队 </summary>
            public static ResKey 宜宾丹朱棋战队 { get { return ResKey.From("AreaTeam.宜宾丹朱棋战队"); } }
            /// <summary> 资阳丹朱棋战队 </summary>
            public static ResKey 资阳丹朱棋战队 { get { return ResKey.From("AreaTeam.资阳丹朱棋战队"); } }
            /// <summary> 自贡丹朱棋战队 </summary>
            public static ResKey 自贡丹朱棋战队 { get { return ResKey.From("AreaTeam.自贡丹朱棋战队"); } }
            /// <summary> 基隆丹朱棋战队 </summary>
            public static ResKey 基隆丹朱棋战队 { get { return ResKey.From("AreaTeam.基隆丹朱棋战队"); } }
            /// <summary> 台北丹朱棋战队 </summary>
            public static ResKey 台北丹朱棋战队 { get { return ResKey.From("AreaTeam.台北丹朱棋战队"); } }
            /// <summary> 天津丹朱棋战队 </summary>
            public static ResKey 天津丹朱棋战队 { get { return ResKey.From("AreaTeam.天津丹朱棋战队"); } }
            /// <summary> 阿里地区丹朱棋战队 </summary>
            public static ResKey 阿里地区丹朱棋战队 { get { return ResKey.From("AreaTeam.阿里地区丹朱棋战队"); } }
            /// <summary> 昌都地区丹朱棋战队 </summary>
            public static ResKey 昌都地区丹朱棋战队 { get { return ResKey.From("AreaTeam.昌都地区丹朱棋战队"); } }
            /// <summary> 拉萨丹朱棋战队 </summary>
            public static ResKey 拉萨丹朱棋战队 { get { return ResKey.From("AreaTeam.拉萨丹朱棋战队"); } }
            /// <summary> 林芝地区丹朱棋战队 </summary>
            public static ResKey 林芝地区丹朱棋战队 { get { return ResKey.From("AreaTeam.林芝地区丹朱棋战队"); } }
            /// <summary> 那曲地区丹朱棋战队 </summary>
            public static ResKey 那曲地区丹朱棋战队 { get { return ResKey.From("AreaTeam.那曲地区丹朱棋战队"); } }
            /// <summary> 日喀则丹朱棋战队 </summary>
            public static ResKey 日喀则丹朱棋战队 { get { return ResKey.From("AreaTeam.日喀则丹朱棋战队"); } }
            /// <summary> 山南地区丹朱棋战队 </summary>
            public static ResKey 山南地区丹朱棋战队 { get { return ResKey.From("AreaTeam.山南地区丹朱棋战队"); } }
            /// <summary> 阿克苏丹朱棋战队 </summary>
            public static ResKey 阿克苏丹朱棋战队 { get { return ResKey.From("AreaTeam.阿克苏丹朱棋战队"); } }
            /// <summary> 阿勒泰丹朱棋战队 </summary>
            public static ResKey 阿勒泰丹朱棋战队 { get { return ResKey.From("AreaTeam.阿勒泰丹朱棋战队"); } }
            /// <summary> 巴音郭楞丹朱棋战队 </summary>
            public static ResKey 巴音郭楞丹朱棋战队 { get { return ResKey.From("AreaTeam.巴音郭楞丹朱棋战队"); } }
            /// <summary> 博尔塔拉丹朱棋战队 </summary>
            public static ResKey 博尔塔拉丹朱棋战队 { get { return ResKey.From("AreaTeam.博尔塔拉丹朱棋战队"); } }
            /// <summary> 昌吉丹朱棋战队 </summary>
            public static ResKey 昌吉丹朱棋战队 { get { return ResKey.From("AreaTeam.昌吉丹朱棋战队"); } }
            /// <summary> 哈密地区丹朱棋战队 </summary>
            public static ResKey 哈密地区丹朱棋战队 { get { return ResKey.From("AreaTeam.哈密地区丹朱棋战队"); } }
            /// <summary> 和田地区丹朱棋战队 </summary>
            public static ResKey 和田地区丹朱棋战队 { get { return ResKey.From("AreaTeam.和田地区丹朱棋战队"); } }
            /// <summary> 喀什地区丹朱棋战队 </summary>
            public static ResKey 喀什地区丹朱棋战队 { get { return ResKey.From("AreaTeam.喀什地区丹朱棋战队"); } }
            /// <summary> 克拉玛依丹朱棋战队 </summary>
            public static ResKey 克拉玛依丹朱棋战队 { get { return ResKey.From("AreaTeam.克拉玛依丹朱棋战队"); } }
            /// <summary> 克孜勒丹朱棋战队 </summary>
            public static ResKey 克孜勒丹朱棋战队 { get { return ResKey.From("AreaTeam.克孜勒丹朱棋战队"); } }
            /// <summary> 石河子丹朱棋战队 </summary>
            public static ResKey 石河子丹朱棋战队 { get { return ResKey.From("AreaTeam.石河子丹朱棋战队"); } }
            /// <summary> 塔城地区丹朱棋战队 </summary>
            public static ResKey 塔城地区丹朱棋战队 { get { return ResKey.From("AreaTeam.塔城地区丹朱棋战队"); } }
            /// <summary> 吐鲁番丹朱棋战队 </summary>
            public static ResKey 吐鲁番丹朱棋战队 { get { return ResKey.From("AreaTeam.吐鲁番丹朱棋战队"); } }
            /// <summary> 乌鲁木齐丹朱棋战队 </summary>
            public static ResKey 乌鲁木齐丹朱棋战队 { get { return ResKey.From("AreaTeam.乌鲁木齐丹朱棋战队"); } }
            /// <summary> 新疆丹朱棋战队 </summary>
            public static ResKey 新疆丹朱棋战队 { get { return ResKey.From("AreaTeam.新疆丹朱棋战队"); } }
            /// <summary> 伊犁丹朱棋战队 </summary>
            public static ResKey 伊犁丹朱棋战队 { get { return ResKey.From("AreaTeam.伊犁丹朱棋战队"); } }
            /// <summary> 保山丹朱棋战队 </summary>
            public static ResKey 保山丹朱棋战队 { get { return ResKey.From("AreaTeam.保山丹朱棋战队"); } }
            /// <summary> 楚雄丹朱棋战队 </summary>
            public static ResKey 楚雄丹朱棋战队 { get { return ResKey.From("AreaTeam.楚雄丹朱棋战队"); } }
            /// <summary> 大理丹朱棋战队 </summary>
            public static ResKey 大理丹朱棋战队 { get { return ResKey.From("AreaTeam.大理丹朱棋战队"); } }
            /// <summary> 德宏丹朱棋战队 </summary>
            public static ResKey 德宏丹朱棋战队 { get { return ResKey.From("AreaTeam.德宏丹朱棋战队"); } }
            /// <summary> 迪庆丹朱棋战队 </summary>
            public static ResKey 迪庆丹朱棋战队 { get { return ResKey.From("AreaTeam.迪庆丹朱棋战队"); } }
            /// <summary> 红河丹朱棋战队 </summary>
            public static ResKey 红河丹朱棋战队 { get { return ResKey.From("AreaTeam.红河丹朱棋战队"); } }
            /// <summary> 昆明丹朱棋战队 </summary>
            public static ResKey 昆明丹朱棋战队 { get { return ResKey.From("AreaTeam.昆明丹朱棋战队"); } }
            /// <summary> 丽江丹朱棋战队 </summary>
            public static ResKey 丽江丹朱棋战队 { get { return ResKey.From("AreaTeam.丽江丹朱棋战队"); } }
            /// <summary> 临沧丹朱棋战队 </summary>
            public static ResKey 临沧丹朱棋战队 { get { return ResKey.From("AreaTeam.临沧丹朱棋战队"); } }
            /// <summary> 怒江丹朱棋战队 </summary>
            public static ResKey 怒江丹朱棋战队 { get { return ResKey.From("AreaTeam.怒江丹朱棋战队"); } }
            /// <summary> 普洱丹朱棋战队 </summary>
            public static ResKey 普洱丹朱棋战队 { get { return ResKey.From("AreaTeam.普洱丹朱棋战队"); } }
            /// <summary> 曲靖丹朱棋战队 </summary>
            public static ResKey 曲靖丹朱棋战队 { get { return ResKey.From("AreaTeam.曲靖丹朱棋战队"); } }
            /// <summary> 文山丹朱棋战队 </summary>
            public static ResKey 文山丹朱棋战队 { get { return ResKey.From("AreaTeam.文山丹朱棋战队"); } }
            /// <summary> 西双版纳丹朱棋战队 </summary>
            public static ResKey 西双版纳丹朱棋战队 { get { return ResKey.From("AreaTeam.西双版纳丹朱棋战队"); } }
            /// <summary> 玉溪丹朱棋战队 </summary>
            public static ResKey 玉溪丹朱棋战队 { get { return ResKey.From("AreaTeam.玉溪丹朱棋战队"); } }
            /// <summary> 昭通丹朱棋战队 </summary>
            public static ResKey 昭通丹朱棋战队 { get { return ResKey.From("AreaTeam.昭通丹朱棋战队"); } }
            /// <summary> 杭州丹朱棋战队 </summary>
            public static ResKey 杭州丹朱棋战队 { get { return ResKey.From("AreaTeam.杭州丹朱棋战队"); } }
            /// <summary> 湖州丹朱棋战队 </summary>
            public static ResKey 湖州丹朱棋战队 { get { return ResKey.From("AreaTeam.湖州丹朱棋战队"); } }
            /// <summary> 嘉兴丹朱棋战队 </summary>
            public static ResKey 嘉兴丹朱棋战队 { get { return ResKey.From("AreaTeam.嘉兴丹朱棋战队"); } }
            /// <summary> 金华丹朱棋战队 </summary>
            public static ResKey 金华丹朱棋战队 { get { return ResKey.From("AreaTeam.金华丹朱棋战队"); } }
            /// <summary> 丽水丹朱棋战队 </summary>
            public static ResKey 丽水丹朱棋战队 { get { return ResKey.From("AreaTeam.丽水丹朱棋战队"); } }
            /// <summary> 宁波丹朱棋战队 </summary>
            public static ResKey 宁波丹朱棋战队 { get { return ResKey.From("AreaTeam.宁波丹朱棋战队"); } }
            /// <summary> 衢州丹朱棋战队 </summary>
            public static ResKey 衢州丹朱棋战队 { get { return ResKey.From("AreaTeam.衢州丹朱棋战队"); } }
            /// <summary> 绍兴丹朱棋战队 </summary>
            public static ResKey 绍兴丹朱棋战队 { get { return ResKey.From("AreaTeam.绍兴丹朱棋战队"); } }
            /// <summary> 台州丹朱棋战队 </summary>
            public static ResKey 台州丹朱棋战队 { get { return ResKey.From("AreaTeam.台州丹朱棋战队"); } }
            /// <summary> 温州丹朱棋战队 </summary>
            public static ResKey 温州丹朱棋战队 { get { return ResKey.From("AreaTeam.温州丹朱棋战队"); } }
            /// <summary> 舟山丹朱棋战队 </summary>
            public static ResKey 舟山丹朱棋战队 { get { return ResKey.From("AreaTeam.舟山丹朱棋战队"); } }
            /// <summary> 重庆丹朱棋战队 </summary>
            public static ResKey 重庆丹朱棋战队 { get { return ResKey.From("AreaTeam.重庆丹朱棋战队"); } }
        }
    }
    public partial class RK
    {
        /// <summary>
        /// 卡片资源领域
        /// </summary>
        public static class Card
        {
            /// <summary> 黄色铅笔刀 </summary>
            public static ResKey 黄色铅笔刀 { get { return ResKey.From("Card.黄色铅笔刀"); } }
            /// <summary> 蓝色铅笔刀 </summary>
            public static ResKey 蓝色铅笔刀 { get { return ResKey.From("Card.蓝色铅笔刀"); } }
            /// <summary> 绿色铅笔刀 </summary>
            public static ResKey 绿色铅笔刀 { get { return ResKey.From("Card.绿色铅笔刀"); } }
            /// <summary> 黑色铅笔刀 </summary>
            public static ResKey 黑色铅笔刀 { get { return ResKey.From("Card.黑色铅笔刀"); } }
            /// <summary> 白色铅笔刀 </summary>
            public static ResKey 白色铅笔刀 { get { return ResKey.From("Card.白色铅笔刀"); } }
            /// <summary> 红色铅笔刀 </summary>
            public static ResKey 红色铅笔刀 { get { return ResKey.From("Card.红色铅笔刀"); } }
            /// <summary> 紫色铅笔刀 </summary>
            public static ResKey 紫色铅笔刀 { get { return ResKey.From("Card.紫色铅笔刀"); } }
            /// <summary> 丹朱手腕带 </summary>
            public static ResKey 丹朱手腕带 { get { return ResKey.From("Card.丹朱手腕带"); } }
            /// <summary> 犀牛手腕带 </summary>
            public static ResKey 犀牛手腕带 { get { return ResKey.From("Card.犀牛手腕带"); } }
            /// <summary> 小狗手腕带 </summary>
            public static ResKey 小狗手腕带 { get { return ResKey.From("Card.小狗手腕带"); } }
            /// <summary> 小兔手腕带 </summary>
            public static ResKey 小兔手腕带 { get { return ResKey.From("Card.小兔手腕带"); } }
            /// <summary> 小鹿手腕带 </summary>
            public static ResKey 小鹿手腕带 { get { return ResKey.From("Card.小鹿手腕带"); } }
            /// <summary> 小象手腕带 </summary>
            public static ResKey 小象手腕带 { get { return ResKey.From("Card.小象手腕带"); } }
            /// <summary> 小猴手腕带 </summary>
            public static ResKey 小猴手腕带 { get { return ResKey.From("Card.小猴手腕带"); } }
            /// <summary> 蓝色尺子 </summary>
            public static ResKey 蓝色尺子 { get { return ResKey.From("Card.蓝色尺子"); } }
            /// <summary> 黄色尺子 </summary>
            public static ResKey 黄色尺子 { get { return ResKey.From("Card.黄色尺子"); } }
            /// <summary> 绿色尺子 </summary>
            public static ResKey 绿色尺子 { get { return ResKey.From("Card.绿色尺子"); } }
            /// <summary> 紫色尺子 </summary>
            public static ResKey 紫色尺子 { get { return ResKey.From("Card.紫色尺子"); } }
            /// <summary> 白色尺子 </summary>
            public static ResKey 白色尺子 { get { return ResKey.From("Card.白色尺子"); } }
            /// <summary> 黑色尺子 </summary>
            public static ResKey 黑色尺子 { get { return ResKey.From("Card.黑色尺子"); } }
            /// <summary> 红色尺子 </summary>
            public static ResKey 红色尺子 { get { return ResKey.From("Card.红色尺子"); } }
            /// <summary> 丹朱铅笔 </summary>
            public static ResKey 丹朱铅笔 { get { return ResKey.From("Card.丹朱铅笔"); } }
            /// <summary> 犀牛铅笔 </summary>
            public static ResKey 犀牛铅笔 { get { return ResKey.From("Card.犀牛铅笔"); } }
            /// <summary> 小狗铅笔 </summary>
            public static ResKey 小狗铅笔 { get { return ResKey.From("Card.小狗铅笔"); } }
            /// <summary> 小象铅笔 </summary>
            public static ResKey 小象铅笔 { get { return ResKey.From("Card.小象铅笔"); } }
            /// <summary> 小兔铅笔 </summary>
            public static ResKey 小兔铅笔 { get { return ResKey.From("Card.小兔铅笔"); } }
            /// <summary> 小猴铅笔 </summary>
            public static ResKey 小猴铅笔 { get { return ResKey.From("Card.小猴铅笔"); } }
            /// <summary> 小鹿铅笔 </summary>
            public static ResKey 小鹿铅笔 { get { return ResKey.From("Card.小鹿铅笔"); } }
            /// <summary> 丹朱笔头套 </summary>
            public static ResKey 丹朱笔头套 { get { return ResKey.From("Card.丹朱笔头套"); } }
            /// <summary> 犀牛笔头套 </summary>
            public static ResKey 犀牛笔头套 { get { return ResKey.From("Card.犀牛笔头套"); } }
            /// <summary> 小狗笔头套 </summary>
            public static ResKey 小狗笔头套 { get { return ResKey.From("Card.小狗笔头套"); } }
            /// <summary> 小兔笔头套 </summary>
            public static ResKey 小兔笔头套 { get { return ResKey.From("Card.小兔笔头套"); } }
            /// <summary> 小鹿笔头套 </summary>
            public static ResKey 小鹿笔头套 { get { return ResKey.From("Card.小鹿笔头套"); } }
            /// <summary> 小象笔头套 </summary>
            public static ResKey 小象笔头套 { get { return ResKey.From("Card.小象笔头套"); } }
            /// <summary> 小猴笔头套 </summary>
            public static ResKey 小猴笔头套 { get { return ResKey.From("Card.小猴笔头套"); } }
            /// <summary> 精英软件 </summary>
            public static ResKey 精英软件 { get { return ResKey.From("Card.精英软件"); } }
            /// <summary> 高级软件 </summary>
            public static ResKey 高级软件 { get { return ResKey.From("Card.高级软件"); } }
            /// <summary> 中级软件 </summary>
            public static ResKey 中级软件 { get { return ResKey.From("Card.中级软件"); } }
            /// <summary> 初级软件 </summary>
            public static ResKey 初级软件 { get { return ResKey.From("Card.初级软件"); } }
            /// <summary> 入门软件 </summary>
            public static ResKey 入门软件 { get { return ResKey.From("Card.入门软件"); } }
            /// <summary> 启蒙软件 </summary>
            public static ResKey 启蒙软件 { get { return ResKey.From("Card.启蒙软件"); } }
            /// <summary> 蓝色铅笔盒 </summary>
            public static ResKey 蓝色铅笔盒 { get { return ResKey.From("Card.蓝色铅笔盒"); } }
            /// <summary> 黄色铅笔盒 </summary>
            public static ResKey 黄色铅笔盒 { get { return ResKey.From("Card.黄色铅笔盒"); } }
            /// <summary> 绿色铅笔盒 </summary>
            public static ResKey 绿色铅笔盒 { get { return ResKey.From("Card.绿色铅笔盒"); } }
            /// <summary> 紫色铅笔盒 </summary>
            public static ResKey 紫色铅笔盒 { get { return ResKey.From("Card.紫色铅笔盒"); } }
            /// <summary> 黑色铅笔盒 </summary>
            public static ResKey 黑色铅笔盒 { get { return ResKey.From("Card.黑色铅笔盒"); } }
            /// <summary> 白色铅笔盒 </summary>
            public static ResKey 白色铅笔盒 { get { return ResKey.From("Card.白色铅笔盒"); } }
            /// <summary> 红色铅笔盒 </summary>
            public static ResKey 红色铅笔盒 { get { return ResKey.From("Card.红色铅笔盒"); } }
            /// <summary> 红色橡皮擦 </summary>
            public static ResKey 红色橡皮擦 { get { return ResKey.From("Card.红色橡皮擦"); } }
            /// <summary> 黑色橡皮擦 </summary>
            public static ResKey 黑色橡皮擦 { get { return ResKey.From("Card.黑色橡皮擦"); } }
            /// <summary> 黄色橡皮擦 </summary>
            public static ResKey 黄色橡皮擦 { get { return ResKey.From("Card.黄色橡皮擦"); } }
            /// <summary> 绿色橡皮擦 </summary>
            public static ResKey 绿色橡皮擦 { get { return ResKey.From("Card.绿色橡皮擦"); } }
            /// <summary> 紫色橡皮擦 </summary>
            public static ResKey 紫色橡皮擦 { get { return ResKey.From("Card.紫色橡皮擦"); } }
            /// <summary> 蓝色橡皮擦 </summary>
            public static ResKey 蓝色橡皮擦 { get { return ResKey.From("Card.蓝色橡皮擦"); } }
            /// <summary> 白色橡皮擦 </summary>
            public static ResKey 白色橡皮擦 { get { return ResKey.From("Card.白色橡皮擦"); } }
            /// <summary> 卡通围棋盘 </summary>
            public static ResKey 卡通围棋盘 { get { return ResKey.From("Card.卡通围棋盘"); } }
            /// <summary> 蓝色书包 </summary>
            public static ResKey 蓝色书包 { get { return ResKey.From("Card.蓝色书包"); } }
            /// <summary> 粉色书包 </summary>
            public static ResKey 粉色书包 { get { return ResKey.From("Card.粉色书包"); } }
            /// <summary> 围棋记录本 </summary>
            public static ResKey 围棋记录本 { get { return ResKey.From("Card.围棋记录本"); } }
            /// <summary> 卡通围棋 </summary>
            public static ResKey 卡通围棋 { get { return ResKey.From("Card.卡通围棋"); } }
        }
    }
}
