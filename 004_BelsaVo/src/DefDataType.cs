/*
 * Declares enums for nine alignment positions, colors with aliased values, and cursor kinds.
 */
namespace BelsaVo {
  public enum AlignType {
    左上, 左边, 左下,
    上边, 中间, 下边,
    右上, 右边, 右下,
  }

  public enum ColorType {
    None = 0, Black = 1, White = 2, Both = 3,
    白 = 2, 黑 = 1, 红 = 2, Red = 2
  }

  public enum CursorType {
    Default, Hand, 黑子, 白子, 清除棋子, 禁止
  }
}
