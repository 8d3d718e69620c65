/*
 * Drives one slot of actors consumed by a promotion. InitSlot loads the actor's icon from its
 * script, or clears the slot when no script is given. SetConsumeActorData records a matching actor
 * and tints the icon gray without one or full color with one. IsActivatedSlot reports whether such
 * actor data is set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 진급 창에서 #번 슬롯에 있는 아이템들
/// </summary>
public class PromoteConsumeActorSlot : MonoBehaviour {

	public UIAssetIcon img_actor;
	public Text txt_itemCount;

	public GDS_ClientDefine.GDS_Actor consume_script;
	ActorData consume_actor_data;

	public void InitSlot(GDS_ClientDefine.GDS_Actor actorScript)
	{
		consume_script = actorScript;
		if (consume_script == null)
		{
			Clear();
			return;
		}

		img_actor.LoadImage(actorScript.IconPath, true);
		img_actor.enabled = true;
	}
	
	public void SetConsumeActorData(ActorData actorData)
	{
		consume_actor_data = actorData;
		
		// The tint goes on the first Image found on the icon's object or its children.
		if (actorData == null)
		{
			//회색 아이콘 
			img_actor.GetComponentInChildren<Image>().color = new Color(0.5f,0.5f,0.5f);
		}
		else
		{
			// 원본 색상보여 주기.
			img_actor.GetComponentInChildren<Image>().color = new Color(1f,1f,1f);
		}
			
	}
	public bool IsActivatedSlot()
	{
		if( consume_actor_data == null)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 슬롯 클리어
	/// </summary>
	public void Clear()
	{
		// Clear also drops the actor data, so IsActivatedSlot returns false afterwards.
		img_actor.enabled = false;
		img_actor.UnloadImage();
		consume_actor_data = null;
		SetCount(0);
	}
    /// <summary>
    /// 슬롯에 따른 카운트 숫자 설정
    /// </summary>
    /// <param name="count">숫자</param>
    void SetCount(int count)
    {
        if (null != txt_itemCount)
        {
            txt_itemCount.text = Helper_Account.ConvertGoodsNumber(count);
            if (txt_itemCount.text.Contains("color"))
            {
                txt_itemCount.supportRichText = true;
            }
            else
            {
                txt_itemCount.supportRichText = false;
            }
        }
    }
}
