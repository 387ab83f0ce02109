// Stand-in for UnityEngine.MonoBehaviour (Invoke by name, coroutines), Coroutine and WaitForSeconds.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public void Invoke(string methodName, float time)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Engine.AddInvoke(this, method, time);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (gameObject == null || gameObject.prefab || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
				routines.Remove(routine);
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines)
			{
				c.done = true;
			}
			routines.Clear();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal long lastFrame;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
