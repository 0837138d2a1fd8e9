/*
 * Values start at 1, so 0, the enum's default, names no member.
 */
namespace BelsaVo.Xna.Wn {
    public enum 完成度State {
        未完成 = 1,
        一星 = 2,
        二星 = 3,
        三星 = 4,
    }
}
