/*
 * Canvas that draws one child at a time: the current status item, chosen by name through Status
 * and set to the last item after construction. Frame members and drawing delegate to that item, so
 * they need one to be set.
 */
namespace BelsaVo.Wf.Sp
{
    public class StateCanvas : Canvas
    {
        public Sprite CurrentStatusItem;

        public override string Status
        {
            get
            {
                return CurrentStatusItem == null ? null : CurrentStatusItem.Name;
            }
            set
            {
                if (CurrentStatusItem != null && value == CurrentStatusItem.Name)
                    return;

                // An unchanged name returns early; otherwise the item is looked up by name in
                // Items.
                CurrentStatusItem = Items[value];
            }
        }

        public override MultiFrame MultiFrame
        {
            get { return CurrentStatusItem.MultiFrame; }
        }

        public override int CurrentFrame
        {
            get { return CurrentStatusItem.CurrentFrame; }
            set { CurrentStatusItem.CurrentFrame = value; }
        }

        public override void Construct(Canvas cntr, PnxElm e)
        {
            base.Construct(cntr, e);

            CurrentStatusItem = Items.LastItem;

            if (this is IClick)
            {
                foreach (var item in this)
                {
                    if (item is IClick)
                        item.Click += (sprite) => OnClick();
                }
            }
        }

        public override void Draw()
        {
            if (!Visible)
                return;

            if (!CurrentStatusItem.Visible)
                return;

            CurrentStatusItem.Draw(CurrentSprite);
        }
    }

    public class StateCanvas<T> : StateCanvas
    {
        /// <summary>
        /// Converts through names: setting uses value.ToString(), so T's member names must match
        /// the item names.
        /// </summary>
        public new T Status { get { return Parser.ToEnum<T>(base.Status); } set { base.Status = value.ToString(); } }
    }
}
