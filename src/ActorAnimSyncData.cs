
/*
 * Holds the animation events of one actor bundle, grouped by animation state, and keeps one
 * instance per bundle name. LoadSyncData is the entry point. It reuses a cached instance, or it
 * builds an empty one and fills it from the binary loader. If that load fails, it falls back to
 * ForceMakeSyncData. It then caches the result and asks the projectile loader for each projectile
 * event it holds. Projectile loading therefore runs only on the first load of a bundle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 액터 애니메이션 정보 </summary>
public class ActorAnimSyncData
{
    public Dictionary<ANIM_STATE, List<AnimEvent>> eventInfoDic;

    /// <summary>
    /// A fixed 12 by 13 table handed by ref to LoadBinSyncData, which fills it and may also replace
    /// it.
    /// </summary>
    public int[,] totalEventCount = new int[12, 13];

    public ActorAnimSyncData(string bundleName)
    {
        eventInfoDic = new Dictionary<ANIM_STATE, List<AnimEvent>>();
        // Creates one empty list for each of the 12 states from IDLE upward, so
        // eventInfoDic[state] never throws a missing-key error for those states.
        for (ANIM_STATE state = ANIM_STATE.IDLE; (int)state < 12; state++)
        {
            eventInfoDic.Add(state, new List<AnimEvent>());
        }
    }

    // 재부팅 외에는 지우지 않음.
    private static Dictionary<string, ActorAnimSyncData> _cacheAnimSyncDic = new Dictionary<string, ActorAnimSyncData>();

    /// <summary>
    /// 액터의 액션타이밍 설정 로드하는 함수
    /// </summary>
    /// <param name="actor_script">타깃 액터</param>
    /// <param name="_result">로드 데이터 반환</param>
    public static void LoadSyncData(GDS_ClientDefine.GDS_Actor actor_script, ref ActorAnimSyncData _result)
    {
        // With a null actor nothing is loaded and _result keeps whatever the caller passed in.
        if (null == actor_script)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("AnimSyncLoader::LoadSyncData() GDS_Actor is null!! ");
            }
            return;
        }

        // 캐쉬에 있으면 그대로 사용한다.
        if (false == _cacheAnimSyncDic.TryGetValue(actor_script.Bundle, out _result))
        {
            _result = new ActorAnimSyncData(actor_script.Bundle);
            // 데이터 불러오기
            var load_result = AnimSyncIntegratedDataLoader.LoadBinSyncData(actor_script.Bundle, ref _result.eventInfoDic, ref _result.totalEventCount);
            if (AnimSyncIntegratedDataLoader.LoadResult.Success != load_result)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("AnimSyncLoader::LoadSyncData() fail load animation sync. so force make sync data. [" + actor_script.Bundle + "] - " + load_result);
                }
                // 강제 제작 수행하도록..
                AnimSyncIntegratedDataLoader.ForceMakeSyncData(actor_script, ref _result);

            }
            // 첫 로딩 하는 경우 캐싱함.
            _cacheAnimSyncDic.Add(actor_script.Bundle, _result);

            LoadProjectileData(_result);
        }
    }
    /// <summary>
    /// 투사체 정보 로딩
    /// </summary>
    /// <param name="_result"></param>
    private static void LoadProjectileData(ActorAnimSyncData _result)
    {
        int loopMax = 0;
        for (ANIM_STATE state = ANIM_STATE.IDLE; (int)state < 12; state++)
        {
            List<AnimEvent> animEventInfo = _result.eventInfoDic[state];
            loopMax = animEventInfo.Count;

            for (int loop = 0; loop < loopMax; ++loop)
            {
                if (animEventInfo[loop].eEventType != ANIMEVENT_TYPE.PROJECTILE)
                    continue;

                ProjectileData projectileData;
                ProjectileIntegratedDataLoader.Load(animEventInfo[loop].info.sProjectileName, out projectileData);
            }
        }
    }
}
