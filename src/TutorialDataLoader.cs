/*
 * Builds the tutorial table from a JSON array in the tutorial asset bundle. Each array element
 * becomes one TutorialData, with its requirements and its task list read from nested objects.
 * Entries that fail validation are dropped. The kept entries are grouped by trigger type in file
 * order, and TutorialDataCount counts them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class TutorialDataLoader {
	
	#region TutorialData
	
	const string FILE_NAME = "TutorialData";
	const string DATA_ROOT = "Tutorial/TutorialData";

	static int _tutorialDataCount = 0;

	public static int TutorialDataCount { 
		get { return _tutorialDataCount; }
	}

	/// <summary>
	/// TutorialData 번들의 튜토리얼 목록 -> 발동 조건별 튜토리얼
	/// [ { "ID" : 2, "triggerType" : "Login", "RequierType" : { "Login" : "1" }, "taskList" : [ ... ], "TutorialSkip" : false } ]
	/// </summary>
	public static Dictionary< TutorialTriggerType, List<TutorialData> > Load()
	{
		Dictionary< TutorialTriggerType, List<TutorialData> > tutorialDatas = new Dictionary<TutorialTriggerType, List<TutorialData>>();
		// The count is reset, so after a call it holds only the entries kept by that call.
		_tutorialDataCount = 0;

		TextAsset asset = AssetBundleManager.Load( AssetBundlePath.TUTORIAL_DATA + "/" + FILE_NAME, typeof(TextAsset) ).asset as TextAsset;
		// If the asset is missing, an empty dictionary is returned and the count stays 0.
		if ( null == asset )
			return tutorialDatas;

		JSONNode root = JSON.Parse( asset.text );
		for ( int i = 0; i < root.Count; i++ )
		{
			JSONNode node = root[ i ];

			TutorialData data = new TutorialData();
			data.ID				= node[ "ID" ].AsInt;
			data.triggerType	= Helper_Tutorial.StringToTriggerType( node[ "triggerType" ] );
			data.RequierType	= getRequierDictionary( node[ "RequierType" ] );
			data.taskList		= getEventDictionary( node[ "taskList" ] );
			// TutorialSkip is set only when the field's text is exactly "true"; any other text,
			// such as "True", or a missing field gives false.
			data.TutorialSkip	= "true" == (string)node[ "TutorialSkip" ];

			// IsValidData rejects a None or End trigger, an empty requirement set and an empty
			// task list. Rejected entries are neither stored nor counted.
			if ( false == data.IsValidData() || HasSameRequireTutorialData( data, tutorialDatas ) )
				continue;

			// The first kept entry of a trigger type creates that type's list.
			if ( false == tutorialDatas.ContainsKey( data.triggerType ) )
				tutorialDatas.Add( data.triggerType, new List<TutorialData>() );

			tutorialDatas[ data.triggerType ].Add( data );
			++_tutorialDataCount;
		}

		return tutorialDatas;
	}

	static bool HasSameRequireTutorialData( TutorialData checkData, Dictionary< TutorialTriggerType, List<TutorialData> > getToturialDatas ) {
		
		return false;
	}

	/// <summary>
	/// 튜토리얼 최소유닛 생성
	/// </summary>
	/// <returns>The event dictionary.</returns>
	/// <param name="_node">Node.</param>
	static List< BaseTutorialTask > getEventDictionary( JSONNode _node )
	{
		// Each array element is an object, and each of its keys that names a valid task type with
		// a non-empty value adds one task. Tasks are added in element order, then in key order.
		List< BaseTutorialTask> eventDictionaty = new List<BaseTutorialTask>();
		eventDictionaty.Clear ();

		//단일 일 경우.
		//[ {	"type" : "Tutorial_HighLight_Menu_..",	"path" : " / LobbyUI / LeftUI / ...." }	]
		//복합 일 경우.
		//[ {	"type" 		: "Tutorial_HighLight_Menu_..", "path" 		: "/LobbyUI / LeftUI / ...."},
		//	{	"text_key"  : "ft_ui_you_editteam_tuto",	"sound_key" : "",		"text_position" : "middle" }	]

		if( null != _node )
		{
			for (int i = 0; i < _node.Count; i++)
			{
				JSONClass node = _node[ i ].AsObject;
				ArrayList keysList = node.GetKeys();
				
				for (int j = 0; j < keysList.Count; j++)
				{
					var key   = keysList[ j ].ToString();
					var eType = Helper_Tutorial.StringToTaskType( key );					

					// Only keys that name a task type make a task.
					if (Helper_Tutorial.IsValidType(eType))
					{
						// The value is read by position j, so this relies on GetKeys listing keys
						// in the same order as the object's indexes.
						var value = node[ j ].Value;

						if( string.IsNullOrEmpty( value ) == false ) {


							BaseTutorialTask task = Helper_Tutorial.CreateTask(eType, value);
							// CreateTask may return null for a type it does not build; such keys
							// add nothing.
							if ( task != null ) {
								eventDictionaty.Add(task);
							}

						}
					}
				}
			}

		}

		return eventDictionaty;
	}

	/// <summary>
	/// JsonData -> Dictionary
	/// </summary>
	/// <returns>The requier dictionary.</returns>
	/// <param name="_node">Node.</param>
	static Dictionary< TutorialRequierType, string> getRequierDictionary( JSONNode _node )
	{
		// A null node gives a null dictionary, which IsValidData then rejects.
		Dictionary< TutorialRequierType, string> eventDictionaty = null;

		if( null != _node ) 
		{
			eventDictionaty = new Dictionary<TutorialRequierType, string>();
			
			var keys = _node.AsObject.GetKeys();
			for ( int i = 0; i < keys.Count; i++ )
			{
				var key    = keys[i].ToString();
				var value  = _node[ key ].Value;
				
				// Keys with empty values are dropped. For example, {"Login":""} yields an empty
				// dictionary, and the entry is rejected.
				if ( string.IsNullOrEmpty( value ) == false )
				{
					var eType = Helper_Tutorial.StringToRequierType( key );
					// Dictionary.Add throws if two keys map to the same requirement type.
					eventDictionaty.Add( eType, value );
				}
			}	
		}

		return eventDictionaty;
	}

	#endregion TutorialData
}
