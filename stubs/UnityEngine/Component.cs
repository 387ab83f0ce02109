// Stand-in for UnityEngine's Component and Behaviour: a part of a GameObject; a Behaviour can be enabled and disabled.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject
		{
			get { return gameObjectField; }
			internal set { gameObjectField = value; }
		}

		public Transform transform
		{
			get { return gameObjectField == null ? null : gameObjectField.transform; }
		}

		public override string name
		{
			get { return gameObjectField == null ? base.name : gameObjectField.name; }
			set
			{
				if (gameObjectField == null)
				{
					base.name = value;
				}
				else
				{
					gameObjectField.name = value;
				}
			}
		}

		public T GetComponent<T>()
		{
			return gameObjectField.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObjectField.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool onEnableCalled;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value)
				{
					return;
				}
				enabledField = value;
				if (awoken && gameObjectField != null && !gameObjectField.prefab && gameObjectField.activeInHierarchy)
				{
					if (value)
					{
						Engine.Enable(this);
					}
					else
					{
						Engine.Disable(this);
					}
				}
			}
		}
	}
}
