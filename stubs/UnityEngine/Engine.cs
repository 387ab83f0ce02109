// Stand-in for Unity's player loop: the scene's objects, the messages, Invoke, coroutines, deferred destroys; one fixed-step frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Invocation
		{
			public MonoBehaviour target;
			public MethodInfo method;
			public float due;
		}

		// Seconds of engine time a frame lasts.
		public const float Step = 0.05f;
		private const float Epsilon = 1e-4f;

		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Debug.LogError lines since the last Reset.
		public static int Errors { get; internal set; }

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Object> destroys = new List<Object>();
		private static readonly List<KeyValuePair<Object, float>> laterDestroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static long frame;

		// One frame: time, Starts, Updates, due Invokes, coroutines, tweens, then the destroys.
		public static void Frame()
		{
			frame++;
			// Time advances by exactly Step each frame (frame 3 gives 0.15), unlike Unity, where
			// Time.time follows the measured length of each frame and deltaTime varies.
			Time.time = (float)Math.Round(frame * (double)Step, 6);
			Time.deltaTime = Step;
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.awoken && !mb.started && mb.enabledField && Alive(mb))
				{
					mb.started = true;
					SendMessage(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.started && mb.enabledField && Alive(mb))
				{
					SendMessage(mb, "Update");
				}
			}
			// No LateUpdate, FixedUpdate or OnGUI message is sent in a frame, unlike Unity's loop,
			// so a script's methods of those names never run here.
			RunInvokes();
			RunCoroutines();
			DG.Tweening.DOTween.Tick(Step);
			RunDestroys();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void Wait(float seconds)
		{
			Run((int)Math.Ceiling(seconds / Step - Epsilon));
		}

		// Forgets every object (no messages), Invoke, coroutine and tween; time back to 0.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			invokes.Clear();
			foreach (Coroutine c in coroutines)
			{
				c.done = true;
			}
			coroutines.Clear();
			destroys.Clear();
			laterDestroys.Clear();
			DG.Tweening.DOTween.Clear();
			Resources.Clear();
			frame = 0;
			Time.time = 0;
			Time.deltaTime = Step;
			Errors = 0;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		internal static List<GameObject> SceneObjects()
		{
			return objects;
		}

		private static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						yield return mb;
					}
				}
			}
		}

		private static bool Alive(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy;
		}

		// Puts a new object (and its children) in the scene and wakes its active components.
		internal static void AddToScene(GameObject root)
		{
			Register(root);
			if (root.activeInHierarchy)
			{
				ActivateTree(root);
			}
		}

		private static void Register(GameObject go)
		{
			go.prefab = false;
			objects.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Register(child.gameObject);
			}
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (go.prefab || go.destroyed || before == go.activeInHierarchy)
			{
				return;
			}
			if (before)
			{
				DeactivateTree(go, true);
			}
			else
			{
				ActivateTree(go);
			}
		}

		private static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!c.destroyed && go.activeInHierarchy)
				{
					Awaken(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active && go.activeInHierarchy)
				{
					ActivateTree(child.gameObject);
				}
			}
		}

		private static void DeactivateTree(GameObject go, bool root)
		{
			if (!root && !go.active)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					mb.StopAllCoroutines();
				}
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					Disable(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DeactivateTree(child.gameObject, false);
			}
		}

		// Awake (once), then OnEnable when enabled: what a component gets when its object becomes active.
		internal static void Awaken(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				SendMessage(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledField && Alive(b))
			{
				Enable(b);
			}
		}

		internal static void Enable(Behaviour b)
		{
			if (!b.onEnableCalled)
			{
				b.onEnableCalled = true;
				SendMessage(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (b.onEnableCalled)
			{
				b.onEnableCalled = false;
				SendMessage(b, "OnDisable");
			}
		}

		// The most derived parameterless method of that name, private ones too.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			methods[(type, name)] = found;
			return found;
		}

		private static void SendMessage(Component c, string message)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			MethodInfo method = FindMethod(mb.GetType(), message);
			if (method != null)
			{
				Call(mb, method);
			}
		}

		// Calls a message or an Invoke; an IEnumerator it returns runs as a coroutine (like "IEnumerator Start()").
		private static void Call(MonoBehaviour target, MethodInfo method)
		{
			object result;
			try
			{
				result = method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
			{
				target.StartCoroutine(routine);
			}
		}

		// Prints an exception the way Unity's console does: type, message and the first lines of the game's stack.
		internal static void Report(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message;
			for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
			{
				text += " ---> " + inner.GetType().Name + ": " + inner.Message;
			}
			int lines = 0;
			foreach (string raw in (e.StackTrace ?? "").Split('\n'))
			{
				string line = raw.Trim();
				// At most three stack lines outside System are kept, each cut to its file name,
				// where Unity's console shows the whole stack trace.
				if (lines == 3 || !line.StartsWith("at ") || line.StartsWith("at System."))
				{
					continue;
				}
				int at = line.IndexOf(" in ");
				text += (lines == 0 ? "  " : " | ") + (at < 0 ? line : line.Substring(0, at + 4) + Path.GetFileName(line.Substring(at + 4)));
				lines++;
			}
			Debug.LogError(text);
		}

		internal static void AddInvoke(MonoBehaviour target, MethodInfo method, float delay)
		{
			Invocation invocation = new Invocation();
			invocation.target = target;
			invocation.method = method;
			invocation.due = Time.time + delay;
			invokes.Add(invocation);
		}

		private static void RunInvokes()
		{
			List<Invocation> due = invokes.Where(i => i.due <= Time.time + Epsilon).OrderBy(i => i.due).ToList();
			invokes.RemoveAll(i => due.Contains(i));
			foreach (Invocation i in due)
			{
				if (i.target != null)
				{
					Call(i.target, i.method);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			coroutines.Add(c);
			owner.routines.Add(c);
			StepCoroutine(c);
			return c;
		}

		private static void StepCoroutine(Coroutine c)
		{
			c.lastFrame = frame;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				c.owner.routines.Remove(c);
				foreach (Coroutine waiting in coroutines.Where(w => w.waitFor == c && !w.done).ToArray())
				{
					StepCoroutine(waiting);
				}
				return;
			}
			object current = c.routine.Current;
			WaitForSeconds wait = current as WaitForSeconds;
			// Any other yielded value, such as null or WaitForEndOfFrame, resumes the coroutine on
			// the next frame's pass, while Unity resumes WaitForEndOfFrame and WaitForFixedUpdate
			// at their own points of its loop.
			c.resumeAt = wait != null ? Time.time + wait.seconds : 0;
			c.waitFor = current as Coroutine;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.lastFrame == frame || (c.waitFor != null && !c.waitFor.done) || Time.time + Epsilon < c.resumeAt)
				{
					continue;
				}
				if (c.owner == null)
				{
					c.done = true;
					continue;
				}
				StepCoroutine(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay > 0)
			{
				laterDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			}
			else if (!destroys.Contains(obj))
			{
				destroys.Add(obj);
			}
		}

		private static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> later in laterDestroys.ToArray())
			{
				if (later.Value <= Time.time + Epsilon)
				{
					laterDestroys.Remove(later);
					ScheduleDestroy(later.Key, 0);
				}
			}
			while (destroys.Count > 0)
			{
				Object[] batch = destroys.ToArray();
				destroys.Clear();
				foreach (Object obj in batch)
				{
					DestroyNow(obj);
				}
			}
			objects.RemoveAll(go => go.destroyed);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				if (!go.prefab && go.activeInHierarchy)
				{
					DeactivateTree(go, true);
				}
				DestroyTree(go);
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
			}
			else if (component is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + component.name + "' instead.");
			}
			else if (component != null)
			{
				MonoBehaviour mb = component as MonoBehaviour;
				if (mb != null)
				{
					mb.StopAllCoroutines();
				}
				Behaviour b = component as Behaviour;
				if (b != null)
				{
					Disable(b);
				}
				DestroyComponent(component);
				component.gameObject.components.Remove(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				DestroyComponent(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			go.destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
			}
			if (c.awoken)
			{
				SendMessage(c, "OnDestroy");
			}
			c.destroyed = true;
		}
	}
}
