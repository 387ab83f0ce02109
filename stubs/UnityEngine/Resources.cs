// Stand-in for UnityEngine.Resources and its assets: prefabs built from .layout files, texts from .json/.txt, blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string _text;

		public TextAsset(string text)
		{
			_text = text;
		}

		public string text
		{
			get { return _text; }
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object asset;
			if (!loaded.TryGetValue(key, out asset) || asset == null)
			{
				asset = LoadAsset(path, systemTypeInstance);
				loaded[key] = asset;
			}
			return asset;
		}

		internal static void Clear()
		{
			loaded.Clear();
		}

		private static Object LoadAsset(string path, Type type)
		{
			string file = Path.Combine(Engine.ResourcesPath, path);
			string assetName = Path.GetFileName(path);
			if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".layout"))
			{
				return LoadLayout(file + ".layout", assetName);
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string extension in new[] { ".json", ".txt" })
				{
					if (File.Exists(file + extension))
					{
						TextAsset text = new TextAsset(File.ReadAllText(file + extension));
						text.name = assetName;
						return text;
					}
				}
				if (type == typeof(TextAsset))
				{
					return null;
				}
			}
			// A missing prefab gives an empty object named after the path, and a missing texture
			// or sound gives a blank asset, where Unity's Resources.Load returns null for a path
			// that holds no asset.
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				return new GameObject(assetName, true);
			}
			if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Object placeholder = (Object)Activator.CreateInstance(type, true);
				placeholder.name = assetName;
				return placeholder;
			}
			return null;
		}

		// One line per object: its path under the root ("." is the root, "!" starts it inactive, "quoted" when it holds spaces), then its components' class names.
		private static GameObject LoadLayout(string file, string assetName)
		{
			GameObject root = new GameObject(assetName, true);
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				int quoteEnd = line.IndexOf('"', line.IndexOf('"') + 1);
				if (line.TrimStart('!').StartsWith("\"") && quoteEnd > 0)
				{
					// a quoted path may hold spaces: "Effect/ji neng jiesuo" ParticleSystem
					words = new[] { line.Substring(0, quoteEnd).Replace("\"", "") }
						.Concat(line.Substring(quoteEnd + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
				}
				string objectPath = words[0].TrimStart('!');
				GameObject go = root;
				if (objectPath != ".")
				{
					foreach (string part in objectPath.Split('/'))
					{
						Transform child = go.transform.FindChildNamed(part);
						if (child == null)
						{
							child = new GameObject(part, true).transform;
							child.SetParent(go.transform);
						}
						go = child.gameObject;
					}
				}
				if (words[0].StartsWith("!"))
				{
					go.active = false;
				}
				foreach (string typeName in words.Skip(1))
				{
					Type type = FindComponentType(typeName);
					if (type == null)
					{
						Debug.LogError("Layout " + file + ": no component class " + typeName);
					}
					else if (type != typeof(Transform))
					{
						go.AddComponent(type);
					}
				}
			}
			return root;
		}

		// A component class by its simple name, in any loaded assembly (the stand-ins or the game's).
		private static Type FindComponentType(string typeName)
		{
			Type found;
			if (componentTypes.TryGetValue(typeName, out found))
			{
				return found;
			}
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException e)
				{
					types = e.Types.Where(t => t != null).ToArray();
				}
				found = types.FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
				if (found != null)
				{
					componentTypes[typeName] = found;
					return found;
				}
			}
			return null;
		}
	}
}
