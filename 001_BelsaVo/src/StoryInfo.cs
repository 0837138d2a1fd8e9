/*
 * Holds a Story game's descriptive metadata. ToString starts with ProblemType and adds the
 * Analysis part only when Analysis is not null.
 */
namespace BelsaVo
{

public class StoryInfo: GameInfoBase
{
  /// <summary>无"".语言相关</summary>
  public string Source;
  /// <summary>死活题，实战题，布局，手筋等，英文无""</summary>
  public string GameName;
  public Story Game {get; protected set;}

  private string analysis;
  /// <summary>无"".语言相关</summary>
  public string Analysis
  {
    get {return analysis;}
    // An empty string is stored as null, so ToString treats "" the same as never set.
    set {analysis=value==""?null:value;}
  }
  public int Duration {get; set;}

  public StoryInfo(Story game)
  { Game=game;
  }
  public override string ToString()
  { string s=string.Concat("类型:", ProblemType);
    if (Analysis!=null) s=string.Concat(s,",解说员:",Analysis);
    return s;
  }
}
}
