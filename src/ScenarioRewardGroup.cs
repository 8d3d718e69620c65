/*
 * Holds an array of beginner gift list items, serialized on the component.
 */
using UnityEngine;

public class ScenarioRewardGroup : MonoBehaviour 
{
    public BeginnerGiftListItem[] itemArray;

}
