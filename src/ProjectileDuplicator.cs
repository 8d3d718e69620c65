/*
 * Fires extra copies of a projectile over time through a callback supplied with
 * SetFireProjectileFunction. Insert flags the fire info as a duplicate, packs it with the data
 * into DuplicateInfo and starts a coroutine. The coroutine waits one interval before each copy, so
 * copy_count copies spread evenly across copy_time_range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectileDuplicator : MonoBehaviour
{
    private System.Action<FireProjectileInfo, AnimEvent, ProjectileData> funcFireProjectile;

    void OnDestroy()
    {
        funcFireProjectile = null;
    }

    public void SetFireProjectileFunction(System.Action<FireProjectileInfo, AnimEvent, ProjectileData> _funcFireProjectile)
    {
        funcFireProjectile = _funcFireProjectile;
    }

    public void Insert(FireProjectileInfo fire_info, AnimEvent animEvent, ProjectileData projectile_data)
    {
        // Without a callback, data or a positive copy_count, nothing is scheduled and no duplicate
        // flag is set.
        if (funcFireProjectile == null) return;
        if (projectile_data == null) return;
        if (projectile_data.info.copy_count <= 0) return;

        // The flag is set before fire_info is copied into DuplicateInfo, so every copy carries it.
        // ProjectileObject.HitTarget then skips damage and the second effect for those copies.
        fire_info.isDuplicateProjectile = true;

        DuplicateInfo info = new DuplicateInfo();
        info.fireInfo = fire_info;
        info.projectileData = projectile_data;
        info.animEvent = animEvent;
        info.remain_count = projectile_data.info.copy_count;
        // With copy_count 4 and copy_time_range 1.0, the interval is 0.25 s, so copies fire at
        // 0.25, 0.5, 0.75 and 1.0 s after Insert.
        info.interval = projectile_data.info.copy_time_range / (float)projectile_data.info.copy_count;

        StartCoroutine(FireDuplicatedProjectile(info));
    }

    private struct DuplicateInfo
    {
        public int remain_count;
        public float interval;
        public FireProjectileInfo fireInfo;
        public ProjectileData projectileData;
        public AnimEvent animEvent;
    };

    private IEnumerator FireDuplicatedProjectile(DuplicateInfo info)
    {
        while (info.remain_count > 0)
        {
            yield return new WaitForSeconds(info.interval);
            // The callback field is read on every iteration, so replacing it through
            // SetFireProjectileFunction changes the pending copies too.
            funcFireProjectile(info.fireInfo, info.animEvent, info.projectileData);
            info.remain_count--;
        }
    }
}
