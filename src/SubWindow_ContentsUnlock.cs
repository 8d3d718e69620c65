/*
 * Announces newly unlocked content for the map type in the static mapType property. It shows the
 * map name as the title, a description key chosen by map type and an image from
 * contentSpriteArray, then closes itself. The static property is read on every opening, so it must
 * be set before the window opens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class SubWindow_ContentsUnlock : SubWindow {
    public static GDE_MapType mapType { get; set; }

    public LocalizeString titleText;
    public LocalizeString descText;
    public LocalizeString questionText;
    public Image contentImage;
    public Sprite[] contentSpriteArray;

    protected override SubWindowType GetWindowType() {
        return SubWindowType.contentsUnlock;
    }

    protected override void InitWindow() {
    }

    protected override IEnumerator OnProcess_Open() {
        Init(mapType);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        StopAllCoroutines();
        yield return null;
    }
  
    /// <summary>
    /// The unlocked content's name, description and image (sprite by map type); the window closes
    /// itself after three seconds.
    /// </summary>
    private void Init(GDE_MapType _map_type) {
        if (null != titleText) {
            titleText.SetCustomText(Helper_BattleStage.GetMapName(_map_type));
        }
        if (null != descText) {
            descText.SetLocaleKey(GetDesc(_map_type));
        }
        // The map type's int value indexes the sprite array, and a value outside the array leaves
        // the current sprite; for example, value 5 needs at least 6 sprites.
        if (null != contentImage && null != contentSpriteArray && 0 <= (int)_map_type && (int)_map_type < contentSpriteArray.Length) {
            contentImage.sprite = contentSpriteArray[(int)_map_type];
        }
        StartCoroutine(Onprocess_AutoClose());
    }

    /// <summary>
    /// Any map type without its own case, None included, gets the workshop description.
    /// </summary>
    private string GetDesc(GDE_MapType _map_type) {
        switch (_map_type) {
        case GDE_MapType.Daily:
            return "ui_content_unlock_dailydungeon";
        case GDE_MapType.Expedition:
            return "ui_content_unlock_expedition";
        case GDE_MapType.Arena:
            return "ui_content_unlock_arena";
        case GDE_MapType.TeamArena:
            return "ui_content_unlock_teamarena";
        case GDE_MapType.SpecialDungeon:
            return "ui_content_unlock_raid";
        case GDE_MapType.AncientGodRaid:
            return "ui_content_unlock_ancientraid";
        case GDE_MapType.Explore:
            return "ui_content_unlock_explore";
        case GDE_MapType.EndlessTower:
            return "ui_content_unlock_endlesstower";
        default:
            return "ui_content_unlock_workshop";
        }
    }

    /// <summary>
    /// Counts unscaled time, so the window closes after three real seconds even while the time
    /// scale is 0; closing the window stops this coroutine.
    /// </summary>
    private IEnumerator Onprocess_AutoClose() {
        float _factor = 0;
        while (_factor < 3) {
            _factor += Time.unscaledDeltaTime;
            yield return null;
        }
        CloseWindow();
    }
}
