/*
 * One ingredient slot of the growup panel. It holds a hero to be fed with the exp and awake chance
 * it adds, shows the hero through actorSlot, and plays a slot animation. The Animator is looked up
 * in Awake and may be missing; each use checks for null.
 */
using UnityEngine;

public class GrowupIngredientSlot : MonoBehaviour
{
    public ActorSlotUI actorSlot;

    public ActorData actorData { get; private set; }

    private int _addExp = 0;
    public int addExp
    {
        get { return _addExp; }
    }

    private float _probPoint = 0f;
    public float probPoint
    {
        get { return _probPoint; }
    }

    private Animator _animator;

    public void SetPlayAnimator()
    {
        // The animator is turned on first, since SetAniEnable(false) may have left it off and the
        // trigger would not play.
        SetAniEnable(true);

        if (null != _animator)
        {
            _animator.SetTrigger("PlayAni");
        }
    }

    /// <summary>
    /// Puts a hero to be fed in the slot with the exp and awake chance it gives.
    /// </summary>
    public void Init(ActorData _actor_data, int _add_exp, float _prob_point)
    {
        // Clearing first keeps values from an earlier hero from mixing with the new ones.
        Clear();

        actorData = _actor_data;
        _addExp = _add_exp;
        _probPoint = _prob_point;

        if (null != actorSlot)
        {
            actorSlot.Init(_actor_data);
        }
    }

    public void Clear()
    {
        if (null != actorSlot)
        {
            actorSlot.Clear();
        }

        _probPoint = 0f;
        _addExp = 0;

        actorData = null;
    }
    public void SetAniEnable(bool _isEnable)
    {
        if (null != _animator)
        {
            _animator.enabled = _isEnable;
        }
    }

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
}
