/*
 * Holds the title and description text fields of an exploration stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExploreStageTitle : MonoBehaviour
{
	public Text TitleText;
	public Text DescText;
}
