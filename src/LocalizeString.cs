/*
 * Fills a sibling UI Text from a localize key and its parameters. SetLocaleKey and SetParam store
 * the key and a parameter list and rebuild the text at once. SetCustomText writes raw text and
 * clears the key, so later refreshes leave that text alone. RefreshLocale swaps in the font for
 * fontSymbolType and rebuilds; it runs at Start and, when isReceiveChangeLocalizeEvent is set, on
 * every LocalizeMgr change event while the component is enabled.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(UnityEngine.UI.Text))]
[AddComponentMenu("M3/LocalizeString")]
public partial class LocalizeString : MonoBehaviour 
{
	public UnityEngine.UI.Text localizeTarget { get; private set; }

	public LocalizeMgr.FontSymbol fontSymbolType;

	public string key;
	public List<string> paramList;
	public bool isReceiveChangeLocalizeEvent;

	public void SetLocaleKey( string _new_key, params string[] _params )
	{
		InitLocalizeTarget();

		key = _new_key;

		SetParam( _params );
	}

	public void SetCustomText( string _text )
	{
		InitLocalizeTarget();

		key = string.Empty;

		if ( paramList != null )
		{
			paramList.Clear();
			paramList = null;
		}

		if ( null != localizeTarget )
		{
			localizeTarget.text = _text;
		}
	}

	public void SetParam( params string[] _params )
	{
		// A call with no params drops the list, so the label is built with null arguments and any
		// parameter command prints its error marker.
		if ( _params.Length > 0 )
		{
			if ( paramList == null )
			{
				paramList = new List<string>();
			}

			if ( paramList != null )
			{
				int paramCount = _params.Length;

				// The same count overwrites the list in place; a different count rebuilds it.
				if ( paramList.Count == paramCount )
				{
					for ( int i = 0; i < paramCount; ++ i )
					{
						paramList[ i ] = _params[ i ];
					}
				}
				else
				{
					paramList.Clear();
					for ( int i = 0; i < paramCount; ++ i )
					{
						paramList.Add( _params[ i ] );
					}
				}
			}
		}
		else if ( paramList != null )
		{
			paramList.Clear();
			paramList = null;
		}

		RefreshLabel();
	}

	public void RefreshLocale()
	{
		RefreshFont();
		RefreshLabel();
	}

	/// <summary>
	/// Writes the key's text with the parameters into the label. Without a key the label keeps
	/// its text.
	/// </summary>
	public void RefreshLabel()
	{
		InitLocalizeTarget();

		if ( null == localizeTarget || string.IsNullOrEmpty( key ) )
		{
			return;
		}

		string[] _params = ( paramList != null ) ? paramList.ToArray() : null;
		StringBuilder sb = new StringBuilder();

		foreach ( LocalizeCmd cmd in LocalizeMgr.GetCmdList( key ) )
		{
			cmd.Execute_AppendString( sb, _params );
			// Each command also runs against the Text component, so an outline command in the key
			// adds or recolors an Outline.
			cmd.Execute_ComponentExtend( localizeTarget );
		}

		localizeTarget.text = sb.ToString();
	}

	/// <summary>
	/// A symbol whose font the language lacks keeps the label's font.
	/// </summary>
	public void RefreshFont()
	{
		InitLocalizeTarget();

		Font font = LocalizeMgr.GetFont( fontSymbolType );
		if ( null != localizeTarget && null != font )
		{
			localizeTarget.font = font;
		}
	}

	//-----------------------------
	private void InitLocalizeTarget()
	{
		// The lazy lookup lets the public setters work even if they run before Awake.
		if ( null == localizeTarget )
		{
			localizeTarget = GetComponent<UnityEngine.UI.Text>();
		}
	}

	//-----------------------------
	private void OnEnable()
	{
		// The subscription lasts only while the component is enabled, and the same flag guards the
		// matching unsubscribe in OnDisable.
		if ( isReceiveChangeLocalizeEvent )
		{
			LocalizeMgr.OnChangeEvent += OnChangedLocale;
		}
	}

	private void OnDisable()
	{
		if ( isReceiveChangeLocalizeEvent )
		{
			LocalizeMgr.OnChangeEvent -= OnChangedLocale;
		}
	}

	private void Awake()
	{
		useGUILayout = false;

		InitLocalizeTarget();
	}

	private void Start()
	{
		RefreshLocale();
	}

	//-----------------------------
	private void OnChangedLocale()
	{
		RefreshLocale();
	}
}
