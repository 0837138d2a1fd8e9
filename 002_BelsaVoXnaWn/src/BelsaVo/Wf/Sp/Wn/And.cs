/*
 * Internal enum with two members: 丹朱号 is 0 and 充值卡 is 1.
 */
namespace BelsaVo.Wf.Sp.Wn {
    enum 登录方式 {
        丹朱号, 充值卡
    }
}
