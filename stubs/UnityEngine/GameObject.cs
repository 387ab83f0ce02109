// Stand-in for UnityEngine.GameObject: a name, a Transform, components, an active flag; Find among the scene's active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		private readonly Transform _transform;

		/// <summary>
		/// A plain field in this stub that keeps any number, unlike Unity's layer property, which
		/// accepts only 0 to 31 and logs an error for other values.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
			Engine.AddToScene(this);
		}

		// A prefab object: not in the scene, no messages, not found by Find.
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, before);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in go._transform.children)
			{
				CollectInChildren(child.gameObject, includeInactive, found);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = CreateComponent(componentType);
			c.gameObject = this;
			components.Add(c);
			if (!prefab && activeInHierarchy)
			{
				Engine.Awaken(c);
			}
			return c;
		}

		internal static Component CreateComponent(Type componentType)
		{
			return (Component)Activator.CreateInstance(componentType, true);
		}

		// "name" among active objects, "/name" among root objects, "a/b" the active child b of an object a.
		public static GameObject Find(string name)
		{
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy || (rootOnly && go._transform.parent != null))
				{
					continue;
				}
				Transform t = go._transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					t = t.FindChildNamed(parts[i]);
					if (t != null && !t.gameObject.active)
					{
						t = null;
					}
				}
				if (t != null)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		// The full path from the root: "Root/child/grandchild".
		internal string Path()
		{
			return _transform.parent == null ? name : _transform.parent.gameObject.Path() + "/" + name;
		}
	}
}
