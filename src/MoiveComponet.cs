using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 동영상 재생 컴포넌트
/// </summary>
public partial class MoiveComponet : MonoBehaviour, IPointerClickHandler, IEventSystemHandler {
	public MediaPlayerCtrl MovieCtrl;

	/// <summary>
	/// Loads the movie at moviePath, plays, then resizes. An exception from any step is logged and not rethrown.
	/// </summary>
	public void Play(string moviePath) {
		try {
			if(null != MovieCtrl) {
				MovieCtrl.Load(moviePath);
			}
			Play();
			Resize();
		}
		catch (System.Exception e) {
			Debug.LogFormat("MovieComponet::Error Msg :" + e.ToString(), new object[0]);
		}
	}
	/// <summary>
	/// A tap on the movie itself does nothing; its window's end button and escape end it.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData) {
	}

	void Play() {
		if(Debug.isDebugBuild) {
			Debug.Log("MovieComponet::State : Play");
		}
		if(null != MovieCtrl) {
			MovieCtrl.Play();
		}
	}
	void Resize() {
		if(Debug.isDebugBuild) {
			Debug.Log("MovieComponet::State : Resize");
		}
		if(null != MovieCtrl) {
			MovieCtrl.Resize();
		}
	}
}
