/*
 * Shows a stage's localized name and the terrain sprite picked by its map type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionMapUI : MonoBehaviour
{
	public Text	mapName;
	public Image mapImage;
	public Text	mapAbility1;
	public Text	mapAbility2;
	public Sprite	sprGrassland;
	public Sprite	sprForest;
	public Sprite	sprSea;
	public Sprite	sprDesert;
	public Sprite	sprTemple;

	/// <summary>
	/// Returns null for any map type without a case, which leaves the image without a sprite.
	/// </summary>
	private Sprite	GetMapSprite(GDE_ExpeditionMapType _type)
	{
		switch(_type)
		{
		case GDE_ExpeditionMapType.Grassland:	return	this.sprGrassland;
		case GDE_ExpeditionMapType.Forest:		return	this.sprForest;
		case GDE_ExpeditionMapType.Sea:			return	this.sprSea;
		case GDE_ExpeditionMapType.Desert:		return	this.sprDesert;
		case GDE_ExpeditionMapType.Temple:		return	this.sprTemple;
		}

		return	null;
	}

	/// <summary>
	/// 원정 스테이지의 지형: 이름과 그림.
	/// </summary>
	public void	Init(GDS_ClientDefine.GDS_ExpeditionStage _stage)
	{
		// A null stage leaves the previous name and image on screen.
		if(null == _stage)
			return;

		if(null != this.mapName)
			this.mapName.text	= LocalizeMgr.GetLocalizeString(_stage.InName);

		if(null != this.mapImage)
			this.mapImage.sprite	= this.GetMapSprite(_stage.MapType);
	}
}
