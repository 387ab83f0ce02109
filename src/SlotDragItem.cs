/*
 * A drag handle on a selection slot: wherever it is dropped, it returns to its local origin. A
 * drop anywhere except an object named "SelectBg" also takes the parent's building out of
 * SceneLogin's selected list, rebuilds the "Selected" markers and redraws the slots. After any
 * drop, each slot's "Bg" child is given a SlotDragItem if it lacks one, and this component
 * destroys itself.
 */
using UnityEngine;

public class SlotDragItem : UIDragDropItem {
	protected override void OnDragDropRelease(GameObject surface)
	{
		Debug.Log(surface.name);
		base.OnDragDropRelease(surface);
		if(surface.name=="SelectBg"){
			transform.localPosition=Vector3.zero;
		}
		if (surface.name != "SelectBg") {
			for (int i = 0; i < SceneLogin.instance.selectSlots.Count; i++) {
				SceneLogin.instance.selectSlots [i].transform.Find ("Bg").gameObject.SetActive (false);
			}
			transform.localPosition=Vector3.zero;
			// The parent object's name is the key that links a slot to its entries in
			// selectedBuildings and allBuildings.
			for (int i = 0; i < SceneLogin.instance.selectedBuildings.Count; i++) {
				if (SceneLogin.instance.selectedBuildings [i].name == transform.parent.gameObject.name) {
					SceneLogin.instance.selectedBuildings.Remove(SceneLogin.instance.selectedBuildings [i]);
					for (int j = 0; j < SceneLogin.instance.allBuildings.Count;j++) {
						// The select state returns to 1 and the label is reset only if the removed
						// building is the one whose "Choosen" child is active.
						if (SceneLogin.instance.allBuildings [j].transform.Find ("Choosen").gameObject.activeInHierarchy) {
							Debug.Log (transform.parent.gameObject.name);
							if (SceneLogin.instance.allBuildings [j].name == transform.parent.gameObject.name) {
								SceneLogin.instance.selectState = 1;
								SceneLogin.instance.selectLabel.text =DBMgr.instance.GetStrByName(SceneLogin.instance.selectText);
							}
						}

					}


				}
			}
			// The "Selected" markers are rebuilt from nothing: every marker is cleared, then set
			// again for each building whose name is still in selectedBuildings.
			for (int i = 0; i < SceneLogin.instance.allBuildings.Count; i++) {
				SceneLogin.instance.allBuildings[i].transform.Find("Selected").gameObject.SetActive (false);
				for (int j = 0; j < SceneLogin.instance.selectedBuildings.Count; j++) {
					if (SceneLogin.instance.allBuildings [i].name == SceneLogin.instance.selectedBuildings [j].name) {
						SceneLogin.instance.allBuildings [i].transform.Find ("Selected").gameObject.SetActive (true);
					}
				}
			}
			SceneLogin.instance.ShowSelectSlots ();
		}
		for (int i = 0; i < SceneLogin.instance.selectSlots.Count; i++) {
			SlotDragItem ru = SceneLogin.instance.selectSlots [i].transform.Find ("Bg").GetComponent<SlotDragItem> ();
			if (ru == null) {
				SceneLogin.instance.selectSlots [i].transform.Find ("Bg").gameObject.AddComponent<SlotDragItem> ();
			}
		}
		Destroy (this);
	}
	protected override void OnDragDropMove (Vector2 delta)
	{
		base.OnDragDropMove (delta);
		// The x position is pinned to -80 only while y is above -50. For example, (-95, 10)
		// becomes (-80, 10), but (-95, -60) stays where it is.
		if (transform.localPosition.x <=-80) {
			if (transform.localPosition.y > -50) {
				transform.localPosition = new Vector3 (-80, transform.localPosition.y);
			}
		}
	}
}
