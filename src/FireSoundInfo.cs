/*
 * Packs the details for playing one sound: bundle type, sound name, actor bundle and a position.
 * The AnimEvent overload reads the type and name off the event. Both overloads take the position
 * from the main camera, or use the origin when there is none.
 */
using UnityEngine;

public struct FireSoundInfo
{
	public AssetBundleType eSoundAssetBundleType;
	public string sSouneName;
	public string sActorBundle;
	public Vector3 vWorldPos;

	public static FireSoundInfo GetInfo(AnimEvent animEvent, string actor_bundle)
	{
		return GetInfo(animEvent.eSoundAssetBundleType, animEvent.info.sSoundName, actor_bundle);
	}

	public static FireSoundInfo GetInfo(AssetBundleType sound_asset_bundle_type, string sSoundName, string actorBundle)
	{
		FireSoundInfo retVal;

		retVal = new FireSoundInfo();

		retVal.eSoundAssetBundleType = sound_asset_bundle_type;
		retVal.sSouneName = sSoundName;
		retVal.sActorBundle = actorBundle;

		if (null != Camera.main)
		{
			retVal.vWorldPos = Camera.main.transform.position;
		}
		else
		{
			retVal.vWorldPos = Vector3.zero;
		}

		return retVal;
	}
}
