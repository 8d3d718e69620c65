/*
 * Each frame, while the source player is paused or playing, puts its video texture on this
 * object's mesh material, assigning it only when the texture differs.
 */
using UnityEngine;

/// <summary>
/// 원본 동영상 텍스처를 메시 재질에 복사
/// </summary>
public class VideoCopyTexture : MonoBehaviour {
	public MediaPlayerCtrl m_srcVideo;

	void Start() {
	}
	void Update() {
		if(m_srcVideo != null) {
			if(m_srcVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED || m_srcVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING) {
				Material material = transform.GetComponent<MeshRenderer>().material;
				if(m_srcVideo.GetVideoTexture() != null && material.mainTexture != m_srcVideo.GetVideoTexture()) {
					material.mainTexture = m_srcVideo.GetVideoTexture();
				}
			}
		}
	}
}
