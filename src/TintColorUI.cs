using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TintColor shader 사용 UI를 위한 색 리스트
/// </summary>
public class TintColorUI : MonoBehaviour {
	public List<Color> TintColor = new List<Color>();

    public void SetTintColor(Color _color ,int index)
    {
		if (TintColor != null) {
			// Stores the given color at index; an out-of-range index throws.
			TintColor [index] = _color;
		}
    }
}
