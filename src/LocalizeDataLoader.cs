/*
 * Reads a localize table from the Localize asset bundle as a list of string dictionaries. The
 * binary layout is an Int32 block count, then for each block an Int32 word count followed by that
 * many key and text pairs. Strings use BinaryReader's length-prefixed format.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public partial class LocalizeDataLoader
{
	public static List< Dictionary<string, string> > Load( string file_name )
	{
		// A missing bundle or file returns null, which is distinct from an empty list.
		TextAsset txtAsset = GetTextAsset( file_name );
		if ( txtAsset == null )
		{
			return null;
		}

		List< Dictionary<string, string> > result = new List<Dictionary<string, string>>();
		
		BinaryReader binary = new BinaryReader( new MemoryStream( txtAsset.bytes ) );
		try
		{
			int blockCount = binary.ReadInt32();
			
			for ( int i = 0; i < blockCount; ++ i )
			{
				Dictionary<string, string> blockDic = new Dictionary<string, string>();
				result.Add( blockDic );
				
				int wordCount = binary.ReadInt32();
				for ( int j = 0; j < wordCount; j++ )
				{
					string key = binary.ReadString();
					string text = binary.ReadString();
					
					// A duplicate key within a block throws, and so does truncated data. Either
					// way the exception is caught and logged, and the blocks read so far are
					// returned, the last one possibly partial.
					blockDic.Add( key, text );
				}
			}
		}
		catch( Exception ex )
		{
			Debug.LogFormat( "LocalizeDataLoader load_file='{0}', error='{1}'", file_name, ex.ToString() );
		}
		
		binary.Close();
		
		return result;
	}

	/// <summary>
	/// The table file from the Localize bundle, or null when the bundle or the file is missing.
	/// </summary>
	private static TextAsset GetTextAsset( string file_name )
	{
		AssetBundle bundle = AssetBundle.LoadFromFile( AssetBundlePath.GetPath( AssetBundleType.Localize ) );
		if ( null == bundle )
		{
			return null;
		}

		TextAsset txtAsset = bundle.LoadAsset( file_name ) as TextAsset;
		// Unload(false) frees the bundle but keeps the assets already loaded, so the returned
		// TextAsset stays usable.
		bundle.Unload( false );
		return txtAsset;
	}
}
