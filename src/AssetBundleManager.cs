/*
 * Loads asset bundles by name from the application's data folder and caches each opened bundle
 * until Destroy unloads them all. Load splits a "bundle/asset" path: the directory part names the
 * bundle and the file name names the asset. It wraps the result in an operation that is already
 * complete and can be yielded from a coroutine. Initialize only sets the initialized and
 * load-success flags, and the download queries report nothing to fetch. AssetBundlePatch decodes a
 * base64 JSON patch list into an AssetBundlePatchData holding each bundle's hash and dependencies,
 * size and CRC, and variant names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 에셋번들 매니저
// 번들은 데이터 폴더에 모두 있다: 받을 번들이 없으므로 초기화하면 로드 성공, 다운로드 수는 0.
// 번들 이름은 데이터 폴더 기준 경로 ("GameBinData", "Scenes/Login", 루트는 "")
public static class AssetBundleManager
{
    // 각 단계의 재시도 횟수
    public static int RetryCount = 0;

    /// <summary>
    /// Set by Create and cleared by Destroy.
    /// </summary>
    static bool _isInitialized = false;
    /// <summary>
    /// Set by Create and cleared only by ResetLoadSuccessFlag, so Destroy leaves it unchanged.
    /// </summary>
    static bool _isLoadSuccess = false;
    /// <summary>
    /// Cache keyed by the exact bundle name passed to LoadAssetBundle, so each bundle is opened
    /// from file once. Destroy empties it after unloading each entry.
    /// </summary>
    static readonly Dictionary<string, LoadedAssetBundle> _loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();

    public static bool IsInitialized { get { return _isInitialized; } }

    // 진행 중인 다운로드 요청
    public static bool IsTryRunning { get { return false; } }

    public static void Initialize()
    {
        Create();
    }

    public static void Create()
    {
        _isInitialized = true;
        _isLoadSuccess = true;
    }

    /// <summary>
    /// Each cached bundle is unloaded with Unload(true), which also destroys objects already loaded
    /// from it, so scene objects using those assets lose them. The cache is cleared afterwards so
    /// later loads reopen bundles from file.
    /// </summary>
    public static void Destroy()
    {
        foreach (LoadedAssetBundle loaded in _loadedAssetBundles.Values)
        {
            loaded.Unload();
        }
        _loadedAssetBundles.Clear();
        _isInitialized = false;
    }

    public static bool IsLoadSuccess()
    {
        return _isLoadSuccess;
    }

    public static void ResetLoadSuccessFlag()
    {
        _isLoadSuccess = false;
    }

    // 필수 번들 / 설정 번들 받기: 모두 로컬에 있다
    public static void TryLoadIndispensable()
    {
    }

    public static void TryLoad_Config()
    {
    }

    /// <summary>
    /// Always zero, because no bundle is downloaded.
    /// </summary>
    public static int GetDownloadingCount()
    {
        return 0;
    }

    public static int GetCountOfCollectedDownloadURL()
    {
        return 0;
    }

    // 스토어 번들 목록 (스토어 번들 없음)
    public static SimpleAssetBundleList GetSimpleAssetBundleInStore()
    {
        // Callers get null here, not an empty list.
        return null;
    }

    /// <summary>
    /// Answers by actually loading the asset as any Object type. This also opens and caches its
    /// bundle as a side effect. A missing bundle directory or a missing asset yields false.
    /// </summary>
    public static bool Contains(string _name)
    {
        return null != Load(_name, typeof(UnityEngine.Object)).asset;
    }

    /// <summary>
    /// Returns the cached bundle when one exists. Otherwise it requires a directory named after the
    /// bundle under Application.dataPath, opens the bundle with LoadFromFile and caches it. Both
    /// failure paths return null without caching anything, so a later call tries again.
    /// </summary>
    public static AssetBundle LoadAssetBundle(string _bundle_name)
    {
        LoadedAssetBundle loaded;
        if (false == _loadedAssetBundles.TryGetValue(_bundle_name, out loaded))
        {
            // 데이터 폴더에 없는 번들
            if (false == System.IO.Directory.Exists(System.IO.Path.Combine(Application.dataPath, _bundle_name)))
            {
                return null;
            }

            AssetBundle bundle = AssetBundle.LoadFromFile(_bundle_name);
            if (null == bundle)
            {
                return null;
            }
            // The reference count starts at 1 and is not raised on later cache hits here.
            loaded = new LoadedAssetBundle(_bundle_name, bundle);
            _loadedAssetBundles.Add(_bundle_name, loaded);
        }
        return loaded.assetBundle;
    }

    /// <summary>
    /// "번들/에셋" 이름으로 에셋을 읽는다.
    /// </summary>
    public static AssetBundleLoadedAssetOperation Load(string _name, Type _type)
    {
        // Example: "Scenes/Login/Main" gives bundle "Scenes/Login" and asset "Main". A bare "Main"
        // gives the root bundle "", and "/GameBinData/Table" has its leading slash trimmed to
        // "GameBinData". The Replace turns Windows separators into '/' so keys match whatever the
        // platform.
        string bundleName = System.IO.Path.GetDirectoryName(_name).Replace('\\', '/').TrimStart('/');
        AssetBundle bundle = LoadAssetBundle(bundleName);
        // The asset is null when either the bundle or the named asset of that type is missing.
        UnityEngine.Object asset = (null != bundle) ? bundle.LoadAsset(System.IO.Path.GetFileName(_name), _type) : null;
        return new AssetBundleLoadedAssetOperation(asset);
    }

    public static GameObject LoadAsGameObject(string _name)
    {
        // Returns a new instance, not the prefab itself. It returns null when the asset is missing
        // or is not a GameObject.
        GameObject prefab = Load(_name, typeof(GameObject)).asset as GameObject;
        return (null != prefab) ? UnityEngine.Object.Instantiate(prefab) as GameObject : null;
    }
}

// 스토어 번들 목록
public class SimpleAssetBundleList
{
    public string[] _fileinfo_md5;
}

/// <summary>
/// Lets a coroutine yield a load: MoveNext returns true while IsDone is false, so the caller waits
/// until the operation finishes. Current is always null and Reset does nothing.
/// </summary>
public abstract class AssetBundleLoadOperation : System.Collections.IEnumerator
{
    public object Current { get { return null; } }

    public bool MoveNext()
    {
        return !IsDone();
    }

    public void Reset()
    {
    }

    public abstract bool IsDone();
}

public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
    public abstract T GetAsset<T>() where T : UnityEngine.Object;
}

// 바로 읽힌 에셋
public class AssetBundleLoadedAssetOperation : AssetBundleLoadAssetOperation
{
    /// <summary>
    /// Null when the asset could not be found.
    /// </summary>
    public readonly UnityEngine.Object asset;

    public AssetBundleLoadedAssetOperation(UnityEngine.Object _asset)
    {
        asset = _asset;
    }

    /// <summary>
    /// The asset is read before construction, so a coroutine yielding this finishes on its first
    /// MoveNext.
    /// </summary>
    public override bool IsDone()
    {
        return true;
    }

    public override T GetAsset<T>()
    {
        // Returns null when the asset is missing or is not a T.
        return asset as T;
    }
}

// 에셋번들 패치 다운로드 데이터 (Json으로 파싱되고, 서버에서 내려받은 패치 리스트)
public class AssetBundleData_Total
{
    public string hash;
    public List<string> dependencyList;
}

// 에셋번들 Size & CRC 데이터
public class AssetBundleData_Patch
{
    public int fileSize;
    public uint fileCRC;
}


/// <summary>
/// Filled only by AssetBundlePatch.LoadAssetBundlePatchData. All three lookup tables are keyed by
/// bundle name.
/// </summary>
public class AssetBundlePatchData
{
    // 원본 데이터 // bundleName, 데이터
    public readonly Dictionary<string, AssetBundleData_Total> totalDic = new Dictionary<string, AssetBundleData_Total>();
    public readonly Dictionary<string, AssetBundleData_Patch> patchDic = new Dictionary<string, AssetBundleData_Patch>();
    /// <summary>
    /// Variant values in the order they appear in the patch list.
    /// </summary>
    public readonly List<string> bundleWithVariant = new List<string>();

    /// <summary>
    /// The stored hash string is parsed on each call. Names missing from totalDic get the fallback
    /// constructed at the end instead.
    /// </summary>
    public Hash128 GetAssetBundleHash(string _bundle_name)
    {        
        AssetBundleData_Total data = GetTotalData(_bundle_name);
        if (null != data)
        {
            return Hash128.Parse(data.hash);
        }
        return new Hash128(0, 0, 0, 0);
    }

    public string GetAssetBundleHashString(string _bundle_name)
    {
        AssetBundleData_Total data = GetTotalData(_bundle_name);
        if (null != data)
        {
            return data.hash;
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Returns a new array on each call. It also returns null for a known bundle that had no
    /// dependencies, because the parser leaves dependencyList null in that case.
    /// </summary>
    public string[] GetAllDependency(string _bundle_name)
    {
        AssetBundleData_Total data = GetTotalData(_bundle_name);
        if (null != data && null != data.dependencyList)
        {
            return data.dependencyList.ToArray();
        }
        return null;
    }

    public AssetBundleData_Total GetTotalData(string _bundle_name)
    {
        AssetBundleData_Total data = null;
        // TryGetValue leaves data null on a miss, so both getters return null for unknown names.
        totalDic.TryGetValue(_bundle_name, out data);
        return data;
    }

    public AssetBundleData_Patch GetPatchData(string _bundle_name)
    {
        AssetBundleData_Patch data = null;
        patchDic.TryGetValue(_bundle_name, out data);
        return data;
    }

    /// <summary>
    /// Only the total table decides validity. A list with no patch or variant entries still counts
    /// as valid.
    /// </summary>
    public bool IsValid()
    {
        return 0 < totalDic.Count;
    }
}


public class AssetBundlePatch
{
    // encoded base64
    public const string PATCH_LIST_FILENAME = "patch_list.txt";

    // plain content
    public const string PATCH_LIST_DEBUG_FILENAME = "patch_list_debug.txt";

    // encoded base64
    public const string PATCH_LIST_DETAIL_FILENAME = "patch_list_detail.txt";

    // patch_list 파일 형식에 대응하는 키값들 - Don't modify.
    const string ROOT_TOTAL = "total";

    // total 리스트에 포함된 최상위 키값
    const string TOTAL_NODE_DEPENDENCY = "dependency"; // [Option] 의존성 리스트
    const string TOTAL_FIELD_BUNDLE_NAME = "bundleName";
    const string TOTAL_FIELD_HASH = "hash"; 

    // patch 리스트에 포함된 최상위 키값
    const string ROOT_PATCH = "patch"; 
    const string PATCH_FIELD_BUNDLE_NAME = "bundleName";
    const string PATCH_FIELD_FILE_SIZE = "size";
    const string PATCH_FIELD_FILE_CRC = "crc"; 

    // variant 리스트
    const string ROOT_VARIANT = "variant"; 
    const string VARIANT_FIELD_VALUE = "value";

    /// <summary>
    /// The three stages run in this order on one new data object. Any stage that fails discards the
    /// partial result and returns null. Null or empty input returns null without logging.
    /// </summary>
    public static AssetBundlePatchData LoadAssetBundlePatchData(string _json_data)
    {
        if (!string.IsNullOrEmpty(_json_data) == true)
        {
            SimpleJSON.JSONNode root = SimpleJSON.JSONNode.LoadFromBase64(_json_data);
            if (null == root)
            {
				ExceptionHandler.Instance.SendLog("LoadAssetBundlePatchData() JSONNode.LoadFromBase64(_json_data) is null");
                return null;
			}
            
            AssetBundlePatchData data = new AssetBundlePatchData();
            if (false == ParseAssetBundlePatchData_Total(root, data.totalDic))
            {
                return null;
            }
            if (false == ParseAssetBundlePatchData_Patch(root, data.patchDic))
            {
                return null;
            }
            if (false == ParseAssetBundlePatchData_Variant(root, data.bundleWithVariant))
            {
                return null;
            }
            return data;
         }
        return null;
    }

    /// <summary>
    /// The "total" node is required. Every entry must have a bundle name and a non-empty hash,
    /// otherwise the whole parse fails. A repeated bundle name makes Dictionary.Add throw an
    /// ArgumentException rather than return false.
    /// </summary>
    private static bool ParseAssetBundlePatchData_Total(SimpleJSON.JSONNode _root, Dictionary<string, AssetBundleData_Total> _dic)
    {
        if (null == _root)
        {
			ExceptionHandler.Instance.SendLog("ParseAssetBundlePatchData_Total() _root is null");
            return false;
        }

        SimpleJSON.JSONNode totalNode = _root[ROOT_TOTAL];
        if (null == totalNode)
        {
			ExceptionHandler.Instance.SendLog("ParseAssetBundlePatchData_Total() ROOT_TOTAL node is null");
            return false;
        }

        int totalCount = totalNode.Count;
        for (int i = 0; i < totalCount; ++i)
        {
            SimpleJSON.JSONNode assetBundleNode = totalNode[i];
            if (null == assetBundleNode)
            {
				string strErrorMsg = string.Format("ParseAssetBundlePatchData_Total() _total[{0}] node is null", i);
                ExceptionHandler.Instance.SendLog(strErrorMsg);
                return false;
            }

            if (null == assetBundleNode["bundleName"])
            {
				string strErrorMsg = string.Format("ParseAssetBundlePatchData_Total() _total[{0}].node[{1}] is null", i, TOTAL_FIELD_BUNDLE_NAME);
                ExceptionHandler.Instance.SendLog(strErrorMsg);
                return false;
            }

            if (string.IsNullOrEmpty(assetBundleNode[TOTAL_FIELD_HASH]) == true)
            {
				string strErrorMsg = string.Format("ParseAssetBundlePatchData_Total() _total[{0}].node[{1}] is null", i, TOTAL_FIELD_BUNDLE_NAME, TOTAL_FIELD_HASH);
                ExceptionHandler.Instance.SendLog(strErrorMsg);
                return false;
            }

            AssetBundleData_Total data = new AssetBundleData_Total();
            data.hash = assetBundleNode[TOTAL_FIELD_HASH];

            SimpleJSON.JSONNode dependencyRoot = assetBundleNode[TOTAL_NODE_DEPENDENCY];

            // Dependencies are optional. The list is created only when the array has entries, so
            // bundles without dependencies keep a null list.
            if (null != dependencyRoot)
            {
                int count = dependencyRoot.Count;

                if (count > 0)
                {
                    data.dependencyList = new List<string>();

                    for (int j = 0; j < count; ++j)
                    {
                        // Null entries are dropped rather than failing the parse.
                        if (null != dependencyRoot[j])
                        {
                            data.dependencyList.Add(dependencyRoot[j]);
                        }
                    }
                }
            }

            _dic.Add(assetBundleNode[TOTAL_FIELD_BUNDLE_NAME], data);
        }
        
        return true;
    }

    /// <summary>
    /// The "patch" node is required. Unlike the total parse, an entry missing its name, size or crc
    /// is skipped silently. A duplicate name still throws from Add.
    /// </summary>
    private static bool ParseAssetBundlePatchData_Patch(SimpleJSON.JSONNode _root, Dictionary<string, AssetBundleData_Patch> _dic)
    {
        if (null == _root)
        {
			ExceptionHandler.Instance.SendLog("ParseAssetBundlePatchData_Patch() _root is null");
            return false;
        }

        SimpleJSON.JSONNode patchNode = _root[ROOT_PATCH];
        if (null == patchNode)
        {
			ExceptionHandler.Instance.SendLog("ParseAssetBundlePatchData_Patch() _root[ROOT_PATCH] is null");
            return false;
        }

        int count = patchNode.Count;
        for (int i = 0; i < count; ++i)
        {
            SimpleJSON.JSONNode assetBundleNode = patchNode[i];
            if (null != assetBundleNode 
                && null != assetBundleNode[PATCH_FIELD_BUNDLE_NAME] 
                && null != assetBundleNode[PATCH_FIELD_FILE_SIZE] 
                && null != assetBundleNode[PATCH_FIELD_FILE_CRC])
            {
                AssetBundleData_Patch data = new AssetBundleData_Patch();
                
                data.fileSize = assetBundleNode[PATCH_FIELD_FILE_SIZE].AsInt;  // FileSize는 Long으로 처리되야 하지만 (대용량 Cache 크기 지정용)
                                                                               // int의 경우 안드로이드 2 Gb 처리불가로 관련핸들링 안되가되서 일단 2Gb 초과 파일처리(어쩌면 불가)는 제외
                data.fileCRC = assetBundleNode[PATCH_FIELD_FILE_CRC].AsUInt;
                _dic.Add(assetBundleNode[PATCH_FIELD_BUNDLE_NAME], data);
            }
        }
             
        return true;
    }

    /// <summary>
    /// The variant node is optional: without it the list is left empty and parsing still succeeds.
    /// Clearing first means a reused list never keeps old values.
    /// </summary>
    private static bool ParseAssetBundlePatchData_Variant(SimpleJSON.JSONNode _root, List<string> _list)
    {
        if (null == _root)
        {
			ExceptionHandler.Instance.SendLog("ParseAssetBundlePatchData_Variant() _root is null");
            return false;
        }

        if (null == _list)
        {
			ExceptionHandler.Instance.SendLog("ParseAssetBundlePatchData_Variant() List<string> _list is null");
            return false;
        }

        _list.Clear();

        SimpleJSON.JSONNode variantNode = _root[ROOT_VARIANT];
        if (null != variantNode)
        {
            int count = variantNode.Count;
            for (int i = 0; i < count; ++i)
            {
                SimpleJSON.JSONNode variantName = variantNode[i];
                if (null != variantName 
                    && null != variantName[VARIANT_FIELD_VALUE])
                {
                    _list.Add(variantName[VARIANT_FIELD_VALUE]);
                }
            }
        }
        
        return true;
    }
}


/// <summary>
/// Wraps one opened bundle in the manager's cache.
/// </summary>
public class LoadedAssetBundle
{
    public AssetBundle assetBundle;
    public int referencedCount;
    public UsingAssetData usingData;
    public string Name;

    public LoadedAssetBundle(string n, AssetBundle _asset_bundle)
    {
        Name = n;
        assetBundle = _asset_bundle;
        referencedCount = 1;
    }

    ~LoadedAssetBundle()
    {
        // Unity API는 메인 스레드에서만 호출 가능하므로 여기서는 언로드하지 않음 (Unload()를 명시적으로 호출할 것)
        assetBundle = null;
    }

    /// <summary>
    /// The null check makes repeated calls do nothing after the first. Unload(true) also destroys
    /// assets loaded from the bundle.
    /// </summary>
    public void Unload()
    {
        if(assetBundle != null)
        {
            assetBundle.Unload(true);
            assetBundle = null;
        }
    }
}

public class UsingAssetData
{
    public int refCount;
    public string assetBundleName;
    public LoadedAssetBundle loadedAssetBundle;

    public UsingAssetData()
    {
    }
}
