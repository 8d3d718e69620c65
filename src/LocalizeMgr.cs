using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

/// <summary>
/// Text of the current language. Its table (LocalizeDataLoader, the file named after the
/// LanguageType) maps keys to text in which commands sit in braces: {param N} puts the N-th
/// parameter, {key K} the text of key K, {kr A B} the particle A after a syllable without a final
/// consonant and B after one with it, {enter} a line break, {outline RRGGBB} an outline on the label
/// and {text T} the text T. The rest is plain text. A key the table lacks shows as the key itself.
/// </summary>
public static class LocalizeMgr
{
	public enum FontSymbol
	{
		Normal,
		Bold,
		Title,
		Number,
	}

	/// <summary>
	/// Raised when the language changes, for LocalizeString labels to refresh.
	/// </summary>
	public static event Action OnChangeEvent;

	public static LanguageType languageType { get; private set; }

	private static List<Dictionary<string, string>> _table;
	private static Dictionary<string, List<LocalizeCmd>> _cmdList = new Dictionary<string, List<LocalizeCmd>>();
	private static Font[] _fonts = new Font[4];

	static LocalizeMgr()
	{
		languageType = LanguageType.Unknown;
	}

	/// <summary>
	/// Loads the table and the fonts of the language (fonts "English_Bold" and so on in the Font
	/// bundle); OnChangeEvent is raised only with _send_event.
	/// </summary>
	public static void ChangeLanguage(LanguageType _language, bool _send_event)
	{
		languageType = _language;
		_table = LocalizeDataLoader.Load(_language.ToString());
		_cmdList.Clear();

		AssetBundle bundle = AssetBundle.LoadFromFile(AssetBundlePath.GetPath(AssetBundleType.Font));
		for (int i = 0; i < _fonts.Length; ++i)
		{
			_fonts[i] = (null != bundle) ? bundle.LoadAsset(_language.ToString() + "_" + ((FontSymbol)i).ToString(), typeof(Font)) as Font : null;
		}
		if (null != bundle)
		{
			bundle.Unload(false);
		}

		if (_send_event && null != OnChangeEvent)
		{
			OnChangeEvent();
		}
	}

	public static string GetLocalizeString(string _key, params string[] _params)
	{
		StringBuilder sb = new StringBuilder();
		foreach (LocalizeCmd cmd in GetCmdList(_key))
		{
			cmd.Execute_AppendString(sb, _params);
		}
		return sb.ToString();
	}

	/// <summary>
	/// The parsed text of a key, kept until the language changes.
	/// </summary>
	public static List<LocalizeCmd> GetCmdList(string _key)
	{
		List<LocalizeCmd> cmdList;
		if (false == _cmdList.TryGetValue(_key, out cmdList))
		{
			string text = FindText(_key);
			cmdList = (null != text) ? Parse(text) : new List<LocalizeCmd> { new LocalizeCmd_Text(_key) };
			_cmdList.Add(_key, cmdList);
		}
		return cmdList;
	}

	/// <summary>
	/// The font of a symbol in the current language, or null.
	/// </summary>
	public static Font GetFont(FontSymbol _symbol)
	{
		return _fonts[(int)_symbol];
	}

	private static string FindText(string _key)
	{
		if (null != _table)
		{
			string text;
			foreach (Dictionary<string, string> block in _table)
			{
				if (block.TryGetValue(_key, out text))
				{
					return text;
				}
			}
		}
		return null;
	}

	private static List<LocalizeCmd> Parse(string _text)
	{
		List<LocalizeCmd> cmdList = new List<LocalizeCmd>();

		int pos = 0;
		while (pos < _text.Length)
		{
			int open = _text.IndexOf('{', pos);
			int close = (open < 0) ? -1 : _text.IndexOf('}', open);
			if (close < 0)
			{
				cmdList.Add(new LocalizeCmd_Text(_text.Substring(pos)));
				break;
			}

			if (open > pos)
			{
				cmdList.Add(new LocalizeCmd_Text(_text.Substring(pos, open - pos)));
			}
			cmdList.Add(CreateCmd(_text.Substring(open, close - open + 1)));
			pos = close + 1;
		}

		return cmdList;
	}

	/// <summary>
	/// A command it can't read stays in the text as written.
	/// </summary>
	private static LocalizeCmd CreateCmd(string _cmd)
	{
		string[] words = _cmd.Substring(1, _cmd.Length - 2).Split(new char[] { ' ' }, 2);
		string arg = (words.Length > 1) ? words[1] : string.Empty;
		int paramID;

		switch (words[0])
		{
		case "text": return new LocalizeCmd_Text(arg);
		case "key": return new LocalizeCmd_Key(arg);
		case "enter": return new LocalizeCmd_Enter();
		case "param":
			if (int.TryParse(arg, out paramID))
			{
				return new LocalizeCmd_Param(paramID);
			}
			break;
		case "kr":
			string[] particles = arg.Split(' ');
			if (particles.Length == 2)
			{
				return new LocalizeCmd_Kr(particles[0], particles[1]);
			}
			break;
		case "outline":
			int rgb;
			if (arg.Length == 6 && int.TryParse(arg, System.Globalization.NumberStyles.HexNumber, null, out rgb))
			{
				return new LocalizeCmd_Outline(new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f));
			}
			break;
		}

		return new LocalizeCmd_Text(_cmd);
	}
}
