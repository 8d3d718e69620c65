using System;
using System.Text;
using UnityEngine;
using Xunit;

public class PluginsTests
{
	[Fact]
	public void PatchListIsParsedFromBase64()
	{
		string json = "{\"total\":[{\"bundleName\":\"ui\",\"hash\":\"9f86d081884c7d659a2feaa0c55ad015\",\"dependency\":[\"common\"]},"
			+ "{\"bundleName\":\"common\",\"hash\":\"2c26b46b68ffc68ff99b453c1d304134\"}],"
			+ "\"patch\":[{\"bundleName\":\"ui\",\"size\":1024,\"crc\":3000000000}],"
			+ "\"variant\":[{\"value\":\"hd\"}]}";

		AssetBundlePatchData data = AssetBundlePatch.LoadAssetBundlePatchData(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));

		Assert.Equal("2c26b46b68ffc68ff99b453c1d304134", data.GetAssetBundleHashString("common"));
		Assert.Equal(new[] { "common" }, data.GetAllDependency("ui"));
		Assert.Equal(1024, data.GetPatchData("ui").fileSize);
		Assert.Equal(3000000000u, data.GetPatchData("ui").fileCRC);
		Assert.Equal("hd", Assert.Single(data.bundleWithVariant));
	}

	[Fact]
	public void InAppPurchaseIsAnsweredUnpaid()
	{
		bool useHive = HiveSDKMgr.useHive;
		bool handedOn = false;
		Action<PurchaseInfo> onPurchase = info => handedOn = true;
		HiveSDKMgr.useHive = true;
		HiveSDKMgr.eventRecvInappPurchase += onPurchase;
		try
		{
			HiveSDKMgr hive = HiveSDKMgr.Instance;
			hive.Call_InitializeSDK();
			EngineLoop.Frame();
			Assert.Equal(HiveState.Initialize_End, hive.curState);

			// As after the game server login.
			hive.curState = HiveState.GameServerLogin_End;
			hive.Call_InappPurchase("dia01");
			Assert.Equal(HiveState.InappPurchase_Ing, hive.curState);

			EngineLoop.Frame();
			Assert.Equal(HiveState.GameServerLogin_End, hive.curState);
			Assert.False(handedOn);
		}
		finally
		{
			HiveSDKMgr.eventRecvInappPurchase -= onPurchase;
			HiveSDKMgr.useHive = useHive;
		}
	}
}
