using System.Collections;
using UnityEngine;

/// <summary>
/// How an open animation advances; the animator's own clip timing is Linear.
/// </summary>
public enum AniFrameType
{
    Linear,
}

/// <summary>
/// Plays a window's open animation on the Animator of its object and waits until it has played.
/// </summary>
public class UIAniControl : MonoBehaviour
{
    public IEnumerator BeginPlay_OnOpen(AniFrameType _frame_type, string _ani_name)
    {
        Animator animator = GetComponent<Animator>();
        if (null == animator || string.IsNullOrEmpty(_ani_name))
        {
            yield break;
        }

        animator.Play(_ani_name);
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
        {
            yield return null;
        }
    }
}
