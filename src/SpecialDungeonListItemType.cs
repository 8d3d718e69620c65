/*
 * Holds scene references for a dungeon list entry's map name, actor name, clear count and bar; the
 * class declares no methods.
 */
using UnityEngine;

public class SpecialDungeonListItemType : MonoBehaviour
{
	public LocalizeString mapName;
	public LocalizeString actorName;
	public UnityEngine.UI.Text clearCount;
	public UnityEngine.UI.Image barImage;
	public LocalizeString barText;
	
	private GameObject _barParentObj;
	private RectTransform _mapNameRectTransform = null;
	private float _defaultNamePosY = 0.0f;
	
	private DungeonData _dungeonData;
	
	private int tempMin;
}
