
/*
 * Keeps three static volume levels for speech, background and effects. Each setter ignores an
 * unchanged value, passes a new one to the matching player on the main page if that player exists,
 * and saves it to config under the same key. Initialise prepares the speech pool and then loads
 * the stored levels.
 */
namespace BelsaVo
{
	public class Sound
	{
		private static int _SpeechVolume;
		private static int _BackgroundVolume;
		private static int _EffectVolume;

		public static int SpeechVolume
		{
			get { return _SpeechVolume; }
			set 
			{
				// The early return skips a redundant player update and config write when the value
				// is the same.
				if (_SpeechVolume == value)
					return;

				_SpeechVolume = value;

				if (Gbl.MainPage.Snd.Speaker.Snd != null)
					Gbl.MainPage.Snd.Speaker.Snd.Volume = value;

				AppData.SetConfigValue("SpeechVolume", SpeechVolume.ToString());
			}
		}

		public static int BackgroundVolume
		{
			get { return _BackgroundVolume; }
			set 
			{
				if (_BackgroundVolume == value)
					return;

				_BackgroundVolume = value;

				// Background itself may be null, so it is reached with ?. while the other two
				// players are not.
				if (Gbl.MainPage.Snd.Background?.Snd != null)
					Gbl.MainPage.Snd.Background.Snd.Volume = value;

				AppData.SetConfigValue("BackgroundVolume", BackgroundVolume.ToString());
			}
		}

		public static int EffectVolume
		{
			get { return _EffectVolume; }
			set 
			{
				if (_EffectVolume == value)
					return;

				_EffectVolume = value;

				if (Gbl.MainPage.Snd.Effect.Snd != null)
					Gbl.MainPage.Snd.Effect.Snd.Volume = value;

				AppData.SetConfigValue("EffectVolume", _EffectVolume.ToString ());
			}
		}

		public static void Initialise()
		{
			SpeechManager.InitSSPool();
			LoadConfig();
		}

		public static void LoadConfig()
		{
			// Each missing key defaults to 100. The backing fields are set directly, so loading
			// neither touches the players nor writes back to config.
			_SpeechVolume = AppData.Config.Attr("SpeechVolume") != null ? AppData.Config.Int("SpeechVolume") : 100;
			_BackgroundVolume = AppData.Config.Attr("BackgroundVolume") != null ? AppData.Config.Int("BackgroundVolume") : 100;
			_EffectVolume = AppData.Config.Attr("EffectVolume") != null ? AppData.Config.Int("EffectVolume") : 100;
		}
	}

}
