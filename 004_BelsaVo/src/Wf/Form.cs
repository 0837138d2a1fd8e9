/*
 * Base WinForms form whose constructor picks up page configuration that a factory method has
 * staged in a static field. CreateInstance and StartMenu look up a PageConfigElm by menu name and
 * store it in InitializingConfigElm. They then build the form by reflection or through
 * ControlInvoker, and the constructor wraps the configuration in a PageService before clearing the
 * field. The StartMenu variants also start usage counting and show the form as a dialog.
 */
using System;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
    public class Form : System.Windows.Forms.Form
    {
        #region 控件字段
        /// <summary>
        /// Set just before construction and cleared by the constructor. A form built without a
        /// factory finds null and gets a PageService with no configuration.
        /// </summary>
        static PageConfigElm InitializingConfigElm;
        #endregion

        #region 属性
        public static FORM CreateInstance_Params<FORM>(
            string menuName,
            params object[] pars
            )
            where FORM : Form
        {
            InitializingConfigElm = GblRes.GeneralRoot.Child(menuName);
            if (InitializingConfigElm == null)
            {
                BelsaVo.Gbl.Error("未能定位窗体的配置信息：" + menuName);
                return null;
            }
            return (FORM)TypeInvoker.Reflect(typeof(FORM), pars);
        }
        public static Form CreateInstance(
            string menuName
            )
        {
            InitializingConfigElm = GblRes.GeneralRoot.Child(menuName);
            if (InitializingConfigElm == null)
            {
                BelsaVo.Gbl.Error("未能定位窗体的配置信息：" + menuName);
                return null;
            }
            // The form to build is resolved from the configuration node's NodeName.
            return (Form)ControlInvoker.Service.Invoke(InitializingConfigElm.NodeName);
        }

        public static DialogResult StartMenu_Params<FORM>(
            string menuName,
            params object[] pars
            )
            where FORM : Form
        {
            // "X:Y" gives index 1, realName "Y" and menuName "X": the node Y is cloned and its
            // Name is set to X. Without a colon, the node named by menuName is cloned unchanged.
            var index = menuName.IndexOf(':');
            if (index < 0)
            {
                InitializingConfigElm = GblRes.GeneralRoot.Child(menuName)?.Clone<PageConfigElm>();
                if (InitializingConfigElm == null)
                {
                    BelsaVo.Gbl.Error("未能定位窗体的配置信息。" + menuName);
                    return DialogResult.None;
                }
            }
            else
            {
                var realName = menuName.Substring(index + 1);
                menuName = menuName.Substring(0, index);

                InitializingConfigElm = GblRes.GeneralRoot.Child(realName)?.Clone<PageConfigElm>();
                if (InitializingConfigElm == null)
                {
                    BelsaVo.Gbl.Error("未能定位窗体的配置信息：" + realName);
                    return DialogResult.None;
                }
                InitializingConfigElm.SetAttr("Name", menuName);
            }
            var frm = (Form)(FORM)TypeInvoker.Reflect(typeof(FORM), (object[])pars);
            // A null form is reported and yields DialogResult.None, the same result as a missing
            // configuration.
            if (frm == null)
            {
                BelsaVo.Gbl.Error("未找到需要启动的窗体。");
                return DialogResult.None;
            }
            // Usage counting starts before the dialog opens, and the dialog's result is returned
            // to the caller.
            frm.Page.Start计算使用频率();
            return Gbl.ShowDialog(frm);
        }
        public static DialogResult StartMenu(
            string menuName
            )
        {
            // Same name parsing as StartMenu_Params, but the form is created from the node's
            // NodeName instead of from FORM.
            var index = menuName.IndexOf(':');
            if (index < 0)
            {
                InitializingConfigElm = GblRes.GeneralRoot.Child(menuName)?.Clone<PageConfigElm>();
                if (InitializingConfigElm == null)
                {
                    BelsaVo.Gbl.Error("未能定位窗体的配置信息。" + menuName);
                    return DialogResult.None;
                }
            }
            else
            {
                var realName = menuName.Substring(index + 1);
                menuName = menuName.Substring(0, index);

                InitializingConfigElm = GblRes.GeneralRoot.Child(realName)?.Clone<PageConfigElm>();
                if (InitializingConfigElm == null)
                {
                    BelsaVo.Gbl.Error("未能定位窗体的配置信息：" + realName);
                    return DialogResult.None;
                }
                InitializingConfigElm.SetAttr("Name", menuName);
            }
            var frm = (Form)ControlInvoker.Service.Invoke(InitializingConfigElm.NodeName);
            if (frm == null)
            {
                BelsaVo.Gbl.Error("未找到需要启动的窗体。");
                return DialogResult.None;
            }
            frm.Page.Start计算使用频率();
            return Gbl.ShowDialog(frm);
        }

        public PageService Page { get; protected set; }
        #endregion

        #region 窗体是否被激活
        /// <summary>
        /// Kept current by the Activated and Deactivate handlers attached in the constructor.
        /// </summary>
        public bool IsActive { get; private set; }
        void 处理IsActive事件()
        {
            this.Activated += delegate { IsActive = true; };
            this.Deactivate += delegate { IsActive = false; };
        }
        #endregion

        public Form()
        {
            if (InitializingConfigElm != null)
            {
                Page = new PageService(this, InitializingConfigElm);
                // Cleared at once so the next form, if built without a factory call, does not
                // reuse this configuration.
                InitializingConfigElm = null;  //初始化完成，为下次创建做准备
            }
            else
                Page = new PageService(this, null);

            处理IsActive事件();
        }

    }
}
