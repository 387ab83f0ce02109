// Stand-in for UnityEngine.Object: a name, Destroy (deferred to the end of the frame), Instantiate, and "== null" once destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null)
			{
				return;
			}
			Engine.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			if (go == null)
			{
				Component c = original as Component;
				if (c == null)
				{
					// Only GameObjects and components can be cloned here, while Unity's
					// Instantiate also copies other objects such as materials or
					// ScriptableObjects.
					throw new ArgumentException("Instantiate of " + original.GetType().Name + " is not supported here.");
				}
				go = c.gameObject;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(go, map);
			clone.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			Engine.AddToScene(clone);
			return map[original];
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		// Builds the copy of the tree as a prefab (no messages yet); map takes every original object to its copy.
		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.active = source.active;
			copy.layer = source.layer;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component cc = GameObject.CreateComponent(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				if (!child.gameObject.destroyed)
				{
					CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
				}
			}
			return copy;
		}

		// Copies the fields the game's classes (and the stand-ins) declare, as Unity's serialization would:
		// delegates are not copied, references into the cloned tree point to the copies, lists and arrays are copied.
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null)
			{
				((Behaviour)to).enabledField = b.enabledField;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					// Every instance field is copied, including private fields without
					// SerializeField and fields marked NonSerialized, and any object other than an
					// array, a List or a Unity object is shared by reference, whereas Unity's
					// Instantiate copies only serialized fields.
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(CopyValue(a.GetValue(i), map), i);
				}
				return a;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			return value;
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
