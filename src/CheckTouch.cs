/*
 * Hides the tooltip UI on any click and when touch 0 begins, listening to the static TouchEvent
 * events only while this component is enabled.
 */
using UnityEngine;

public class CheckTouch : MonoBehaviour
{
	void OnClickEvent(int _id, float _curX, float _curY)
	{
		TooltipTargetUI.TouchHideTooltipUI();
	}
	void OnTouchEvent (TouchPhase _type, int _id, float _curX, float _curY, float _distX, float _distY)
	{
		if(_id==0){
			switch (_type) {
			case TouchPhase.Began:
			{
				TooltipTargetUI.TouchHideTooltipUI();
				break;
			}
			default:
				break;
			}
		}
	}

	//==============================
	// description   : コンポーネント有効/無効切り替えコールバック
	//==============================
	void OnEnable()
	{
		TouchEvent.eventBegin0 += this.OnTouchEvent;
		TouchEvent.eventClick  += this.OnClickEvent;
	}
	
	//==============================
	// description   : コンポーネント有効/無効切り替えコールバック
	//==============================
	void OnDisable()
	{
		// Unsubscribing keeps the static events from calling into this component after it is
		// disabled or destroyed.
		TouchEvent.eventBegin0 -= this.OnTouchEvent;
		TouchEvent.eventClick  -= this.OnClickEvent;
	}
}
