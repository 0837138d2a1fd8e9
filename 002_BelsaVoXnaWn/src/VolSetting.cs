/*
 * Shows a volume dialog with three rows, music, speech and effects, each with minus and plus
 * buttons and ten bar sprites. The dialog works on a 0 to 2 scale in steps of 0.2, where the scale
 * is Sound's stored volume divided by 50. So the stored value moves by 10 per click, stays between
 * 0 and 100, and each bar stands for 10. A click finds its row from the button container's name,
 * reads the current level, adds or subtracts 0.2, clamps, writes back and redraws every bar.
 * Toggle对话框 opens the dialog centred on the screen, or disposes the one already open.
 */
using System.Drawing;

namespace BelsaVo.Xna.Wn
{
     public class VolSetting : GsDialog, IInitializeItems
    {
    public Sprite z背景;
    public Sprite z标题;
    public Button z关闭;
    public 音效Canvas z音效;
    public 语音Canvas z语音;
    public 音乐Canvas z音乐;

    public void InitializeItems()
    {
        z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
        z标题 = Invoker.Create<Sprite>(this, Elm.Child("标题"));
        z关闭 = Invoker.Create<Button>(this, Elm.Child("关闭"));
        z音效 = Invoker.Create<音效Canvas>(this, Elm.Child("音效"));
        z语音 = Invoker.Create<语音Canvas>(this, Elm.Child("语音"));
        z音乐 = Invoker.Create<音乐Canvas>(this, Elm.Child("音乐"));
    }

    public VolSetting(Canvas cntr)
    {
        // The pnx resource is loaded first, because Construct takes its element from it.
        Page.Res.LoadPnx(RK.Dialog.VolSetting);
        this.Construct(cntr, cntr.GetElm(RK.Dialog.VolSetting));
        // A draw order of 110 places the dialog relative to other screen items.
        this.DrawOrder = 110;
        z关闭.Click += 关闭按钮_Click;

        // All three rows share the same two handlers. Each handler tells the rows apart by the
        // name of the button's container: 音乐, 语音 or 音效.
        this["音乐.音量加"].Click += 音量加_Click;
        this["音乐.音量减"].Click += 音量减_Click;

        this["语音.音量加"].Click += 音量加_Click;
        this["语音.音量减"].Click += 音量减_Click;

        this["音效.音量加"].Click += 音量加_Click;
        this["音效.音量减"].Click += 音量减_Click;

        // Draws the bars for the current volumes as soon as the dialog opens.
        刷新音量标识();
    }

    private void 刷新音量标识()
    {
        // Converts a stored volume to a bar count by dividing by 50, then by 0.2, and parsing the
        // text of the result as an int. For example, 50 gives 1 and then 5 bars.
        float 语音溢出 = Sound.SpeechVolume / 50f / 0.2f;
        int 语音 = int.Parse(语音溢出.ToString());

        float 音乐溢出 = Sound.BackgroundVolume / 50f / 0.2f;
        int 音乐 = int.Parse(音乐溢出.ToString());

        float 音效溢出 = Sound.EffectVolume / 50f / 0.2f;
        int 音效 = int.Parse(音效溢出.ToString());

        for (int c = 1; c <= 10; c++)
        {
            // Each bar is first shown, then hidden if its number is above the count. So a count of
            // 0 hides all ten bars, and 10 shows them all.
            this["语音.音量.音量" + c.ToString("00")].Visible = true;
            this["音乐.音量.音量" + c.ToString("00")].Visible = true;
            this["音效.音量.音量" + c.ToString("00")].Visible = true;

            if (c > 语音)
            {
                this["语音.音量.音量" + c.ToString("00")].Visible = false;
            }

            if (c > 音乐)
            {
                this["音乐.音量.音量" + c.ToString("00")].Visible = false;
            }

            if (c > 音效)
            {
                this["音效.音量.音量" + c.ToString("00")].Visible = false;
            }

        }
    }

    /// <summary>
    /// Does the same bar update for one row, but takes the volume already on the 0 to 2 scale,
    /// together with the row's name.
    /// </summary>
    private void 刷新音量标识(float Volume, string name)
    {
        float 溢出 = Volume / 0.2f;
        int volume = int.Parse(溢出.ToString());
        for (int i = 1; i <= 10; i++)
        {
            this[name + ".音量.音量" + i.ToString("00")].Visible = true;
            if (i > volume)
            {
                this[name + ".音量.音量" + i.ToString("00")].Visible = false;
            }
        }
    }

    private void 音量加_Click(Sprite comp)
    {
        // Example: a stored music volume of 60 reads as 1.2, the click adds 0.2 to make 1.4, and
        // the setter stores 70.
        调节音量(调节音量(comp) + 0.2f, comp.Cntr.Name);
    }

    /// <summary>
    /// Returns the row's current volume on the 0 to 2 scale. A container name outside the three
    /// rows returns 0.
    /// </summary>
    private float 调节音量(Sprite comp)
    {
        float Volume = 0;
        switch (comp.Cntr.Name)
        {
            case "音乐":
                Volume = Sound.BackgroundVolume / 50f;
                break;

            case "语音":
                Volume = Sound.SpeechVolume / 50f;
                break;

            case "音效":
                Volume = Sound.EffectVolume / 50f;
                break;
        }
        return Volume;
    }

    private void 音量减_Click(Sprite comp)
    {
        调节音量(调节音量(comp) - 0.2f, comp.Cntr.Name);
    }

    private void 调节音量(float volume, string name)
    {
        // The float goes through decimal before it is clamped. The stored value is then computed
        // in decimal, multiplied by 50 and truncated to int.
        volume = (float)(decimal)volume;
        // The clamp keeps the stored value between 0 and 100, so a click at either end leaves it
        // unchanged.
        if (volume < 0f)
        {
            volume = 0f;
        }
        else if (volume > 2f)
        {
            volume = 2f;
        }
        switch (name)
        {
            case "音乐":
                Sound.BackgroundVolume = (int)((decimal)volume * 50m);
                break;

            case "语音":
                Sound.SpeechVolume = (int)((decimal)volume * 50m);
                break;

            case "音效":
                Sound.EffectVolume = (int)((decimal)volume * 50m);
                break;
        }
        // Redraws all three rows, not only the row that changed.
        刷新音量标识();
    }

    public static void Toggle对话框()
    {
        // Finds the open dialog by the screen child name VolSetting. If one exists, the call
        // closes it instead of opening a second.
        VolSetting 背景 = GameForm.Screen["VolSetting"] as VolSetting;
        if (背景 == null)
        {
            背景 = new VolSetting(GameForm.Screen);
            // Centres the dialog on its background sprite. For example, a 600-wide background on a
            // 1280 screen gets X 340.
            背景.V2 = new PointF((Scrn.Width - 背景["背景"].Width) / 2f, (Scrn.Height - 背景["背景"].Height) / 2f);
        }
        else
        {
            背景.Dispose();
        }
    }

    private void 关闭按钮_Click(Sprite btn)
    {
        // Closing disposes the dialog. The next Toggle对话框 call then builds a new one, reloading
        // its resource.
        Dispose();
    }

        /// <summary>
        /// Row layout for sound effects: a background, the minus and plus buttons, and a bar group.
        /// The speech and music rows below have the same structure.
        /// </summary>
        public class 音效Canvas : Canvas, IInitializeItems
        {
        public Sprite z背景;
        public Button z音量减;
        public Button z音量加;
        public 音量Canvas z音量;

        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z音量减 = Invoker.Create<Button>(this, Elm.Child("音量减"));
            z音量加 = Invoker.Create<Button>(this, Elm.Child("音量加"));
            z音量 = Invoker.Create<音量Canvas>(this, Elm.Child("音量"));
        }
        /// <summary>
        /// Ten bar sprites named 音量01 to 音量10. The dialog builds these names with a two-digit
        /// number.
        /// </summary>
        public class 音量Canvas : Canvas, IInitializeItems
        {
            public Sprite z音量01;
            public Sprite z音量02;
            public Sprite z音量03;
            public Sprite z音量04;
            public Sprite z音量05;
            public Sprite z音量06;
            public Sprite z音量07;
            public Sprite z音量08;
            public Sprite z音量09;
            public Sprite z音量10;

            public void InitializeItems()
            {
                z音量01 = Invoker.Create<Sprite>(this, Elm.Child("音量01"));
                z音量02 = Invoker.Create<Sprite>(this, Elm.Child("音量02"));
                z音量03 = Invoker.Create<Sprite>(this, Elm.Child("音量03"));
                z音量04 = Invoker.Create<Sprite>(this, Elm.Child("音量04"));
                z音量05 = Invoker.Create<Sprite>(this, Elm.Child("音量05"));
                z音量06 = Invoker.Create<Sprite>(this, Elm.Child("音量06"));
                z音量07 = Invoker.Create<Sprite>(this, Elm.Child("音量07"));
                z音量08 = Invoker.Create<Sprite>(this, Elm.Child("音量08"));
                z音量09 = Invoker.Create<Sprite>(this, Elm.Child("音量09"));
                z音量10 = Invoker.Create<Sprite>(this, Elm.Child("音量10"));
            }
        }
        }

        public class 语音Canvas : Canvas, IInitializeItems
        {
        public Sprite z背景;
        public Button z音量减;
        public Button z音量加;
        public 音量Canvas z音量;

        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z音量减 = Invoker.Create<Button>(this, Elm.Child("音量减"));
            z音量加 = Invoker.Create<Button>(this, Elm.Child("音量加"));
            z音量 = Invoker.Create<音量Canvas>(this, Elm.Child("音量"));
        }
        public class 音量Canvas : Canvas, IInitializeItems
        {
            public Sprite z音量01;
            public Sprite z音量02;
            public Sprite z音量03;
            public Sprite z音量04;
            public Sprite z音量05;
            public Sprite z音量06;
            public Sprite z音量07;
            public Sprite z音量08;
            public Sprite z音量09;
            public Sprite z音量10;

            public void InitializeItems()
            {
                z音量01 = Invoker.Create<Sprite>(this, Elm.Child("音量01"));
                z音量02 = Invoker.Create<Sprite>(this, Elm.Child("音量02"));
                z音量03 = Invoker.Create<Sprite>(this, Elm.Child("音量03"));
                z音量04 = Invoker.Create<Sprite>(this, Elm.Child("音量04"));
                z音量05 = Invoker.Create<Sprite>(this, Elm.Child("音量05"));
                z音量06 = Invoker.Create<Sprite>(this, Elm.Child("音量06"));
                z音量07 = Invoker.Create<Sprite>(this, Elm.Child("音量07"));
                z音量08 = Invoker.Create<Sprite>(this, Elm.Child("音量08"));
                z音量09 = Invoker.Create<Sprite>(this, Elm.Child("音量09"));
                z音量10 = Invoker.Create<Sprite>(this, Elm.Child("音量10"));
            }
        }
        }

        public class 音乐Canvas : Canvas, IInitializeItems
        {
        public Sprite z背景;
        public Button z音量减;
        public Button z音量加;
        public 音量Canvas z音量;

        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z音量减 = Invoker.Create<Button>(this, Elm.Child("音量减"));
            z音量加 = Invoker.Create<Button>(this, Elm.Child("音量加"));
            z音量 = Invoker.Create<音量Canvas>(this, Elm.Child("音量"));
        }
            public class 音量Canvas : Canvas, IInitializeItems
            {
            public Sprite z音量01;
            public Sprite z音量02;
            public Sprite z音量03;
            public Sprite z音量04;
            public Sprite z音量05;
            public Sprite z音量06;
            public Sprite z音量07;
            public Sprite z音量08;
            public Sprite z音量09;
            public Sprite z音量10;

            public void InitializeItems()
            {
                z音量01 = Invoker.Create<Sprite>(this, Elm.Child("音量01"));
                z音量02 = Invoker.Create<Sprite>(this, Elm.Child("音量02"));
                z音量03 = Invoker.Create<Sprite>(this, Elm.Child("音量03"));
                z音量04 = Invoker.Create<Sprite>(this, Elm.Child("音量04"));
                z音量05 = Invoker.Create<Sprite>(this, Elm.Child("音量05"));
                z音量06 = Invoker.Create<Sprite>(this, Elm.Child("音量06"));
                z音量07 = Invoker.Create<Sprite>(this, Elm.Child("音量07"));
                z音量08 = Invoker.Create<Sprite>(this, Elm.Child("音量08"));
                z音量09 = Invoker.Create<Sprite>(this, Elm.Child("音量09"));
                z音量10 = Invoker.Create<Sprite>(this, Elm.Child("音量10"));
            }
            }

        }
    }
}
