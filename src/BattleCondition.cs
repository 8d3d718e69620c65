/*
 * A battle condition banner: Init stores its type, sets the description and reads its animation
 * length from the first clip before showing itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCondition : MonoBehaviour
{
	[SerializeField] private Animator		ConditionAniObj = null;
	[SerializeField] private Text			ConditionText = null;


	private float CurTime = 0.0f;
	private float AniTime = 5.0f;
	private ConditionType CurType;

	
	public void Init(ConditionType _eType, string _strDisc)
	{
		CurType = _eType;
		CurTime = 0.0f;

		if ( ConditionText != null )
		{
			ConditionText.text = _strDisc;
		}

		// ConditionAniObj must be assigned; when the controller has no clips the length stays 5
		// seconds.
		if (null != ConditionAniObj.runtimeAnimatorController)
		{
			AnimationClip[] clips = ConditionAniObj.runtimeAnimatorController.animationClips;
			if (0 < clips.Length)
			{
				AniTime = clips[0].length;
			}
		}
	
		this.gameObject.SetActive(true);
	}
}
