/*
 * Keeps its RectTransform square by giving the chosen axis the length of the other one. The size
 * is recalculated each time the object is enabled and again one frame after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PreserveSquareUI : MonoBehaviour {
    //------------------------------------------------------------------------------
    // Fields
    //------------------------------------------------------------------------------
    RectTransform _rectTransform;
    
    public RectTransform.Axis axisType = RectTransform.Axis.Vertical;

    //------------------------------------------------------------------------------
    // Unity LifeCycles
    //------------------------------------------------------------------------------
    void Awake() {
        _rectTransform = GetComponent<RectTransform>();

        Image _image = GetComponent<Image>();
        if (null != _image) {
            // Aspect preservation is turned off so the sprite fills the square rect rather than
            // fitting inside it.
            _image.preserveAspect = false;
        }
    }

    IEnumerator Start() {
		// Waits one frame so layout has sized the rect before it is measured.
		yield return null;
		
        UpdatePreserveAspect();
	}

    void OnEnable() {
        UpdatePreserveAspect();
    }

    void UpdatePreserveAspect() {
        if (null != _rectTransform) {
			float _axis = 0.0f;

			switch (axisType) {
			// Horizontal takes the height as the new width; any other axis takes the width as the
			// new height.
			case RectTransform.Axis.Horizontal: _axis = _rectTransform.rect.height; break;
			default: _axis = _rectTransform.rect.width; break;
			}

			_rectTransform.SetSizeWithCurrentAnchors(axisType, _axis);
        }
    }
}
