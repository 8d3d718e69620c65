/*
 * Shows an actor's class badge and position color after hiding both. Each is enabled only when its
 * enum value lies strictly between None and End and its component is assigned, and the color
 * component is initialised with the class.
 */
using UnityEngine;

public class ActorAlignBoard : MonoBehaviour {
	public ActorClassUI			classUI;
	public ActorPositionColor	postionColor;

	public void Init(GDE_ActorClass actor_class, GDE_ActorElement actor_element) {
		Clear();
		if(actor_class > GDE_ActorClass.None && GDE_ActorClass.End > actor_class && classUI) {
			classUI.gameObject.SetActive(true);
			classUI.SetClassImage(actor_class, actor_element);
		}
		if(actor_element > GDE_ActorElement.None && GDE_ActorElement.End > actor_element && postionColor) {
			postionColor.gameObject.SetActive(true);
			postionColor.Init(actor_class);
		}
	}

	void Clear() {
		if(null != classUI) {
			classUI.gameObject.SetActive(false);
		}
		if(null != postionColor) {
			postionColor.gameObject.SetActive(false);
		}
	}
}
