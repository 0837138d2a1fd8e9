/*
 * Plays short effect sounds for a page. Each named method plays one sound, found by name in the
 * page's sound list, after stopping the previous effect, so one player sounds only one effect at a
 * time. The static constructor also wires the global mouse hooks: mouse-over does nothing, and a
 * click goes through the current page's effect player.
 */
using BelsaVo;
using System.Linq;

namespace BelsaVo.Xna
{
    public class EffectSndPlayer : SndPlayer
    {
        private PageService Page;

        static EffectSndPlayer()
        {
            // These hooks are assigned once, before the first EffectSndPlayer is created or a
            // static member of this type is used.
            Gbl.PlayMouseOnEffect = delegate() { };
            Gbl.PlayMouseClickEffect = delegate()
            {
                if (GameFormBase.Screen.Page.Snd.Effect != null)
                {
                    GameFormBase.Screen.Page.Snd.Effect.Click();
                }
            };
        }

        public EffectSndPlayer(PageService page)
            : base(null)
        {
            Page = page;
        }

        public void Play(string name)
        {
            // The previous effect is stopped even when the new name turns out to be missing.
            if (Snd != null && Snd.IsPlaying)
            {
                Snd.Stop();
            }
            // Sound names must be unique in Page.Snd, because SingleOrDefault throws if two sounds
            // share one.
            var snd = Page.Snd.SingleOrDefault(i => i.Name == name);
            if (snd == null||snd.Data == null)
            {
                Page.Error("没有找到对应的效果声文件 " + name + " !");
                return;
            }
            Snd = snd.Data;
            Snd.Volume = Sound.EffectVolume;
            Snd.Play();
        }

        /// <summary>
        /// Each string must match a sound Name exactly. Several differ from the method name: for
        /// example, 卫兵触发 plays "Ef28卫兵拦路" and 掉落 plays "Ef12掉".
        /// </summary>
        public void MouseOn() { Play("Ef05MouseOn"); }
        public void Click() { Play("Ef04MouseClick"); }
        public void 点击退出按钮() { Play("Ef11点击退出按钮"); }
        public void Capture() { Play("Ef01Capture"); }
        public void 爆杖声() { Play("Ef06爆杖声"); }
        public void 鼓掌声() { Play("Ef14鼓掌声"); }
        public void 加分() { Play("Ef15加分"); }
        public void 等级升() { Play("Ef10等级升"); }
        public void 得到金币() { Play("Ef08得到金币"); }
        public void 下子() { Play("Ef29下子"); }
        public void 得奖背景音乐() { Play("Ef09得奖背景音乐"); }
        public void 错误提示() { Play("Ef07错误提示"); }
        public void 落子错误提示() { Play("Ef18落子错误提示"); }
        public void 对弈时信息提示() { Play("Ef13对弈时信息提示"); }
        public void 卫兵触发() { Play("Ef28卫兵拦路"); }
        public void 随机事件触发() { Play("Ef25随机事件触发"); }
        public void 嘘声() { Play("Ef30嘘声"); }        
        public void 转换() { Play("Ef32转换"); }
        public void 燃烧() { Play("Ef20燃烧"); }
        public void 爆炸() { Play("Ef19气球爆炸"); }
        public void 纸碎() { Play("Ef31纸碎"); }
        public void 掉落() { Play("Ef12掉"); }
        public void 闪卡入() { Play("Ef22闪卡入"); }
        public void 闪卡出() { Play("Ef21闪卡出"); }
        public void 贴纸入() { Play("Ef27贴纸入"); }
        public void 贴纸出() { Play("Ef26贴纸出"); }
        public void 手带入() { Play("Ef24手带入"); }
        public void 手带出() { Play("Ef23手带出"); }
        public void 奖状入() { Play("Ef17奖状入"); }
        public void 奖状出() { Play("Ef16奖状出"); }
        public void 抓起棋子() { Play("Ef33抓起棋子"); }
        public void 棋子走动() { Play("Ef34棋子走动"); }
        public void 人物升级() { Play("Ef35升级"); }
        public void 任务完成() { Play("Ef36任务完成"); }
        public void 获得奖励() { Play("Ef37获得奖励"); }
        public void 匹配成功() { Play("Ef38匹配成功"); }
        public void 读秒() { Play("Ef39读秒"); }
        public void 敲击() { Play("Ef40敲击"); }
        public void 获得星() { Play("Ef41星"); }
    }
}
