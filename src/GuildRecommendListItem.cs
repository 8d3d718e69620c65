/*
 * One row of the recommended guild list; it adds nothing to GuildInfoUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRecommendListItem : GuildInfoUI {

}
