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
	/// Returns null for any map type not listed, which leaves the image without a sprite.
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
}
