/*
 * Base component for a UI view that subclasses customise through virtual hooks. Init runs OnInit,
 * then OnInitSkin, which loads a language-specific skin from the pool and parents it here, then
 * OnInitSkinDone. It then routes every child collider's click to OnClick and finishes with
 * OnInitDone. SetMainSkinPath must be called before OnInitSkin runs, for example in OnInit,
 * because the skin path is built from it. Start and Update forward to OnStart and OnUpdate, and
 * the open, close and click events fire only when the Dispatch methods are called.
 */
using UnityEngine; 
using System.Collections.Generic;
public class UIBase : MonoBehaviour
{
	private GameObject _skin;
	private string mainSkinPath;
	protected object[] _args;
	/// <summary>
	/// Filled by Init with each collider given the click handler, then cleared and set to null in
	/// OnDestroy.
	/// </summary>
	private List<Collider> colliderList = new List<Collider>();

	public delegate void OnUIStartOpenEvent();
	public delegate void OnUIEndOpenEvent();
	public delegate void OnUIStartCloseEvent();
	public delegate void OnUIEndCloseEvent();

	public event UIBase.OnUIStartOpenEvent OnUIStartOpen;
	public event UIBase.OnUIEndOpenEvent OnUIEndOpen;
	public event UIBase.OnUIStartCloseEvent OnUIStartClose;
	public event UIBase.OnUIEndCloseEvent OnUIEndClose;

	public event System.EventHandler<UIClickEventArgs> UIClickEvent;

	public void DispatchUIStartOpenEvent()
	{
		if (this.OnUIStartOpen != null) 
		{
			this.OnUIStartOpen ();
		}
	}

	public void DispatchUIEndOpenEvent()
	{
		if (this.OnUIEndOpen != null) 
		{
			this.OnUIEndOpen ();
		}
	}

	public void DispatchUIStartCloseEvent()
	{
		if (this.OnUIStartClose != null) 
		{
			this.OnUIStartClose ();
		}
	}

	public void DispatchUIEndCloseEvent()
	{
		if (this.OnUIEndClose != null) 
		{
			this.OnUIEndClose ();
		}
	}

	/// <summary>
	/// Sends this UI as the sender with the key and object wrapped in UIClickEventArgs, and does
	/// nothing when there are no subscribers.
	/// </summary>
	public void DispatchUIClickEvent(EventMessage key, GameObject go)
	{
		if (this.UIClickEvent != null) 
		{
			this.UIClickEvent (this, new UIClickEventArgs (key, go));
		}
	}
    public GameObject skin
    {
		get{
			return _skin;
		}
    }

	public Transform skinTransform
	{
		get{
			return _skin.transform;
		}
	}

    protected void SetMainSkinPath( string path)
    {
        mainSkinPath = path;
    }

	public object[] args
	{
		get{
			return _args;
		}
	}

    // Use this for initialization
    void Start(){
		OnStart ();
    }

    // Update is called once per frame
    void Update(){
		OnUpdate ();
    }
	
	/// <summary>
	/// OnDestroyFront still sees the collider list, while OnDestroyEnd runs after it is gone.
	/// </summary>
	public void OnDestroy(){
		OnDestroyFront();

		colliderList.Clear ();
		colliderList = null;

		OnDestroyEnd ();
	}

    public void Init()
    {
        //Init UI Element
        OnInit();
    	OnInitSkin();
		OnInitSkinDone();

        // Passing true also picks up inactive children, including those in the skin that was just
        // parented here.
        Collider[] _childColliders = GetComponentsInChildren<Collider>(true);
        for (int i = 0, len = _childColliders.Length; i < len; i++)
        {
            Collider c = _childColliders[i];
			UIEventListener _l = UIEventListener.Get(c.gameObject);
            // Assignment replaces any earlier onClick on that listener instead of adding to it.
            _l.onClick = OnClick;
            colliderList.Add(c);
        }

        OnInitDone();
    }

	protected virtual void OnStart()
	{
	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnInit()
    {

    }

	protected virtual void OnInitDone()
	{
	}

	protected virtual void OnDestroyFront()
	{
	}

	protected virtual void OnDestroyEnd()
	{
		
	}

	protected virtual void OnClick (GameObject click)
	{
	}

	protected virtual void OnInitSkin()
    {
        // Use game language load UI
		string fullpath = mainSkinPath + "_" + DBMgr.instance.gameConfig.language;

		Log.Debug("skin path = " + Application.dataPath + "/Resources/" + fullpath);
		_skin = PoolMgr.instance.CreateGameObject(fullpath, false);
        _skin.transform.parent = transform;
		// Resetting the local transform puts the skin at this object's origin, whatever values the
		// prefab stored.
		_skin.transform.localEulerAngles = Vector3.zero;
        _skin.transform.localPosition = Vector3.zero;
		_skin.transform.localScale = Vector3.one;
    }

	protected virtual void OnInitSkinDone()
	{
	}



}
