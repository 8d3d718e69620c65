/*
 * Base for the entry-cost panels. Each subclass fixes its type in the constructor and sets up in
 * AwakeInstance, then Awake hides the object; Init refreshes it and Execute plays its effect.
 */
using UnityEngine;

public abstract class EnterBattleUIBase : MonoBehaviour
{
    public EnterBattleBtnType btnType { get; private set; }
    /// <summary>
    /// Length of the effect animation, set by subclasses in AwakeInstance.
    /// </summary>
    public float aniDelayTime { get; protected set; } 

    protected EnterBattleUIBase(EnterBattleBtnType _type)
    {
        btnType = _type;
    }

    private void Awake()
    {
        AwakeInstance();
        gameObject.SetActive( false );
    }

    protected abstract void AwakeInstance();
    public abstract void Init();
    public abstract void Clear();
    public abstract void Execute();
}
