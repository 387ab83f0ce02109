// Stand-in for Unity's static services: Time, Random, Debug, Application, Screen, SleepTimeout, LayerMask and their enums.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		// Engine time: Engine.Step more each frame, never the wall clock.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Engine.Step;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		// min inclusive, max exclusive.
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		// min and max inclusive.
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Errors++;
			Console.WriteLine("Error: " + message);
		}
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		ChineseSimplified,
		ChineseTraditional,
		Unknown
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	// No scenes, browser or screen here: those calls write what was asked to the log.
	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static string dataPath
		{
			get { return Path.GetDirectoryName(Engine.ResourcesPath.TrimEnd('/', '\\')); }
		}

		// The saves' folder: $PERSISTENT_DATA_PATH, else <LocalApplicationData>/EvilFaith.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvilFaith");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("Application.LoadLevel " + name);
		}

		public static void LoadLevelAdditive(string name)
		{
			Debug.Log("Application.LoadLevelAdditive " + name);
		}

		public static void CaptureScreenshot(string filename)
		{
			Debug.Log("Application.CaptureScreenshot " + filename);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class LayerMask
	{
		// The project's layers (Unity's built-in ones and the world map's).
		private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "WorldMap" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(layers, layerName);
		}
	}
}
