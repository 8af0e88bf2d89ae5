/*
 * Plays sound effects and music through GameObjects with AudioSource components that are created
 * when first needed and held in static state, so any script can call the static methods without a
 * reference. Effects go through a fixed pool of channels. PlaySFX picks a free channel, loads the
 * clip from Resources by the enum member's name and gives the channel's GameObject that name, and
 * the later lookups match on that name. Music uses one separate looping source. Mute flags gate
 * both kinds of playback, and a fade requested through fadeMusic only advances while some
 * SoundManager component runs Update.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	//	SFX Channels
	public static GameObject[] soundChannels = new GameObject[16];

	//	SFX
	public enum SFXTypes {
		btn_click,					//	0
		btn_back,					//	1
		btn_open,					//	2
		btn_close,					//	3
		ralnozo,					//	4
		highscore,					//	5
		jump,						//	6
		footstep_1,					//	7
		footstep_2,					//	8
		snow_land,					//	9
		double_jump,				//	10
		swing_small,				//	11
		swing_big,					//	12
		beaver_alarm,				//	13
		beaver_fly,					//	14
		cow_bell,					//	15
		cow_fly,					//	16
		penguin_fly,				//	17
		penguin_run,				//	18
		crow,						//	19
		snowman,					//	20
		trip,						//	21
		thud,						//	22
		warning,					//	23
		rolling_loop,				//	24	
		snow_explosion,				//	25
		bear_die_groan,				//	26	
		bear_whoa,					//	27	
		bear_fly,					//	28
		bear_sneeze,				//	29
		bear_blow,					//	30
		bear_pre_sneeze,			//	31
		bear_gasp,					//	32
		wind,						//	33		Random one used
		coin_collect_1,				//	34
		coin_collect_2,				//	35
		coin_collect_3,				//	36
		coin_collect_4,				//	37
		bird_sqwark,				//	38
		bare_roar,					//	39
		grizzly_roar,				//	40
		kuala_roar,					//	41
		panda_roar,					//	42
		teddy_roar,					//	43
		bare_hit_1,					//	44
		bare_hit_2,					//	45
		bare_hit_3,					//	46
		grizzly_hit_1,				//	47
		grizzly_hit_2,				//	48
		grizzly_hit_3,				//	49
		kuala_hit_1,				//	50
		kuala_hit_2,				//	51
		kuala_hit_3,				//	52
		panda_hit_1,				//	53
		panda_hit_2,				//	54
		panda_hit_3,				//	55
		teddy_hit_1,				//	56
		teddy_hit_2,				//	57
		teddy_hit_3,				//	58
		gummy_hit_1,				//	59
		gummy_hit_2,				//	60
		gummy_hit_3,				//	61
		bear_bought,				//	62
		whistle						//	63
	};

	//	Music
	public enum SoundMusicTypes
	{
		mainTrack,					//	0
		menu_music					//	1
	};

	static GameObject soundObjectInstance = null;
	static GameObject musicSoundObjectInstance = null;

	/// <summary>
	/// Returns without sound when effects are muted or an ad is showing. With noRepeats, an effect
	/// whose name is still playing on any channel is skipped, so calling this every frame does not
	/// stack copies.
	/// </summary>
	public static void PlaySFX(SFXTypes effectToPlay, float vol = 1.0f, float soundPitch = 1.0f, bool loop = false, bool noRepeats = false){
		if (_muteSFX) return;

		if (RalnozoUtils.IsAdDisplayed()) return;

		if(noRepeats) {
			string name = effectToPlay.ToString();
			if(isAlreadyPlaying(name)) return;
		}

		AudioSource effect = GetAvailAudioSource();
		effect.clip = GetSoundEffect(effectToPlay);
		// Setting a component's name renames its GameObject, and that name is the key that
		// isAlreadyPlaying, stopLoopingSFX and the volume methods compare against.
		effect.name = effectToPlay.ToString();
		effect.volume = vol;
		effect.pitch = soundPitch;
		effect.loop = loop;
		effect.Play();
	}

	static bool isAlreadyPlaying(string sfxName) {
		GameObject go;
		for(int i=0; i<soundChannels.Length; i++) {
			go = soundChannels[i];
			if(go != null && go.name == sfxName && go.GetComponent<AudioSource>().isPlaying) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stops every playing channel whose name matches, whether or not that channel loops.
	/// </summary>
	public static void stopLoopingSFX(SFXTypes effectToStop) {
		GameObject go;
		string name = effectToStop.ToString();

		for(int i=0; i<soundChannels.Length; i++) {
			go = soundChannels[i];
			if(go != null && go.name == name && go.GetComponent<AudioSource>().isPlaying) {
				go.GetComponent<AudioSource>().Stop();
			}
		}
	}

	public static void stopAllSFX () {
		for (int i=0; i< soundChannels.Length; i++) {
			GameObject go = soundChannels[i];
			if(go != null) {
				if(go.GetComponent<AudioSource>().isPlaying) {
					go.GetComponent<AudioSource>().Stop();
				}
			}
		}
	}

	/// <summary>
	/// Scans the slots in order. The first empty slot gets a new GameObject and AudioSource;
	/// otherwise the first idle source is reused. When all 16 are busy it returns channel 0, so the
	/// next effect cuts off whatever that channel was playing.
	/// </summary>
	static AudioSource GetAvailAudioSource(){
		int i = 0;
		for (i=0; i< soundChannels.Length; i ++){
			GameObject go = soundChannels[i];
			if (go == null){
				go = new GameObject("Sound Effect Object : ");
				soundChannels[i] = go;
				go.AddComponent<AudioSource>();
				return go.GetComponent<AudioSource>();
			}else{
				if(!go.GetComponent<AudioSource>().isPlaying){
					return go.GetComponent<AudioSource>();
				}
			}
		}
		return soundChannels[0].GetComponent<AudioSource>();
	}


	/// <summary>
	/// Returns the volume of the first channel with this name, whether or not it is playing, and 0
	/// when no channel has the name.
	/// </summary>
	public static float GetAudioSourceVol(string audio_name) {
		float vol = 0.0f;
		AudioSource src;

		for(int i=0; i<soundChannels.Length; i++) {
			if(soundChannels[i] == null)
				continue;

			src = soundChannels[i].GetComponent<AudioSource>();
			if(src != null && src.name == audio_name) {
				return src.volume;
			}
		}
		return vol;
	}

	/// <summary>
	/// Changes only the first matching channel; other channels playing the same effect keep their
	/// volume.
	/// </summary>
	public static void SetAudioSourceVol(SFXTypes effect, float vol) {

		string audio_name = effect.ToString();
		AudioSource src;

		for(int i=0; i<soundChannels.Length; i++) {
			if(soundChannels[i] == null)
				continue;
			
			src = soundChannels[i].GetComponent<AudioSource>();
			if(src != null && src.name == audio_name) {
				src.volume = vol;
				return;
			}
		}
	}


	/// <summary>
	/// Clips are loaded from Resources under Audio/SFX/ by the enum member's name, so renaming a
	/// member needs a matching asset.
	/// </summary>
	static AudioClip GetSoundEffect(SFXTypes effectToPlay){
		string folder = "Audio/SFX/";
		string soundEffect = effectToPlay.ToString();

		switch(effectToPlay) {
			case SFXTypes.beaver_fly:
				// Random.Range with int arguments excludes the upper bound, so r is 0 or 1 and the
				// two variants have even odds.
				int r = Random.Range(0,2);
				if(r == 0) {
					return Resources.Load(folder + "beaver_fly_1") as AudioClip;
				} else {
					return Resources.Load(folder + "beaver_fly_2") as AudioClip;
				}

			case SFXTypes.cow_fly:
				r = Random.Range(0,2);
				if(r == 0) {
					return Resources.Load(folder + "cow_1") as AudioClip;
				} else {
					return Resources.Load(folder + "cow_2") as AudioClip;
				}

			case SFXTypes.wind:
				// Picks one of wind_1 through wind_5; 6 is never returned.
				r = Random.Range(1,6);
				string fileName = "wind_" + r.ToString();
				return Resources.Load(folder + fileName) as AudioClip;

			default:
				return Resources.Load(folder + soundEffect) as AudioClip;
		}
	}
	
	
	/// <summary>
	/// Reuses the single music source, so a new track replaces the current one. Music always loops
	/// and starts startTime seconds into the clip.
	/// </summary>
	public static void PlayMusic(SoundMusicTypes musicToPlay, float vol = 1.0f, float startTime = 0){
		if (_muteMusic) return;

		if(RalnozoUtils.IsAdDisplayed()) return;

		AudioSource music = GetMusicAudioSource();
		music.clip = GetMusic(musicToPlay);
		music.volume = vol;
		music.loop = true;
		music.time = startTime;
		music.Play();
	}

	public static void restartMusic() {
		// Always plays the menu track at half volume from the start, whatever was playing before.
		PlayMusic(SoundMusicTypes.menu_music, 0.5f, 0f);
	}
	
	static AudioClip GetMusic(SoundMusicTypes musicToPlay){
		switch (musicToPlay) {
			case SoundMusicTypes.mainTrack:
				return Resources.Load("Audio/Music/main") as AudioClip;

			case SoundMusicTypes.menu_music:
				return Resources.Load("Audio/Music/menu_music") as AudioClip;
			
			default:
				return null;
		}
	}
	
	static AudioSource GetMusicAudioSource(){
		if (musicSoundObjectInstance == null){
			musicSoundObjectInstance = new GameObject("Music Sound Object");
			musicSoundObjectInstance.AddComponent<AudioSource>();
		}
		return musicSoundObjectInstance.GetComponent<AudioSource>();
	}	
	
	public static void SetVolume(float newVolume){
		// Acts on whichever effect channel GetAvailAudioSource returns, which may be a newly
		// created one.
		AudioSource currentAudioSource = GetAvailAudioSource();
		currentAudioSource.volume = newVolume;
	}	
	
	public static float GetCurrentVolume(){
		AudioSource currentAudioSource = GetAvailAudioSource();
		return currentAudioSource.volume;
	}
	
	/// <summary>
	/// Returns 0 until music has been played once.
	/// </summary>
	public static float GetMusicTime(){
		float t = 0.0f;

		if(musicSoundObjectInstance != null) {
			t = musicSoundObjectInstance.GetComponent<AudioSource>().time;
		}
		
		return t;
	}
	
	public static void stopMusic(){
		GetMusicAudioSource().Stop();
	}



	static bool _musicFade = false;
	static bool _muteSFX = false;
	static bool _muteMusic = false;

	static float _fadeSpeed = 0.05f;
	static float _fadeTargetVol = 0f;

	/// <summary>
	/// Only records the target volume and the per-frame step. Update moves the volume, so nothing
	/// changes without an active SoundManager component.
	/// </summary>
	public static void fadeMusic(float targetVol = 0f, float speed = 0.1f) {
		_musicFade = true;
		_fadeTargetVol = targetVol;
		_fadeSpeed = speed;
	}

	public float getMusicVolume() {
		if(musicSoundObjectInstance == null) return 0f;
		return musicSoundObjectInstance.GetComponent<AudioSource>().volume;
	}
	
	public void setMusicVolume(float newVol) {
		if(musicSoundObjectInstance == null) return;
		musicSoundObjectInstance.GetComponent<AudioSource>().volume = newVol;
	}

	void Update() {
		if(_musicFade == true) {

			// With no music object there is nothing to fade, so the request is dropped.
			if(musicSoundObjectInstance == null) {
				_musicFade = false;
				return;
			}

			// MoveTowards never overshoots, so the exact equality ends the fade. From 0.5 toward 0
			// at speed 0.1 it takes five frames, because the step is applied per frame and is not
			// scaled by time.
			float vol = Mathf.MoveTowards(getMusicVolume(), _fadeTargetVol, _fadeSpeed);
			if(vol == _fadeTargetVol) {
				_musicFade = false;
			}
			setMusicVolume(vol);
		}
	}


	public static void toggleMusic() {
		// Unmuting restarts the menu music rather than resuming the track that was stopped.
		_muteMusic = !_muteMusic;
		if(_muteMusic == true) {
			stopMusic();
		} else {
			restartMusic();
		}
	}

	public static void toggleSFX() {
		// Unmuting plays nothing by itself; effects are heard again only from the next PlaySFX
		// call.
		_muteSFX = !_muteSFX;
		if(_muteSFX == true) {
			stopAllSFX();
		}
	}

	public static bool getMusicMute() {
		return _muteMusic;
	}
	
	public static bool getSFXMute() {
		return _muteSFX;
	}
}
