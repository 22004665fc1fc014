/*
 * Keeps two settings in PlayerPrefs, each saved at once when set: sensitivity, read as 1 until
 * stored, and sound, read as on until stored. Initialize, run once by the singleton's Create,
 * copies the sound setting into the global listener volume.
 */
using UnityEngine;
using PelbeLor.Library.Unity;

namespace PelbeLor {
	/* 환경설정: 감도(1~3)와 사운드, PlayerPrefs에 저장
	 */
	public class OptionManager : TMonoSingleton<OptionManager> {
		private const string m_kSensitivityKey = "SensitivityKey";
		private const string m_kSoundEnableKey = "SoundEnableKey";

		public int Sensitivity {
			get { return PlayerPrefs.HasKey(m_kSensitivityKey) ? PlayerPrefs.GetInt(m_kSensitivityKey) : 1; }
			set {
				PlayerPrefs.SetInt(m_kSensitivityKey, value);
				PlayerPrefs.Save();
			}
		}

		public bool SoundEnable {
			get { return !PlayerPrefs.HasKey(m_kSoundEnableKey) || PlayerPrefs.GetInt(m_kSoundEnableKey) == 1; }
			set {
				PlayerPrefs.SetInt(m_kSoundEnableKey, value ? 1 : 0);
				PlayerPrefs.Save();
				AudioListener.volume = value ? 1f : 0f;
			}
		}

		public override void Initialize() {
			AudioListener.volume = SoundEnable ? 1f : 0f;
		}
	}
}
