
/*
 * Loops a sprite's display forever through Display渐显Manager. Each step runs for a random value
 * between 0.3 and 0.5. A fade-in is followed by Screen.Sleep(1000) and then a fade-out, and a
 * fade-out is followed at once by a new fade-in.
 */
namespace BelsaVo.Xna
{
    public class LoopDisplay随机渐显Manager
    {
        Sprite Comp;

        public LoopDisplay随机渐显Manager(Sprite comp)
        {
            this.Comp = comp;
            Run(Display渐显Type.透明渐显);
        }

        void Run(Display渐显Type type)
        {
            // The completion callback starts the next step, so each cycle begins only after the
            // previous effect finishes.
            new Display渐显Manager(Comp, type, Gbl.Rand(0.3f, 0.5f), () =>
            {
                if (type == Display渐显Type.透明渐显)
                {
                    GameFormBase.Screen.Sleep(1000, () =>
                    {
                        Run(Display渐显Type.透明渐隐);
                    });
                }
                else
                {
                    Run(Display渐显Type.透明渐显);
                }

            });
        }

    }
}
