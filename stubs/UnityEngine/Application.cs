// Stand-in for the Unity engine (not the engine itself): the application, its saved preferences,
// resources read from a Resources/ folder, the log, web requests over the framework's HTTP client
// and calls into a native Android class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer = 13, WindowsWebPlayer = 5, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// Settable and starting as the web player; Unity's is a read-only property for the
		/// platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsWebPlayer;
		public static int targetFrameRate;

		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void Quit() { Engine.Print("quit"); Engine.quit = true; }
		/// <summary>
		/// Only prints the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("url: " + url); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Engine.Print("external: " + functionName + " " + string.Join(" ", args));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
	}

	// Kept in a file, written on every change and read again at start.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only whole numbers are kept; Unity's PlayerPrefs also stores floats and strings.
		/// </summary>
		static Dictionary<string, int> _ints;
		static string _path = "playerprefs.txt";

		// Host side: the file that holds the values.
		public static string path
		{
			get { return _path; }
			set { _path = value; _ints = null; }
		}

		static Dictionary<string, int> ints
		{
			get
			{
				if (_ints != null) return _ints;
				_ints = new Dictionary<string, int>();
				if (File.Exists(_path))
					foreach (string line in File.ReadAllLines(_path))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0) _ints[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
				return _ints;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { ints[key] = value; Save(); }
		public static void DeleteAll() { ints.Clear(); Save(); }
		public static void Save() { File.WriteAllLines(_path, ints.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> _cache = new Dictionary<string, Object>();
		static string _root;

		// Host side: the Resources folder; by default the nearest one above the program.
		public static string root
		{
			get
			{
				if (_root != null) return _root;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null && _root == null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) _root = Path.Combine(d.FullName, "Resources");
				return _root;
			}
			set { _root = value; }
		}

		public static Object Load(string path)
		{
			if (_cache.TryGetValue(path, out Object o)) return o;
			string file = Path.Combine(root ?? "", path);
			if (File.Exists(file + ".wav"))
			{
				byte[] b = File.ReadAllBytes(file + ".wav");
				int byteRate = BitConverter.ToInt32(b, 28);
				int data = BitConverter.ToInt32(b, 40);
				// Only the length is read from the header and no samples are loaded, unlike Unity,
				// which decodes the audio.
				o = new AudioClip { name = Path.GetFileName(path), length = (float)data / byteRate, music = path.StartsWith("Audio/Music") };
			}
			else if (File.Exists(file + ".png"))
			{
				o = WWW.ReadPng(File.ReadAllBytes(file + ".png"));
				o.name = Path.GetFileName(path);
			}
			_cache[path] = o;
			return o;
		}

		public static T Load<T>(string path) where T : Object
		{
			Object o = Load(path);
			if (typeof(T) == typeof(Sprite) && o is Texture2D t)
				return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100) as T;
			return o as T;
		}
	}

	public class WWW
	{
		static HttpClient _client;
		readonly Task _task;
		byte[] _bytes;
		public string url;
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (_client == null) _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
			_task = Fetch();
		}

		async Task Fetch()
		{
			try
			{
				HttpResponseMessage response = await _client.GetAsync(url);
				_bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
				_bytes = new byte[0];
			}
		}

		public bool isDone { get { return _task.IsCompleted; } }
		internal void Wait() { _task.Wait(); }
		public byte[] bytes { get { Wait(); return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				Texture2D t = ReadPng(bytes);
				t.name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
				return t;
			}
		}

		// Width and height from the PNG header; the pixels are not needed.
		internal static Texture2D ReadPng(byte[] b)
		{
			if (b.Length < 24) return new Texture2D(8, 8);
			int w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			int h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
			return new Texture2D(w, h);
		}
	}

	// Calls static methods of the class with this Java name on Android; elsewhere nothing.
	public class AndroidJavaClass
	{
		readonly Type _type;

		public AndroidJavaClass(string className)
		{
			if (Application.platform != RuntimePlatform.Android) return;
			// Looks for a .NET type of that name in the loaded assemblies, where Unity finds a
			// Java class through JNI.
			_type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (_type == null) throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			object r = Call(methodName, args);
			return r == null ? default(T) : (T)r;
		}

		object Call(string methodName, object[] args)
		{
			if (_type == null) return null;
			// Picks by name and argument count alone, not by argument types as Unity does; when
			// nothing matches, First throws InvalidOperationException.
			MethodInfo m = _type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			try
			{
				return m.Invoke(null, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
