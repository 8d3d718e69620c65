/*
 * Sizes a chat speech box from its text's preferred size and places the time label under the
 * message. Align clamps the width and height between boxMinSize and boxMaxSize, records the height
 * for callers, and moves the time label to timeInterval above the box bottom.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public class GuildSpeechBoxAlign : MonoBehaviour {

	public RectTransform timeRectTransform;
	public float messageInterval = 40f;
	public float timeInterval = 30f;
	public Vector2 boxMinSize;
	public Vector2 boxMaxSize;
	public float textDefaultHeight = 52f;
	private RectTransform _boxRectTransform;

	public float height { get; private set; }

	void Awake()
	{
		if (null == _boxRectTransform) {
			_boxRectTransform = GetComponent<RectTransform>();
		}
	}

	public void Align(float _preferredWidth, float _preferredHeight)
	{
		if (null != _boxRectTransform) {
			Vector2 newSize = Vector2.zero;
			CheckBoxSize(_preferredWidth, out newSize.x, _preferredHeight, out newSize.y);
			_boxRectTransform.sizeDelta = newSize;
			height = newSize.y;

			if (null != timeRectTransform) {
				Vector2 newPos = timeRectTransform.anchoredPosition;
				// Anchored y grows negative downward: a box 120 high with timeInterval 30 puts the
				// label at y = -90.
				newPos.y = (newSize.y - timeInterval) * -1f;
				timeRectTransform.anchoredPosition = newPos;
			}
		}
	}

	void CheckBoxSize(float _preferredWidth, out float _width, float _preferredHeight, out float _height)
	{
		int addMaxiumLine = 0;
		_width = _preferredWidth + messageInterval;
		if (_width < boxMinSize.x) {
			_width = boxMinSize.x;
		} else if (boxMaxSize.x < _width) {
			_width = boxMaxSize.x;
			// Text wider than the maximum box gets its height estimated in lines of
			// textDefaultHeight. A preferred width of 700 with a maximum of 300 gives
			// (int)(700/300) + 1 = 3 lines, which is 156 high before clamping.
			addMaxiumLine = (int)(_preferredWidth / boxMaxSize.x) + 1;
		}

		if (0 < addMaxiumLine) {
			_height = textDefaultHeight * addMaxiumLine;
		} else {
			_height = _preferredHeight;
		}
		
		// The height is clamped even when it comes from the line estimate.
		if (_height < boxMinSize.y) {
			_height = boxMinSize.y;
		} else if (boxMaxSize.y < _height) {
			_height = boxMaxSize.y;
		}
	}
}
