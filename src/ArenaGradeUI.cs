using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 투기장 계급을 나타내는 UI의 공용 관리 UI
/// </summary>
public class ArenaGradeUI : MonoBehaviour
{
	public Image gradeMark;				// 계급의 마크를 나타내는 이미지
	public Image gradeBG;				// 계급의 배경색을 나타내기 위한 이미지
	public Text textName;				// 계급의 이름
	public ActorGradeUI starGrade;		// 계급별 별 표시 UI
	public Text textScore;				// 계급 변경 점수
	
	public List<ArenaGradeData> gradeList;
	
	/// <summary>
	/// 투기장 계급 : 계급 시트의 이름과 별 개수로 표시
	/// </summary>
	public void SetGrade(int _grade, int _score = 0)
	{
		GDS_ClientDefine.GDS_ArenaGrade script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(_grade);
		if (null != script)
		{
			SetGrade(_grade, script.InName, script.GradeStar, _score);
		}
	}

	/// <summary>
	/// 투기장 계급 이름 (계급 시트의 이름 키를 번역한 것, 없는 계급은 빈 문자열).
	/// </summary>
	public static string GetGradeName(int _grade)
	{
		GDS_ClientDefine.GDS_ArenaGrade script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(_grade);
		return (null != script) ? LocalizeMgr.GetLocalizeString(script.InName) : string.Empty;
	}

	/// <summary>
	/// 길드전 계급 : 길드전 계급 시트의 이름과 별 개수로 표시
	/// </summary>
	public void SetGrade_Guild(int _grade)
	{
		GDS_ClientDefine.GDS_GuildWarGrade script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_GuildWarGrade>(_grade);
		if (null != script)
		{
			SetGrade(_grade, script.InName, script.GradeStar, 0);
		}
	}

	private void SetGrade(int _grade, string _inName, int _grade_start, int _score)
	{
		// The name picks the image entry; _grade is used only in the error log.
		int index = GetGradeImageIndex(_inName);
		
		if (null != gradeList)
		{
			int maxCount = gradeList.Count;
			
			if (0 <= index && index < maxCount)
			{
				if (null != gradeMark)
				{
					gradeMark.enabled = true;
					gradeMark.sprite = gradeList[index].gradeSprite;
				}

				if (null != gradeBG)
				{
					gradeBG.color = gradeList[index].tintColor;
				}

				if (null != textName)
				{
					textName.color = gradeList[index].tintColor;
				}
			}
			else
			{
				// An unknown name maps to index 0 and does not reach this branch; only a list
				// shorter than the index does.
				if (UnityEngine.Debug.isDebugBuild)
				{
					Debug.LogError("invalid ArenaGrade=" + _grade);
				}
			}
		}

		if (null != starGrade)
		{
			starGrade.StarType = StarType.Arena;

			// Only indices 1 to 4 pass a star count; beginner (0) and champion (5) pass 0.
			int grade_star = (0 < index && index < 5) ? index : 0;
			starGrade.SetGrade(_grade_start, grade_star, false);
		}

		if (null != textScore)
		{
			textScore.text = _score.ToString();
		}
	}

	/// <summary>
	/// Subgrades 1 to 3 of a tier share one image; any unlisted name falls back to the beginner
	/// image, 0.
	/// </summary>
	public int GetGradeImageIndex(string _inName)
	{
		switch (_inName)
		{
		case "arena_beginer":
			return 0;
		case "arena_bronze_1":
		case "arena_bronze_2":
		case "arena_bronze_3":
			return 1;
		case "arena_silver_1":
		case "arena_silver_2":
		case "arena_silver_3":
			return 2;
		case "arena_gold_1":
		case "arena_gold_2":
		case "arena_gold_3":
			return 3;
		case "arena_platinum_1":
		case "arena_platinum_2":
		case "arena_platinum_3":
			return 4;
		case "arena_champion":
			return 5;
		default:
			return 0;
		}
	}
}
