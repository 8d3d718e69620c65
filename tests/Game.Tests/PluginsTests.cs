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

		// The patch list arrives as Base64 of UTF-8 JSON.
		AssetBundlePatchData data = AssetBundlePatch.LoadAssetBundlePatchData(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));

		Assert.Equal("2c26b46b68ffc68ff99b453c1d304134", data.GetAssetBundleHashString("common"));
		Assert.Equal(new[] { "common" }, data.GetAllDependency("ui"));
		Assert.Equal(1024, data.GetPatchData("ui").fileSize);
		// 3000000000 is above int.MaxValue, so the CRC has to be read as unsigned.
		Assert.Equal(3000000000u, data.GetPatchData("ui").fileCRC);
		Assert.Equal("hd", Assert.Single(data.bundleWithVariant));
	}
}
