/*
 * Fades a sprite's opacity in or out in a straight line over a duration. Create reads the type and
 * duration from a page config element. OnUpdate moves CurrA on each update and sets the exact
 * target once the action has reached its end.
 */
using System;
using System.Drawing.Imaging;
using BelsaVo.Xna;

namespace BelsaVo.Xna {
  /// <summary>动作：背景显或隐。</summary>
  public class Display渐显Manager : ActionManagement {
    public Display渐显Type Type;
    private float SpeedA;
    private float CurrA;
    private float objOpacity;
    
    static public Display渐显Manager Create(Sprite comp, PageConfigElm e, Action callback) {
      var ptype = Parser.ToEnum<Display渐显Type>(e.Attr("DisplayType"));
      float duration = e.Float("Duration");
      return new Display渐显Manager(comp, ptype, duration, callback); 
    }
    public Display渐显Manager(Sprite comp, Display渐显Type type, float duration, Action callback)
      : base(comp, duration, callback) {
      Type = type;
      float origOpacity = Comp.Opacity;
      switch (Type) {
      case Display渐显Type.透明渐显:
        CurrA = 0;
        objOpacity = 1;
        // A fade-in always runs from 0 to 1, whatever the current opacity is; a duration of 2
        // gives 0.5 per second.
        SpeedA = objOpacity/duration;
        break;
      case Display渐显Type.透明渐隐:
        objOpacity = 0;
        CurrA = origOpacity;
        // A fade-out starts from the sprite's current opacity and reaches 0 at the end of the
        // duration.
        SpeedA = -origOpacity/duration;
        break;
      default:
        throw new Exception();
      }
    }

    protected override void OnUpdate() {
      if (IsActionReached) {
        // Setting the target exactly absorbs any overshoot or shortfall left by the stepped
        // increments.
        Comp.Opacity = objOpacity; return;
      }
      CurrA += SpeedA * ElapsedGameSeconds;
      Comp.Opacity = CurrA;
    }

    public override string ToString() {
      return base.ToString()+",Curr="+CurrA;
    }
  }
}
