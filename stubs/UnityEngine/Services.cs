// Stand-in for the Unity engine (not Unity's code): the log, the preference store, resources read
// from the Resources folder beside the binaries, and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}

		public static void LogError(object _message)
		{
			Console.WriteLine("Error: " + _message);
		}
	}

	/// <summary>
	/// The preference store, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string _key) { return values.ContainsKey(_key); }
		public static void DeleteKey(string _key) { values.Remove(_key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetString(string _key, string _value) { values[_key] = _value; }
		public static void SetInt(string _key, int _value) { values[_key] = _value; }
		public static void SetFloat(string _key, float _value) { values[_key] = _value; }
		public static string GetString(string _key) { return GetString(_key, string.Empty); }
		public static int GetInt(string _key, int _default) { return Get(_key, _default); }
		public static float GetFloat(string _key, float _default) { return Get(_key, _default); }

		public static string GetString(string _key, string _default)
		{
			return Get(_key, _default);
		}

		private static T Get<T>(string _key, T _default)
		{
			object v;
			return values.TryGetValue(_key, out v) && v is T ? (T)v : _default;
		}
	}

	public class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string _message) : base(_message)
		{
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// A text file becomes a TextAsset; a font or texture path gives a blank placeholder, as no
		/// art is shipped; anything else is null.
		/// </summary>
		public static Object Load(string _path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".txt");
			if (File.Exists(file))
			{
				return new TextAsset { name = _path, text = File.ReadAllText(file) };
			}
			if (_path.StartsWith("fonts/"))
			{
				return new Font { name = _path };
			}
			if (_path.StartsWith("textures/"))
			{
				return new Texture { name = _path };
			}
			return null;
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string _name, string _value)
		{
			fields.Add(new KeyValuePair<string, string>(_name, _value));
		}
	}

	/// <summary>
	/// A real HTTP request, sent at once; a form makes it a POST. isDone turns true when it ends,
	/// with text or with error set.
	/// </summary>
	public class WWW
	{
		// Tests hand in a client of their own that answers for the server.
		internal static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private Task request;
		private string body;
		private string failure;

		public WWW(string _url) : this(_url, null)
		{
		}

		public WWW(string _url, WWWForm _form)
		{
			request = Send(_url, _form);
		}

		private async Task Send(string _url, WWWForm _form)
		{
			try
			{
				HttpResponseMessage answer = _form == null
					? await client.GetAsync(_url)
					: await client.PostAsync(_url, new FormUrlEncodedContent(_form.fields));
				body = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode)
				{
					failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get { return isDone ? failure : null; }
		}

		public string text
		{
			get { return isDone ? body ?? string.Empty : string.Empty; }
		}
	}
}
