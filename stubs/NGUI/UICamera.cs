// Stand-in for NGUI's UICamera (the touch dispatcher): here the host's and the tests' touches, by object path.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class UICamera
{
	// Touches the active object with a Collider whose path ends with path (the one made last when several match).
	public static bool Click(string path)
	{
		GameObject go = FindAt(path, g => g.GetComponent<Collider>() != null);
		if (go == null)
		{
			Console.WriteLine("nothing to click at " + path);
			return false;
		}
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onClick != null)
		{
			Touch(() => listener.onClick(go));
		}
		Touch(() => EasyTouch.RaiseTouchUp(new Gesture()));
		return true;
	}

	// Drags the UIDragDropItem at path (on the object or a parent) and lets go of it over the object at target.
	public static bool Drag(string path, string target)
	{
		GameObject go = FindAt(path, g => DragItem(g) != null);
		if (go == null)
		{
			Console.WriteLine("nothing to drag at " + path);
			return false;
		}
		GameObject surface = FindAt(target, g => true);
		if (surface == null)
		{
			Console.WriteLine("nothing to drop on at " + target);
			return false;
		}
		UIDragDropItem item = DragItem(go);
		Touch(() => item.Release(surface));
		return true;
	}

	// The screen as text: each active object under path (default: every root object), one line each,
	// with the text of its UILabel or the [spriteName] of its UISprite.
	public static string Show(string path = null)
	{
		List<GameObject> starts = new List<GameObject>();
		if (string.IsNullOrEmpty(path))
		{
			starts.AddRange(Engine.SceneObjects().FindAll(g => g.transform.parent == null && g.activeInHierarchy));
		}
		else
		{
			GameObject go = FindAt(path, g => true);
			if (go == null)
			{
				return "nothing to show at " + path;
			}
			starts.Add(go);
		}
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in starts)
		{
			Describe(go, text);
		}
		return text.ToString().TrimEnd('\n');
	}

	private static void Describe(GameObject go, StringBuilder text)
	{
		text.Append(go.Path());
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		if (label != null)
		{
			text.Append(" \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
		}
		else if (sprite != null)
		{
			text.Append(" [").Append(sprite.spriteName).Append(']');
		}
		text.Append('\n');
		foreach (Transform child in go.transform.children)
		{
			if (child.gameObject.activeSelf)
			{
				Describe(child.gameObject, text);
			}
		}
	}

	private static UIDragDropItem DragItem(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIDragDropItem item = t.GetComponent<UIDragDropItem>();
			if (item != null)
			{
				return item;
			}
		}
		return null;
	}

	// The last made active object whose full path ("Root/child/..") ends with path ("/Root/.." from the root);
	// "path#N" takes the N-th of them in the order made (same-named siblings, which a finger tells apart by place).
	private static GameObject FindAt(string path, Predicate<GameObject> accept)
	{
		int nth = 0;
		int mark = path.LastIndexOf('#');
		if (mark > 0 && int.TryParse(path.Substring(mark + 1), out nth))
		{
			path = path.Substring(0, mark);
		}
		GameObject found = null;
		foreach (GameObject go in Engine.SceneObjects())
		{
			string full = go.Path();
			bool match = path.StartsWith("/") ? full == path.Substring(1) : full == path || full.EndsWith("/" + path);
			if (match && !go.destroyed && go.activeInHierarchy && accept(go))
			{
				found = go;
				if (--nth == 0)
				{
					break;
				}
			}
		}
		return found;
	}

	// A touch runs game code: its exceptions are printed, as Unity does.
	private static void Touch(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			Engine.Report(e);
		}
	}
}
