/*
 * Draws one hero dungeon row: the shared hero dungeon sprite, the map and finder names, the boss
 * icon from the map's mob sheet, and a clear count with a fill bar. Clicking the row stores its
 * dungeon as the selection on the hero dungeon battle handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroDungeonListItem : MonoBehaviour
{
    public ActorSlot actorSlot;
    public GameObject selectImage;
    public Image stageImage;
    public Sprite heroDungeonSprite;
    public LocalizeString mapName;
    public LocalizeString finderName;
    public Text clearCount;
    public Image barImage;
    public LocalizeString barText;

    GameObject _barParentObj;
  
    RectTransform _mapNameRectTransform;
    /// <summary>
    /// Zero means the name's original y position hasn't been read yet; SetNames caches it on its
    /// first call.
    /// </summary>
    float _defaultNamePosY = 0;
    int tempMin;
    DungeonData _dungeonData;


    void SetStageImage(Sprite _stage_sprite)
    {
        if ( null != stageImage)
        {
            stageImage.sprite = _stage_sprite;
        }
    }

    void SetNames(DungeonData _data)
    {
        if (null != mapName)
        {
            if (_defaultNamePosY == 0)
            {
                _mapNameRectTransform = mapName.GetComponent<RectTransform>();
                _defaultNamePosY = _mapNameRectTransform.anchoredPosition.y;
            }
            // A negative end time moves the name to y 0; otherwise it is put back at the cached y.
            float x = _data.lEndTime < 0 ? 0 : _defaultNamePosY;
            _mapNameRectTransform.anchoredPosition = new Vector2(_mapNameRectTransform.anchoredPosition.x, x);
            
            mapName.SetLocaleKey(_data.strInName);
        }

        if(null != finderName)
        {
            // The finder line shows only when the dungeon has a hero name, which is passed as the
            // locale string's parameter.
            bool isFind = string.IsNullOrEmpty(_data.strHeroName) ? false : true;
            UIMgr.SetActive(finderName.gameObject, isFind);
            if (isFind == true)
                finderName.SetLocaleKey("ui_herodungeon_discovery", _data.strHeroName);
        }
    }

    public void SetActiveSelectedImage(bool _active)
    {
        UIMgr.SetActive(selectImage, _active);
    }

    /// <summary>
    /// 던전 한 줄: 영웅 그림, 이름과 발견자, 깬 횟수/한도.
    /// </summary>
    public void Init(DungeonData _data)
    {
        _dungeonData = _data;
        SetStageImage(heroDungeonSprite);
        SetNames(_data);

        GDS_ClientDefine.GDS_MapMobInfo mob = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(_data.iMapID);
        if (null != actorSlot && null != actorSlot.actorImage && null != mob)
            actorSlot.actorImage.LoadActorIcon(mob.BossActor, false);

        if (null != clearCount)
            clearCount.text = string.Format("{0}/{1}", _data.iCount, _data.iLimitCount);
        if (null != barImage)
            barImage.fillAmount = (0 < _data.iLimitCount) ? Mathf.Clamp01((float)_data.iCount / _data.iLimitCount) : 0f;
    }

    /// <summary>
    /// 누른 던전을 고른다. 목록은 고른 줄을, 맵 목록은 그 던전의 맵들을 보인다.
    /// </summary>
    public void OnClickItem()
    {
        // Only the handler's selection is set here; a row without data ignores the click.
        if (null != _dungeonData)
            ((BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon)).selectedDungeonData = _dungeonData;
    }
}
