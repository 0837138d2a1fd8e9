/*
 * Three-member enum: 完善资料 is 0, 等级礼包 is 1 and 新手礼包 is 2.
 */
namespace BelsaVo.Xna.Wn {
    public enum GiftType {
        完善资料, 等级礼包, 新手礼包
    }
}
