/*
 * Shows one reward slot as a rune icon or an item icon, with an optional description. Both init
 * methods set the icon type before loading the path. The rune form turns the background and border
 * on, while the item form turns them off and shows the actor piece group only when asked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RewardItemUI 에서 제거 됩니다.
/// </summary>
public class RewardItemSlotUI : MonoBehaviour
{
	public UIAssetIcon assetIcon;
	public Text description;
	public GameObject actorPieceGroup;

	public GameObject bg;
	public GameObject border;

	public void InitRune( string _path, string _desc ) {
		if( null != bg && null != border ) {
			bg.SetActive( true );
			border.SetActive( true );
		}

		LoadAssetIcon( UIAssetIcon.IconType.Rune, _path );
		SetDescription( _desc );
	}
	public void InitItem( string _path, string _desc, bool _actorPiece ) {
		if( null != bg && null != border ) {
			bg.SetActive( false );
			border.SetActive( false );
		}

		if( null != actorPieceGroup ) {
			actorPieceGroup.SetActive( _actorPiece );
		}

		LoadAssetIcon( UIAssetIcon.IconType.Item, _path );
		SetDescription( _desc );
	}

	
	private void LoadAssetIcon( UIAssetIcon.IconType _icon_type, string _path ) {
		if( null!=assetIcon ) {
			assetIcon.iconType = _icon_type;
			assetIcon.LoadImage( _path, true );
		}
	}

	public void SetDescription(string _desc) {
		if( null != description ) {
			// An empty or null description hides the label instead of showing blank text.
			if( false == string.IsNullOrEmpty( _desc ) ) {
				description.text = _desc;
				description.enabled = true;
			} else {
				description.enabled = false;
			}
		}
	}
}
