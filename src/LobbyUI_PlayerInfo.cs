/*
 * Shows account level, nickname and a hero portrait in the lobby. Level and name are read from
 * AccountMgr on enable and then follow its events. The portrait comes from the last hero reported
 * through a Profile change, kept in _delegatorActor so it is loaded again on the next enable.
 * OnDisable removes the handlers and unloads the portrait image.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_PlayerInfo : MonoBehaviour
{
    public UIAssetIcon actorImage;
    public Text accountLevelText;
    public Text playerNameText;
    public ExpBarUI teamExpBar;

    void OnEnable()
    {
        ActorDataMgr.eventChangedActorData += OnChangedActorData;

        AccountMgr.eventChangedAccountLevel += notifyChangedTeamLevel;
        AccountMgr.eventChangedNickName += notifyChangedNickName;

        UpdateDelegatorActor();
    }

    void OnDisable()
    {
        ActorDataMgr.eventChangedActorData -= OnChangedActorData;

        AccountMgr.eventChangedAccountLevel -= notifyChangedTeamLevel;
        AccountMgr.eventChangedNickName -= notifyChangedNickName;

        // The portrait image is unloaded when the panel is disabled and reloaded from
        // _delegatorActor on the next enable.
        if (null != actorImage)
        {
            actorImage.UnloadImage();
        }
    }

    void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
    {
        // Only Profile changes replace the portrait; every other change type is ignored.
        switch (_type)
        {
            case HeroInfoType.Profile:
                SetDelegatorActor(_actor_data);
                break;
        }
    }

    void notifyChangedTeamLevel(int before_level, int curr_level)
    {
        SetAccountLevel(curr_level);
    }

    void notifyChangedNickName(string changed_nick_name)
    {
        SetPlayerName(changed_nick_name);
    }

    void SetAccountLevel(int _account_level)
    {
        if (null != accountLevelText)
        {
            accountLevelText.text = _account_level.ToString();
        }
    }

    void SetPlayerName(string _player_name)
    {
        if (null != playerNameText)
        {
            playerNameText.text = _player_name;
        }
    }

    /// <summary>
    /// This field starts as null, so no portrait is shown until a Profile change arrives. It
    /// persists across disable and enable.
    /// </summary>
    ActorData _delegatorActor;

    /// <summary>
    /// Account level, nickname and the profile hero's portrait.
    /// </summary>
    void UpdateDelegatorActor()
    {
        SetAccountLevel(AccountMgr.Instance.level);
        SetPlayerName(AccountMgr.Instance.nickName);
        SetDelegatorActor(_delegatorActor);
    }

    void SetDelegatorActor(ActorData _actor_data)
    {
        // The hero is stored even when it is null. A null hero leaves the current image as it is.
        _delegatorActor = _actor_data;

        if (null != actorImage && null != _actor_data)
        {
            GDS_ClientDefine.GDS_Actor script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_data.actorID);
            if (null != script)
            {
                // The image path comes from the actor sheet row for the hero's actorID; if the row
                // is missing, nothing is loaded.
                actorImage.LoadImage(script.IconPath);
            }
        }
    }
}
