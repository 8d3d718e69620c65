using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GDS_ClientReader;

/// <summary>
/// Owns one reader of every data sheet (GDS_&lt;Sheet&gt;Mgr) and fills them from the GameBinData
/// bundle, where sheet &lt;Sheet&gt; is the TextAsset of the same name. A sheet the bundle lacks stays
/// empty. Rows are handed out by reader type or, for int keyed sheets, by row type and id.
/// </summary>
public static class GameDataSheetManager
{
	private static Dictionary<Type, GDS_ManagerReader> _readers = new Dictionary<Type, GDS_ManagerReader>();
	private static Dictionary<Type, IDictionary> _rows = new Dictionary<Type, IDictionary>();

	public static bool isLoaded { get; private set; }

	/// <summary>
	/// Loads every sheet from the GameBinData bundle. Calling it again drops what was loaded before.
	/// </summary>
	public static void LoadAll()
	{
		AssetBundle bundle = AssetBundle.LoadFromFile(AssetBundlePath.GetPath(AssetBundleType.GameBinData));

		LoadAll(delegate (string _sheet_name)
		{
			TextAsset asset = (null != bundle) ? bundle.LoadAsset(_sheet_name) as TextAsset : null;
			return (null != asset) ? asset.bytes : null;
		});

		if (null != bundle)
		{
			bundle.Unload(false);
		}
	}

	/// <summary>
	/// Creates every reader and hands it the bytes that _get_sheet returns for its sheet name (null
	/// for none) through LoadDataFromMemory.
	/// </summary>
	public static void LoadAll(Func<string, byte[]> _get_sheet)
	{
		_readers.Clear();
		_rows.Clear();
		isLoaded = false;

		foreach (Type type in typeof(GDS_ManagerReader).Assembly.GetTypes())
		{
			if (false == type.IsSubclassOf(typeof(GDS_ManagerReader)))
			{
				continue;
			}

			GDS_ManagerReader reader = (GDS_ManagerReader)Activator.CreateInstance(type);

			// GDS_ActorMgr reads the sheet "Actor".
			byte[] bytes = _get_sheet(type.Name.Substring(4, type.Name.Length - 7));
			if (null != bytes)
			{
				reader.LoadDataFromMemory(bytes);
			}

			_readers.Add(type, reader);

			IDictionary dataList = (IDictionary)type.GetField("DataList").GetValue(reader);
			_rows[dataList.GetType().GetGenericArguments()[1]] = dataList;
		}

		isLoaded = true;
	}

	public static T GetReader<T>() where T : GDS_ManagerReader
	{
		return (T)_readers[typeof(T)];
	}

	/// <summary>
	/// The row of the given key, or null when its sheet holds none.
	/// </summary>
	public static T GetData<T>(object _key) where T : class
	{
		return _rows[typeof(T)][_key] as T;
	}
}
