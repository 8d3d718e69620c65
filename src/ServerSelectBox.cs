/*
 * Keeps a set of region toggles in step with the game server type. Each enable turns on the toggle
 * for GameServer's current type, then rebinds every toggle so that switching one on records its
 * type in _seletedServerType. Several types share one toggle, so the toggle that is on can stand
 * for more than one type. ServerSelectBox holds the references for the server selection popup and
 * a static flag that other code reads.
 */
using UnityEngine;

public partial class OptionUI_ServerSelect : MonoBehaviour {
    /// <summary>
    /// Serializable so the eight toggles can be assigned in the inspector as one field. Any toggle
    /// left unassigned is skipped by AddToggleListener.
    /// </summary>
    [System.Serializable]
    public struct SeverToggleObject
    {
        public UnityEngine.UI.Toggle Global;
        public UnityEngine.UI.Toggle Global2;
        public UnityEngine.UI.Toggle Global3;
        public UnityEngine.UI.Toggle GlobalZ;
        public UnityEngine.UI.Toggle Korean;
        public UnityEngine.UI.Toggle Japanese;
        public UnityEngine.UI.Toggle China;
        public UnityEngine.UI.Toggle Asia;
    }
    public SeverToggleObject CountryToggle;
    /// <summary>
    /// Set to the current type on each enable. InitToggle is the only place in this class that
    /// writes it.
    /// </summary>
    private GameServerType _TryChangeServerType;
    /// <summary>
    /// The type last chosen. It starts at the current type on each enable and changes only when a
    /// toggle switches on.
    /// </summary>
    private GameServerType _seletedServerType;
    private void OnEnable()
    {
        InitToggle();
    }

    /// <summary>
    /// Turns on the toggle of the current server and listens to every toggle.
    /// </summary>
    void InitToggle()
    {
        _seletedServerType = GameServer.curGameServerType;
        _TryChangeServerType = _seletedServerType;

        // GlobalZ, Korea and Japan all map to the Asia toggle, so a Korea server turns on
        // CountryToggle.Asia.
        UnityEngine.UI.Toggle selected = GetToggle(_seletedServerType);
        if (null != selected)
        {
            selected.isOn = true;
        }

        AddToggleListener(CountryToggle.Global, GameServerType.Global);
        AddToggleListener(CountryToggle.Global2, GameServerType.Global2);
        AddToggleListener(CountryToggle.Global3, GameServerType.Global3);
        AddToggleListener(CountryToggle.GlobalZ, GameServerType.GlobalZ);
        AddToggleListener(CountryToggle.Korean, GameServerType.Korea);
        AddToggleListener(CountryToggle.Japanese, GameServerType.Japan);
        AddToggleListener(CountryToggle.China, GameServerType.China);
        AddToggleListener(CountryToggle.Asia, GameServerType.Asia);
    }

    void AddToggleListener(UnityEngine.UI.Toggle _toggle, GameServerType _type)
    {
        if (null != _toggle)
        {
            // Removing the old listeners first keeps one listener per toggle across repeated
            // enables. RemoveAllListeners leaves inspector-set persistent listeners in place.
            _toggle.onValueChanged.RemoveAllListeners();
            // The lambda captures _type, so each toggle always reports its own fixed type.
            _toggle.onValueChanged.AddListener(_value => OnValueChanged(_type, _value));
        }
    }

    void OnValueChanged(GameServerType _type, bool _value)
    {
        // Only a toggle switching on changes the selection. The off event of the previously lit
        // toggle is ignored.
        if (_value && _seletedServerType != _type)
        {
            _seletedServerType = _type;
        }
        
    }

    private UnityEngine.UI.Toggle GetToggle(GameServerType _type)
    {
        switch (_type)
        {
            case GameServerType.GlobalZ :
            case GameServerType.Korea :
            case GameServerType.Japan :
            case GameServerType.Asia:
                return CountryToggle.Asia;
            case GameServerType.China:
                return CountryToggle.China;
            case GameServerType.Global:
                return CountryToggle.Global;
            case GameServerType.Global2:
                return CountryToggle.Global2;
            // Global3, and every type not listed above, falls through to the Global3 toggle.
            case GameServerType.Global3:
            default:
                return CountryToggle.Global3;
            
        }
    }
}

public class ServerSelectBox : MonoBehaviour
{
    /// <summary>
    /// True while the player is choosing a server; the start-up waits on it.
    /// </summary>
    public static bool show = false;

    public OptionUI_ServerSelect _ServerSelect;
    public Animator rootBounce;
}
