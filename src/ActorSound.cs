using UnityEngine;
using UnityEngine.UI;

public partial class ActorSound : ActorHandle
{
    public ActorSound(Actor owner) : base(owner, ActorHandleType.Sound)
    {
    }

    public override void Awake()
    {
    }

    public override void Destory()
    {
    }

    public override bool Init()
    {
        // Subscribes once per Init; calling Init twice without Release adds a duplicate handler,
        // playing each sound twice.
        owner.eventHandle.eventFireSound += OnFireSound;
        return true;
    }

    public override void Release()
    {
        // Must mirror the subscription in Init; without it the event keeps this handle alive and
        // calls OnFireSound after release.
        owner.eventHandle.eventFireSound -= OnFireSound;
    }
    public override void Update(float _delta_time)
    {
    }
}
