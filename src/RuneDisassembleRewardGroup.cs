/*
 * Holds scene references for rune disassemble rewards: each entry has an item slot and a rune
 * name, and the group keeps them in an array.
 */
using UnityEngine;
using UnityEngine.UI;


public class RuneDisassembleReward : MonoBehaviour
{
    public ItemSlotUI itemSlotUI;
    public LocalizeString runeNameText;
}
public class RuneDisassembleRewardGroup : MonoBehaviour
{
    public RuneDisassembleReward[] runeRewardArray;
}
