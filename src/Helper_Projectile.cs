/*
 * Answers whether a named projectile uses the STEPPING_TARGET fly type, and picks a random spot
 * around a projectile's target for a copied projectile, kept inside the battlefield bounds when
 * bounds are set.
 */
using UnityEngine;

public class Helper_Projectile
{
    public Helper_Projectile()
    {
    }

    public static bool IsSteppingFlyType(string projectileName)
    {
        ProjectileData projecileData;
        // Load fills the data by name. A null result or any other fly type gives false.
        ProjectileIntegratedDataLoader.Load(projectileName, out projecileData);

        if (projecileData != null && projecileData.eFlyType == PROJECTILE_FLY_TYPE.STEPPING_TARGET)
            return true;

        return false;
    }

    // 프로젝타일 복제기능 주어진 범위내에서 무작위의 위치를 반환 해주는 함수.
    public static Vector3 GetDuplicateProjectileRandomPosition(ProjectileObject owner)
    {
        Vector3 retDuplicatePos = owner._TargetPos;
        Vector3 centerPos = owner._TargetPos;
        Vector3 randRange = owner._data.info.copy_place_range;
        Vector3 minCoord = owner._fireInfo.battleFieldCoordMin;
        Vector3 maxCoord = owner._fireInfo.battleFieldCoordMax;

        // Each axis is drawn uniformly within plus or minus copy_place_range of the target
        // position.
        retDuplicatePos.x = Random.Range(centerPos.x - randRange.x, centerPos.x + randRange.x);
        retDuplicatePos.y = Random.Range(centerPos.y - randRange.y, centerPos.y + randRange.y);
        retDuplicatePos.z = Random.Range(centerPos.z - randRange.z, centerPos.z + randRange.z);

        // Min and max both at zero mean no field bounds, so the random point is returned as drawn.
        if (!(minCoord.Equals(Vector3.zero) && maxCoord.Equals(Vector3.zero)))
        {
            // 지정된 전장 범위 밖으로 갔을 경우.

            if (retDuplicatePos.z < minCoord.z || retDuplicatePos.z > maxCoord.z)
            {
                // An out-of-range z is redrawn over the whole field depth. y is never corrected.
                retDuplicatePos.z = Random.Range(minCoord.z, maxCoord.z);
            }

            // x 값 갱신
            float halfWidth = minCoord.x + ((maxCoord.x - minCoord.x) * 0.5f);

            // An x past one edge is redrawn within the half of the field on that side. For
            // example, min 0, max 10 and x -2 give a new x in 0..5.
            if (retDuplicatePos.x < minCoord.x)
            {
                // 왼쪽 범위를 벗어났을 경우.
                retDuplicatePos.x = Random.Range(minCoord.x, halfWidth);
            }
            else if (retDuplicatePos.x > maxCoord.x)
            {
                // 오른쪽 범위를 벗어났을 경우.
                retDuplicatePos.x = Random.Range(halfWidth, maxCoord.x);
            }
        }

        return retDuplicatePos;
    }
}
