/*
 * Draws one map of a hero dungeon with its boss icon, name, difficulty label and stamina cost, and
 * can cover it with a blind object. A click on an uncovered map selects that map for battle.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroDungeonMapListItem : MonoBehaviour
{
    public ActorSlot actorSlot;
    public LocalizeString mapName;
    public LocalizeString difficultyText;
    public LocalizeString staminaText;
    public GameObject blindObj;

    DungeonData _dungeonData;

    public void SetActiveBlind(bool _active)
    {
        if ( null != blindObj)
        {
            blindObj.SetActive(_active);
        }
    }

    public void Init(DungeonData _data)
    {
        _dungeonData = _data;

        GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(_data.iMapID);
        GDS_ClientDefine.GDS_MapMobInfo mob = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(_data.iMapID);
        if (null != actorSlot && null != actorSlot.actorImage && null != mob)
            actorSlot.actorImage.LoadActorIcon(mob.BossActor, false);

        if (null != mapName)
            mapName.SetLocaleKey(_data.strInName);
        // The difficulty key comes from the special dungeon map row's helper.
        if (null != difficultyText)
            difficultyText.SetLocaleKey(SpecialDungeonMapListItem.GetDifficultyKey(_data.eDiffType));
        if (null != staminaText && null != map)
            staminaText.SetCustomText(map.EnterStamina.ToString());
    }

    /// <summary>
    /// 열린 맵을 누르면 그 맵을 현재 전투로 고른다.
    /// </summary>
    public void OnClickMap()
    {
        // A missing blind object counts as uncovered, so the map can be chosen.
        if (null != _dungeonData && (null == blindObj || false == blindObj.activeSelf))
            BattleHandle.SelectMap(_dungeonData.iMapID);
    }
}
