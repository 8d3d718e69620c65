/*
 * Projectile handle slot for an actor; every lifecycle hook is empty and Init always succeeds.
 */
using UnityEngine;

public class ActorProjectile : ActorHandle
{
    public ActorProjectile(Actor owner) : base(owner, ActorHandleType.Projectile)
    { }

    public override void Awake()
    {
    }

    public override void Destory()
    {
    }

    public override bool Init()
    {
        return true;
    }

    public override void Release()
    {
    }

    public override void Update(float _delta_time)
    {
    }
}
