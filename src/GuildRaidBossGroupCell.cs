/*
 * Fills one boss cell: the actor slot at that actor's level against its sheet maximum, a death
 * mark, and the progress and select objects, which are shown together only for the chosen cell.
 */
using UnityEngine;

public class GuildRaidBossGroupCell : MonoBehaviour
{
    public ActorSlotUI actorslot;
    public UnityEngine.GameObject progress;
    public UnityEngine.GameObject select;

    public void init(GDS_ClientDefine.GDS_Actor _actor, int _actor_lv, bool _select, bool _death) {
        if (_actor != null) {
            actorslot.Init(_actor, _actor_lv, _actor.LevelMax, 0, 0, 0, true);
            actorslot.SetDeadImg(_death);
        }
        if (null != progress) {
            progress.SetActive(_select);
        }
        if (null != select) {
            select.SetActive(_select);
        }
    }
}
