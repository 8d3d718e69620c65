/*
 * Draws one defense tower slot: the tower or tent picture through GuildSiegeTowerUI and, unless
 * the slot is alpha, the defender's icon, level and name, HP bar and arena grade. One Init takes a
 * defender in a match with its match serial and HP. The other takes player data with match serial
 * 0 and full HP. The stored match and account serials are what OnClickTower sends to ask for the
 * tower log. The protected setters are shared with subclasses such as the condition list row.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSiegeDefenseTowerIcon : MonoBehaviour 
{
    public GuildSiegeTowerUI towerUI;
    public UIAssetIcon actorIcon;
    public Image hpbarImage;
    public Sprite hpSprite25under;
    public Sprite hpSprite50under;
    public Sprite hpSprite;
    public Text levelNameText;
    public Text percentText;
    public ArenaGradeUI arenaGrade;
    public GameObject deadObj;
    protected ulong matchSerial;
    protected ulong accountSerial;
    private bool isGlobalShowWinBonus = true;
    /// <summary>
    /// Cached on first use by SetActiveDead.
    /// </summary>
    private GrayUI _grayUI;

    public void Init(int _index, ulong _match_serial
        , GWarDefensePlayerInfo _info, bool _is_my, bool _is_alpha)
    {
        matchSerial = _match_serial;
        // With no defender info the tower is drawn at 0 HP, which GuildSiegeTowerType renders with
        // the broken sprite.
        float hp = (null != _info) ? _info.hpPercent : 0;
        SetTowerUI(_index, hp, _is_my, _is_alpha);

        bool _is_show_name = !_is_alpha;
        if (null != levelNameText)
        {
            // The parent of the level text is toggled, so the whole name block hides in alpha
            // mode.
            UIMgr.SetActive(levelNameText.transform.parent.gameObject, _is_show_name);
        }
        if (_is_show_name && null != _info)
        {
            accountSerial = _info.accountSerial;
            SetLevelAndName(_info);
            SetActorIcon(_info.heroID);
            SetHpBar(_info.hpPercent);
            SetArenaGrade(_info.arenaGrade);
        }
    }
    /// <summary>
    /// Match serial is 0 and HP is fixed at 100, so the full sprite shows and the dead mark stays
    /// hidden.
    /// </summary>
    public void Init(int _index, GWarPlayerCL _player_data, bool _is_my, bool _is_alpha)
    {
        matchSerial = 0;
        SetTowerUI(_index, 100f, _is_my, _is_alpha);

        bool _is_show_name = !_is_alpha;
        if (null != levelNameText)
        {
            UIMgr.SetActive(levelNameText.transform.parent.gameObject, _is_show_name);
        }
        if (_is_show_name && null != _player_data)
        {
            accountSerial = _player_data.accountSerial;
            SetActorIcon(_player_data.heroID);
            SetHpBar(100f);
            SetLevelAndName(_player_data.level, _player_data.nickName);
            SetArenaGrade(_player_data.arenaGrade);
        }
    }
    /// <summary>
    /// A touched tower with a defender asks for its log.
    /// </summary>
    public void OnClickTower()
    {
        // accountSerial stays 0 on a fresh icon until an Init shows a defender, so an empty tower
        // sends no request.
        if (0 < accountSerial)
        {
            GuildWarMgr.Instance.TryGWarTowerLog(matchSerial, accountSerial);
        }
    }

    protected void SetActorIcon(int _hero_id)
    {
        if (null != actorIcon)
        {
            actorIcon.LoadActorIcon(_hero_id, false);
        }
    }

    protected void SetLevelAndName(int _level, string _nick_name)
    {
        if (null != levelNameText)
        {
            levelNameText.text = string.Format("Lv.{0} {1}", _level, _nick_name);
        }
    }

    protected void SetLevelAndName(GWarPlayerInfo _info)
    {
        SetLevelAndName(_info.accountLevel, _info.nickName);
    }

    protected void SetTowerUI(int _index, float _percent, bool _is_blue, bool _is_alpha)
    {
        if (null != towerUI)
        {
            towerUI.Init(_index, _percent, _is_blue, _is_alpha);
        }
    }
    protected void SetHpBar(float _percent)
    {
        if (null != hpbarImage)
        {
            Sprite sprite = GetSprite(_percent);
            if (null != sprite)
            {
                hpbarImage.sprite = sprite;
            }
            // _percent runs from 0 to 100: 37.5 gives fillAmount 0.375 and the text "37.50".
            hpbarImage.fillAmount = (_percent * 0.01f);
        }
        if (null != percentText)
        {
            percentText.text = _percent.ToString("0.00");
        }
        SetActiveDead(_percent);
    }
    protected void SetActiveDead(float _percent)
    {
        // At 0 or below, deadObj shows and the object is grayed if it has a GrayUI; above 0, both
        // are undone.
        bool active = (_percent <= 0f);
        UIMgr.SetActive(deadObj, active);

        // The GrayUI lookup is cached once found; if the component is missing, the lookup repeats
        // on each call.
        if (null == _grayUI)
        {
            _grayUI = GetComponent<GrayUI>();
        }

        if (null != _grayUI)
        {
            _grayUI.SetGrayMaterial(active);
        }
    }
    private void SetArenaGrade(int _grade)
    {
        if (null != arenaGrade)
        {
            arenaGrade.SetGrade(_grade, 0);
        }
    }
    /// <summary>
    /// The bounds are inclusive: 25 gives the under-25 sprite, 50 the under-50 sprite, and 50.01
    /// the full one. A null sprite here keeps the bar's current sprite in SetHpBar.
    /// </summary>
    protected Sprite GetSprite(float _percent)
    {
        if (_percent <= 25.0f)
        {
            return hpSprite25under;
        }
        else if (_percent <= 50.0f)
        {
            return hpSprite50under;
        }
        return hpSprite;
    }
}
