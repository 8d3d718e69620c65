/*
 * Shows a rune as a slot: background, icon, grade, name, a "+n" enchant level, and check, line
 * effect and new marks. Every Init, whether by row, by id, by RuneData or by reward package, calls
 * Clear first and then fills the widgets. It records the rune row, and the RuneData or abilities
 * when given, in public properties. Clear resets the data properties, isFixedRune, the icon and
 * the extra marks, but not the background, runeAbilityInfo or packageID.
 */
using UnityEngine;
using UnityEngine.UI;

using GDS_ClientDefine;

public partial class RuneSlotUI : MonoBehaviour
{
    public UIAssetIcon runeBGImage;
    public UIAssetIcon runeImage;
    public ActorGradeUI gradeUI;
    public LocalizeString nameText;
    public LocalizeString levelText;
    public GameObject checkObject;
    public GameObject lineEffectObject;
    public GameObject newImageObject;

    private GrayUI _grayUI;

    public RuneData runeData { get; set; }
    public GDS_Rune runeScript { get; set; }
    public RuneAbilityInfo runeAbilityInfo { get; set; }
    public int packageID { get; set; }
    public bool isFixedRune { get; set;}

    public void Init(GDS_Rune _script, string _bg_path)
    {
        Clear();

        // With a null row the slot stays cleared; otherwise the background path comes from the
        // caller, the level stays hidden and the random name is shown.
        if(_script != null)
        {
            runeScript = _script;
            SetRuneImage(_script.IconPath, _bg_path);
            SetGrade(_script.RuneGrade);
            SetEnhanceLevel(0);
            SetName(_script.InName, true);
        }     
    }

    public void Init(GDS_Rune _rune_script, int _enchant_level = 0, int _reward_count = 0)
    {
        Clear();

        if (null != _rune_script)
        {
            runeScript = _rune_script;

            // The background is chosen from the rune type, enchant level and base quality.
            SetRuneImage(_rune_script.IconPath, _rune_script.RuneType, _enchant_level, _rune_script.RuneBaseQuality);
            SetGrade(_rune_script.RuneGrade);
            SetEnhanceLevel(_enchant_level);
            SetName(_rune_script.InName);
        }
    }

    public void Init(RuneData _data)
    {
        Clear();

        // RuneData must carry its rune row, which is read directly here.
        if (null != _data)
        {
            runeData = _data;
            runeScript = _data.runeScript;

            SetRuneImage(_data.runeScript.IconPath, _data.runeScript.RuneType, _data.enchantLevel, _data.runeScript.RuneBaseQuality);
            SetGrade(_data.runeScript.RuneGrade);
            SetEnhanceLevel(_data.enchantLevel);
            SetName(_data.runeScript.InName);
        }
    }

    void SetEnhanceLevel(int _enchant_level)
    {
        // A level of zero or less keeps the text hidden, as Clear left it; a level of 3 becomes
        // the key "+3".
        if (null != levelText && 0 < _enchant_level)
        {
            UIMgr.SetActive(levelText.gameObject, true);

            levelText.SetLocaleKey("+" + _enchant_level.ToString());
        }
    }

    void SetGrade(int _grade)
    {
        if (null != gradeUI)
        {
            // The extra arguments are fixed at 0 and false for every rune.
            gradeUI.SetGrade(_grade, 0, false);
        }
    }
    
    void SetRuneImage(string _icon_path, GDE_RuneType _rune_type, int _enchant_level, GDE_RuneQualityType _quality_type)
    {
        string _bg_path = Helper_Rune.GetPathRuneSlotBGImage(_rune_type, _enchant_level, _quality_type);

        SetRuneImage(_icon_path, _bg_path);
    }

    void SetFixedRuneImage(string _icon_path, GDE_RuneQualityType _quality_type)
    {
        // The fixed background uses the quality together with a fixed 1.
        string _bg_path = Helper_Rune.GetPathFixedRuneSlotBGImage(_quality_type, 1);

        SetRuneImage(_icon_path, _bg_path);
    }

    void SetRuneImage(string _icon_path, string _bg_path)
    {
        if (null != runeBGImage)
        {
            runeBGImage.LoadImage(_bg_path);
        }

        if (null != runeImage)
        {
            runeImage.LoadImage(_icon_path);
        }
    }

    public void Clear()
    {
        // Every Init runs this first, so no earlier rune's data or marks remain.
        runeData = null;
        runeScript = null;

        isFixedRune = false;

        // Only the icon is unloaded; the background keeps its image until the next load replaces
        // it.
        if (null != runeImage)
        {
            runeImage.UnloadImage();
        }
        
        if (null != levelText)
        {
            levelText.gameObject.SetActive(false);
        }

        if (null != checkObject)
        {
            checkObject.SetActive(false);
        }

        if (null != lineEffectObject)
        {
            lineEffectObject.SetActive(false);
        }

        if( null != newImageObject)
        {
            newImageObject.SetActive(false);
        }
    }

    public void SetActiveCheckImage(bool _active)
    {
        if (null != checkObject)
        {
            UIMgr.SetActive(checkObject, _active);
        }
    }

    public void SetActiveLineEffect(bool _active)
    {
        if(null != lineEffectObject)
        {
            UIMgr.SetActive(lineEffectObject, _active);
        }
    }

    public void SetGrayUI(bool _active)
    {
        if(null == _grayUI)
        {
            // Looked up once and cached; without a GrayUI the call does nothing.
            _grayUI = GetComponent<GrayUI>();
        }

        if (null != _grayUI)
        {
            _grayUI.SetGrayMaterial(_active);
        }
    }

    /// <summary>
    /// A rune known by id, with its abilities (a reward).
    /// </summary>
    public void Init(int _rune_id, int _enchant_level, RuneAbilityInfo _abil_info, int _reward_count = 0)
    {
        Init(GameDataSheetManager.GetData<GDS_Rune>(_rune_id), _enchant_level, _reward_count);
        // Set after the inner Init, so it is stored even when the id has no row.
        runeAbilityInfo = _abil_info;
    }

    public void Init(int _rune_id, string _bg_path)
    {
        Init(GameDataSheetManager.GetData<GDS_Rune>(_rune_id), _bg_path);
    }

    /// <summary>
    /// A package reward: its first rune on the fixed rune background.
    /// </summary>
    public void InitFixedRune(int _package_id)
    {
        Clear();

        // The package id and fixed flag are set before the search, so they remain even when no
        // rune is found.
        packageID = _package_id;
        isFixedRune = true;

        GDS_ClientDefine.GDS_RewardPackage first = null;
        // The lowest ID among this package's rune rows wins (rows 7 and 4 give 4), so the pick
        // does not depend on the order in which DataList yields rows.
        foreach (GDS_ClientDefine.GDS_RewardPackage row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RewardPackageMgr>().DataList.Values)
        {
            if (row.PackageID == _package_id && Helper_Rune.IsRewardRune(row.RewardType) && (null == first || row.ID < first.ID))
                first = row;
        }

        GDS_Rune script = (null != first) ? GameDataSheetManager.GetData<GDS_Rune>(first.RewardID) : null;
        // With no rune row the slot stays cleared apart from those two fields.
        if (null == script)
            return;

        runeScript = script;
        // Unlike the other Init overloads, no enchant level is shown.
        SetFixedRuneImage(script.IconPath, script.RuneBaseQuality);
        SetGrade(script.RuneGrade);
        SetName(script.InName);
    }

    /// <summary>
    /// A random rune shows the random name instead of its own.
    /// </summary>
    void SetName(string _in_name, bool _is_random = false)
    {
        if (null != nameText)
        {
            nameText.SetLocaleKey(_is_random ? "ui_rune_random" : _in_name);
        }
    }
}
