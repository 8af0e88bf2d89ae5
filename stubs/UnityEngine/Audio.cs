// Stand-in for the Unity engine (not the engine itself): the speaker is standard output. A
// source plays its clip for the clip's length divided by the pitch, or until Stop when looping;
// its volume stays within 0 and 1.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		internal bool music;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _volume = 1;
		public float volume
		{
			get { return _volume; }
			set { _volume = value < 0 ? 0 : value > 1 ? 1 : value; }
		}
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		float _time;

		public float time
		{
			get { return _time; }
			set { _time = value; }
		}

		public void Play()
		{
			if (clip == null) return;
			if (clip.music) Engine.Print("music: " + clip.name);
			else Engine.Print("sound: " + clip.name + " vol=" + volume.ToString("0.##") + " pitch=" + pitch.ToString("0.##"));
			isPlaying = true;
			if (clip.length > 0 && _time >= clip.length) _time %= clip.length;
			if (!Engine.playing.Contains(this)) Engine.playing.Add(this);
		}

		public void Stop()
		{
			if (isPlaying) Engine.Print((clip.music ? "music: stop " : "sound: stop ") + clip.name);
			isPlaying = false;
			_time = 0;
			Engine.playing.Remove(this);
		}

		// Moves the play head by real frame time.
		internal void Advance(float dt)
		{
			_time += dt * pitch;
			if (_time < clip.length) return;
			if (loop && clip.length > 0) _time %= clip.length;
			else { isPlaying = false; _time = 0; Engine.playing.Remove(this); }
		}
	}
}
