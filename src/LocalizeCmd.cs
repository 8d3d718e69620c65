/*
 * Defines the commands a localized string is built from. Each command appends its piece to a
 * StringBuilder and may also change the target UI Text. Plain text, numbered parameters, nested
 * keys, Korean particle choice and line breaks append text, while the outline command only adds or
 * recolors an Outline component. LocalizeString.RefreshLabel runs both methods of every command in
 * order, so a command sees whatever earlier commands appended.
 */
using System.Text;
using UnityEngine;

public abstract class LocalizeCmd
{
	public abstract void Execute_AppendString( StringBuilder _sb, params string[] _arg );
	public abstract void Execute_ComponentExtend( UnityEngine.UI.Text _target );

	protected LocalizeCmd( LocalizeCmdType _cmd_type )
	{
		cmdType = _cmd_type;
	}

	public LocalizeCmdType cmdType { get; private set; }
}

//--------------------------------------------
public class LocalizeCmd_Text : LocalizeCmd
{
	public string text;

	public LocalizeCmd_Text( string _text ) :
		base( LocalizeCmdType.text )
	{
		text = _text;
	}

	public override void Execute_AppendString( StringBuilder _sb, params string[] _arg )
	{
		_sb.Append( text );
	}

	public override void Execute_ComponentExtend( UnityEngine.UI.Text _target )
	{}

}

//--------------------------------------------
public class LocalizeCmd_Param : LocalizeCmd
{
	public int paramID;

	public LocalizeCmd_Param( int _param_id) :
		base( LocalizeCmdType.param )
	{
		paramID = _param_id;
	}

	public override void Execute_AppendString( StringBuilder _sb, params string[] _arg )
	{
		// Parameters are numbered from 1: paramID 1 reads _arg[0].
		int index = paramID - 1;

		if ( _arg != null )
		{
			int count = _arg.Length;

			if ( index >= 0 && index < count )
			{
				// A null or empty argument appends nothing.
				string appendText = string.IsNullOrEmpty( _arg[index] ) ? string.Empty : _arg[index];
				_sb.Append( appendText );
				return;
			}
		}

		// A null _arg or an index out of range writes a visible marker instead. For example,
		// paramID 3 with two arguments gives "paramError=3".
		_sb.Append( "paramError=" + (index+1).ToString() );
	}

	public override void Execute_ComponentExtend( UnityEngine.UI.Text _target )
	{}
}

//--------------------------------------------
public partial class LocalizeCmd_Key : LocalizeCmd
{
	public string key;

	public LocalizeCmd_Key( string _key ) :
		base( LocalizeCmdType.key )
	{
		key = _key;
	}

	/// <summary>
	/// Appends the text of the key, filled with the same parameters.
	/// </summary>
	public override void Execute_AppendString( StringBuilder _sb, params string[] _arg )
	{
		_sb.Append( LocalizeMgr.GetLocalizeString( key, _arg ) );
	}

	public override void Execute_ComponentExtend( UnityEngine.UI.Text _target )
	{}
}

//--------------------------------------------
public class LocalizeCmd_Kr : LocalizeCmd
{
	public string param1;
	public string param2;

	public LocalizeCmd_Kr( string _param1, string _param2 ) :
		base( LocalizeCmdType.kr )
	{
		param1 = _param1;
		param2 = _param2;
	}

	public override void Execute_AppendString( StringBuilder _sb, params string[] _arg )
	{
		// Chooses between two particle forms by the last character already appended: param2 after
		// a syllable with a final consonant other than ㄹ, param1 otherwise. An empty builder
		// appends neither.
		if ( _sb.Length > 0 )
		{
			string lastChar = _sb.ToString();
			lastChar = lastChar.Substring( lastChar.Length - 1, 1 );
			
			char[] c = lastChar.ToCharArray();

			if ( hasJongSung( c[0] ) )
			{
				_sb.Append( param2 );
			}
			else
			{
				_sb.Append( param1 );
			}
		}
	}

	public override void Execute_ComponentExtend( UnityEngine.UI.Text _target )
	{}

	//--------------------------------------------
	//--------------------------------------------
	public static bool hasJongSung( char charData )
	{
		// Precomposed Hangul syllables from U+AC00 to U+D7A3 are laid out with 28 final-consonant
		// slots per vowel, where index 0 means no final consonant.
		if ( charData >= '가' && charData <= '힣' )
		{
			int uniVal = charData - '가';	/* 0xac00 */         /* Get Unicode */
			// For example, U+AC01 gives 1 % 28 = 1, a final consonant, so the method returns true;
			// U+AC00 gives 0 and returns false.
			int lastConsonant = uniVal % 28;

			if ( lastConsonant > 0 )
			{
				if ( 8 == lastConsonant )	// 종성 ㄹ일 경우
				{
					// 'ㄹ'은 예외 취급
					return false;
				}
				else
				{
					return true;
				}
			}
			return false; //단독 음절
		}
		return false; //한글이 아님
	}
}

//--------------------------------------------
public class LocalizeCmd_Enter : LocalizeCmd
{
	public LocalizeCmd_Enter() :
		base( LocalizeCmdType.enter )
	{
	}

	public override void Execute_AppendString( StringBuilder _sb, params string[] _arg )
	{
		_sb.Append( "\n" );
	}

	public override void Execute_ComponentExtend( UnityEngine.UI.Text _target )
	{}
}

//--------------------------------------------
public class LocalizeCmd_Outline : LocalizeCmd
{
	public Color outlineColor;

	public LocalizeCmd_Outline( Color _color ) :
		base( LocalizeCmdType.outline )
	{
		outlineColor = _color;
	}

	public override void Execute_AppendString( StringBuilder _sb, params string[] _arg )
	{}

	public override void Execute_ComponentExtend( UnityEngine.UI.Text _target )
	{
		// Reuses an existing Outline or adds one, so running the command again only changes the
		// color.
		UnityEngine.UI.Outline lt = _target.GetComponent<UnityEngine.UI.Outline>();
		if ( null == lt )
		{
			lt = _target.gameObject.AddComponent<UnityEngine.UI.Outline>();
		}

		if ( null != lt )
		{
			lt.effectColor = outlineColor;
		}
	}	
}
