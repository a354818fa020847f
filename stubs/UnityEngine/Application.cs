// Stand-in for the Unity engine: application, screen, time, log and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";
		public static int targetFrameRate;
		internal static string sPendingLevel;
		public static void LoadLevel(string sName) { sPendingLevel = sName; }
		public static void Quit() { Engine.bQuit = true; }

		// GAME_DATA_PATH when set (tests and tries use a temporary folder), else a per-user folder.
		public static string persistentDataPath
		{
			get
			{
				string sPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(sPath)) sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordGameSaves");
				Directory.CreateDirectory(sPath);
				return sPath;
			}
		}
	}

	public static class Screen
	{
		public static int width = 480, height = 640;
		public static bool fullScreen, lockCursor;
		public static void SetResolution(int w, int h, bool bFull) { width = w; height = h; fullScreen = bFull; }
	}

	public static class Time
	{
		public static float time, deltaTime;
		public static int frameCount;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object o) { Output(Convert.ToString(o).TrimEnd('\n')); }
		public static void LogWarning(object o) { Log("Warning: " + o); }
		public static void LogError(object o) { Log("Error: " + o); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<string, Object> blanks = new Dictionary<string, Object>();

		// The host hands in the prefabs and art that are more than blank.
		public static void Register(string sPath, Object asset) { assets[sPath] = asset; }

		// Text assets are read from Resources/<path>.txt beside the built game (null when absent);
		// anything else is what was registered, else a blank placeholder named after the path.
		public static Object Load(string sPath, Type type)
		{
			Object asset;
			if (type == typeof(TextAsset))
			{
				string sFile = Path.Combine(AppContext.BaseDirectory, "Resources", sPath + ".txt");
				if (!File.Exists(sFile)) return null;
				TextAsset text = new TextAsset();
				text.name = sPath;
				text.text = File.ReadAllText(sFile);
				return text;
			}
			if (assets.TryGetValue(sPath, out asset) && type.IsInstanceOfType(asset)) return asset;
			if (blanks.TryGetValue(sPath + ":" + type.Name, out asset)) return asset;
			if (type == typeof(GameObject))
			{
				GameObject go = Engine.Prefab(new GameObject(sPath));
				go.AddComponent<Renderer>();
				asset = go;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type);
				asset.name = sPath;
			}
			blanks[sPath + ":" + type.Name] = asset;
			return asset;
		}
	}
}
