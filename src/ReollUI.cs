using UnityEngine;

public class ReollUI : UIDragDropItem {
	protected override void OnDragDropRelease(GameObject surface)
	{
		Debug.Log(surface.name);
		base.OnDragDropRelease(surface);
		if(surface.name=="SelectBg"){
			transform.localPosition=Vector3.zero;
		}
		if (surface.name != "SelectBg") {
			for (int i = 0; i < SceneLogin.instance.ZXBtt.Count; i++) {
				SceneLogin.instance.ZXBtt [i].transform.Find ("Bg").gameObject.SetActive (false);
			}
			transform.localPosition=Vector3.zero;
			for (int i = 0; i < SceneLogin.instance.ZXbuding.Count; i++) {
				if (SceneLogin.instance.ZXbuding [i].name == transform.parent.gameObject.name) {
					SceneLogin.instance.ZXbuding.Remove(SceneLogin.instance.ZXbuding [i]);
					for (int j = 0; j < SceneLogin.instance.allBuding.Count;j++) {
						if (SceneLogin.instance.allBuding [j].transform.Find ("Choosen").gameObject.activeInHierarchy) {
							Debug.Log (transform.parent.gameObject.name);
							if (SceneLogin.instance.allBuding [j].name == transform.parent.gameObject.name) {
								SceneLogin.instance.selectTtate = 1;
								SceneLogin.instance.selectLabel.text =DBMgr.instance.GetStrByName(SceneLogin.instance.xuanze);
							}
						}

					}


				}
			}
			for (int i = 0; i < SceneLogin.instance.allBuding.Count; i++) {
				SceneLogin.instance.allBuding[i].transform.Find("Selected").gameObject.SetActive (false);
				for (int j = 0; j < SceneLogin.instance.ZXbuding.Count; j++) {
					if (SceneLogin.instance.allBuding [i].name == SceneLogin.instance.ZXbuding [j].name) {
						SceneLogin.instance.allBuding [i].transform.Find ("Selected").gameObject.SetActive (true);
					}
				}
			}
			SceneLogin.instance.ZXBttShow ();
		}
		for (int i = 0; i < SceneLogin.instance.ZXBtt.Count; i++) {
			ReollUI ru = SceneLogin.instance.ZXBtt [i].transform.Find ("Bg").GetComponent<ReollUI> ();
			if (ru == null) {
				SceneLogin.instance.ZXBtt [i].transform.Find ("Bg").gameObject.AddComponent<ReollUI> ();
			}
		}
		Destroy (this);
	}
	protected override void OnDragDropMove (Vector2 delta)
	{
		base.OnDragDropMove (delta);
		if (transform.localPosition.x <=-80) {
			if (transform.localPosition.y > -50) {
				transform.localPosition = new Vector3 (-80, transform.localPosition.y);
			}
		}
	}
}
