// Stand-in for NGUI's widgets and helpers: fields that hold what the game sets (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class TweenRotation : MonoBehaviour
{
	public float duration = 1f;
}

public class EventDelegate
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

public class UIDragDropItem : MonoBehaviour
{
	protected virtual void OnDragDropRelease(GameObject surface)
	{
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
	}

	// The host's drag (UICamera.Drag) lets go of the item over surface.
	internal void Release(GameObject surface)
	{
		OnDragDropRelease(surface);
	}
}
