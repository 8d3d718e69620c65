using UnityEngine;

/// <summary>
/// 구체 메시의 UV를 좌우 반전
/// </summary>
public class SphereMirror : MonoBehaviour {
	void Start() {
		Vector2[] uvs = transform.GetComponent<MeshFilter>().mesh.uv;
		for(int i = 0; i < uvs.Length; i++) {
			// Mirrors u only: 0.2 becomes 0.8, and v is unchanged.
			uvs[i] = new Vector2(1f - uvs[i].x, uvs[i].y);
		}
		transform.GetComponent<MeshFilter>().mesh.uv = uvs;
	}
	void Update() {
	}
}
