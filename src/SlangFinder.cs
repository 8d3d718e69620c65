/*
 * Masks listed words in a string with asterisks. Awake loads a line-per-word text resource into a
 * map from first character to word list, plus a map from word length to a run of asterisks.
 * Replace walks the input one position at a time: at each position it emits asterisks for the
 * first listed word that starts there, or copies a single character otherwise. Scratch fields are
 * shared between calls and are reset as Replace runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;


// 비속어 치환
public class SlangFinder : MonoBehaviour {

	// 첫글짜 -> 단어군
	private Dictionary<string, List<string>> filterDB = new Dictionary<string, List<string>>();

	private Dictionary<int, string> astarDic = new Dictionary<int, string>();

	private string _temp_input			= string.Empty;
	private string _temp_first_word		= string.Empty;
	private string _temp_astar			= string.Empty;

	private StringBuilder _temp_result	= new StringBuilder();

	/// <summary>
	/// Two-character line endings come first in the alternation so a CRLF splits once; any empty
	/// pieces are dropped by AddFilter.
	/// </summary>
	private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";


	private void Awake() {
		InitExceptStrings();
	}

	private void Start() {
		Replace("욕테스트합니다씨발병신새끼야죄송합니다");

		Replace("욕테 스트 합니다 씨발병 신새끼야 죄송합 니다");

		Replace("욕발병신 새끼다");
		Replace("씨발새끼");
		Replace("씨발 새끼");
	}

	private void InitExceptStrings() {
		// 제외 문장
		filterDB.Clear();

		TextAsset ta = Resources.Load<TextAsset>("Localize_except.csv");
		if(null == ta) {
			return;
		}
		
		string[] btexts = Regex.Split(ta.text, LINE_SPLIT_RE);
		
		Resources.UnloadAsset(ta);

		if(btexts == null)
			return;
		
		for(int i = 0, length = btexts.Length;i < length;i++) {
			AddFilter(ref btexts[i]);
		}
	}

	private void AddFilter(ref string slang) {
		if(string.IsNullOrEmpty(slang) == true) {
			return;
		}

		// Dictionary 가 아닌 일반적인 첫글짜로 접근하면 time 상승
		_temp_first_word = slang.Substring(0, 1);

		List<string> contentList = null;
		if(filterDB.TryGetValue(_temp_first_word, out contentList) == false) {
			contentList = new List<string>();
			filterDB.Add(_temp_first_word, contentList);
		}

		// A duplicate line is kept once, and each word length gets its asterisk string once.
		if(contentList.Contains(slang) == false) {
			contentList.Add(slang);
		}

		//addtional astarDic
		if( ! astarDic.ContainsKey( slang.Length) ) {
			astarDic.Add( slang.Length, AddAstar( slang.Length ) );
		}
	}

	private string AddAstar(int length) {
		string astar = string.Empty;
		for(int i=0; i<length; i++) {
			astar += "*";
		}
		return astar;
	}

	//return nonProfanityString
	private string Replace(string slang) {
		if(string.IsNullOrEmpty(slang) == true) {
			return string.Empty;
		}

		_temp_result.Remove(0, _temp_result.Length);

		int index = 0;
		int temp_index = 0;
		bool isMatched = false;

		int slangLength = slang.Length;
		while(index < slangLength) {
			_temp_input = slang.Substring(index, slangLength - index);	

			_temp_first_word = _temp_input.Substring(0, 1);
			_temp_astar.Remove(0, _temp_astar.Length);

			//아애와 같은 한글의 특수성을 고려하여..ㅡㅡ;
			temp_index = 1;
			isMatched = false;

			List<string> contentList = null;
			if(filterDB.TryGetValue(_temp_first_word, out contentList)) {
				for(int i=0, length=contentList.Count; i<length; i++) {
					// The first word in list order that matches wins, not the longest: with "ab"
					// listed before "abc", the input "abcd" yields "**" and continues at "c",
					// giving "**cd".
					if(_temp_input.StartsWith(contentList[i], System.StringComparison.Ordinal)) {
						astarDic.TryGetValue(contentList[i].Length, out _temp_astar);
						_temp_input.Replace(contentList[i], _temp_astar);

						temp_index = contentList[i].Length;
						isMatched = true;
						break;
					}
				}
			}

			_temp_result.Append(isMatched ? _temp_astar : _temp_first_word);
			// A match advances by the word's length and a miss by one character, so the loop ends
			// after the last character.
			index += temp_index;
		}

		_temp_first_word = string.Empty;

		if(Debug.isDebugBuild && ! slang.Equals(_temp_result.ToString())) {
			Debug.LogFormat("{0} => {1}", slang, _temp_result);
		}

		return _temp_result.ToString();
	}
}
