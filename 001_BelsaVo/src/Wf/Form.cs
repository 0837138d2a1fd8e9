/*
 * Base window that gives every form a PageService and tracks whether it is the active window
 * through the Activated and Deactivate events.
 */
using System.Windows.Forms;
using BelsaVo;

namespace BelsaVo.Wf
{
    public class Form : System.Windows.Forms.Form
    {
        static PageConfigElm InitializingConfigElm;

        public PageService Page { get; protected set; }

        public bool IsActive { get; private set; }
        private void 处理IsActive事件()
        {
            Activated += (a, b) =>
                {
                    this.IsActive = true;
                };
            Deactivate += (a, b) =>
                {
                    this.IsActive = false;
                };
        }

        public Form()
        {
            // The static config is consumed by the next form constructed and then cleared, so it
            // applies to one form only.
            if (InitializingConfigElm != null)
            {
                this.Page = new PageService(this, InitializingConfigElm);
                InitializingConfigElm = null;
            }
            else
            {
                this.Page = new PageService(this, null);
            }
            this.处理IsActive事件();
        }
    }
}
