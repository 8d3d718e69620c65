/// <summary>
/// Names of the bundles the start-up checks for.
/// </summary>
public static class Definition
{
    /// <summary>
    /// The config bundle; its asset of the same name holds the JSON of issue, service and servers.
    /// </summary>
    public const string BUILD_CONFIG = "config";

    /// <summary>
    /// The manifest bundle, named after the AssetBundles folder the bundles are built into.
    /// </summary>
    public const string ASSETBUNDLE_MANIFEST_NAME = "AssetBundles";
}
