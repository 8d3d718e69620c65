/*
 * Draws a guild mark from three indexes: symbol sprite, symbol tint and background sprite, each
 * looked up in its own list. The last indexes set are kept and exposed through read-only
 * properties, starting at -1 before any are set.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public class GuildMark : MonoBehaviour {

	public SpriteList	markSpriteList;
	public ColorList	colorList;
	public SpriteList	markBGSpriteList;

	public Image		markImage;
	public Image		markBGImage;

	int _markIndex = -1;
	int _markColorIndex = -1;
	int _markBGIndex = -1;

	public int markIndex
	{
		get { return _markIndex; }
	}

	public int markColorIndex
	{
		get { return _markColorIndex; }
	}

	public int markBGIndex
	{
		get { return _markBGIndex; }
	}

	public void Init(int _mark_index, int _mark_color_index, int _bg_index)
	{
		SetGuildMark(_mark_index);
		SetGuildMarkColor(_mark_color_index);
		SetMarkBGImage(_bg_index);
	}

	#region Set
	public void SetGuildMark(int _mark_index)
	{
		if (null != markImage) {
			_markIndex = _mark_index;

			// An out-of-range index is still stored, but the sprite stays unchanged. Without
			// markImage the index is not stored at all.
			if (0 <= _mark_index && _mark_index < markSpriteList.count) {
				markImage.sprite = markSpriteList.GetSprite(_mark_index);
			}
		}
	}

	public void SetGuildMarkColor(int _mark_color_index)
	{
		if (null != markImage) {
			_markColorIndex = _mark_color_index;

			// The tint is applied to markImage, so the color setter also depends on markImage
			// being assigned.
			if (0 <= _mark_color_index && _mark_color_index < colorList.count) {
				markImage.color = colorList.GetColor(_mark_color_index);
			}
		}
	}

	public void SetMarkBGImage(int _bg_index)
	{
		if (null != markBGImage) {
			_markBGIndex = _bg_index;

			// The same pattern applies to the background, guarded by markBGImage instead.
			if (0 <= _bg_index && _bg_index < markBGSpriteList.count) {
				markBGImage.sprite = markBGSpriteList.GetSprite(_bg_index);
			}
		}
	}
	#endregion
}
