/*
 * Game sequence for courseware whose Info is a CourseInfo created in the constructor; it is
 * read-only whenever its CourseManager is read-only.
 */
namespace BelsaVo.Wq
{
    public class Course : GameSequence
    {
        #region 基本属性

        public CourseManager GameManager { get; set; }
        public override bool ReadOnly { get { return this.GameManager != null && this.GameManager.ReadOnly; } }
        public new CourseInfo Info { get { return (CourseInfo)base.Info; } }
        #endregion

        public Course()
        {
            base.Info = new CourseInfo(this);
        }

        public override string ToString()
        {
            return "课件状态:" + Status + "(" + Info + ")(" + base.ToString() + ")";
        }
    }
}
