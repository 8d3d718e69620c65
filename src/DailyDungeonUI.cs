/*
 * One weekday button of the daily dungeon. dayType tells which day it stands for, and each setter
 * turns one of its images or text objects on or off.
 */
using UnityEngine;
using System;

public class DailyDungeonUI : MonoBehaviour
{
    public GameObject selectTextObj;
    public GameObject disableTextObj;
    public DayOfWeek dayType;
    public GameObject selectImage;
    public GameObject effectImage;
    public GameObject clearImage;

    public void SetActiveToggleText(bool _active)
    {
        // The two text objects are always set opposite to each other, so exactly one of them is
        // requested on.
        UIMgr.SetActive(this.selectTextObj, _active);
        UIMgr.SetActive(this.disableTextObj, !_active);
    }

    public void SetActiveSelectImage(bool _active)
    {
        UIMgr.SetActive(selectImage, _active);
    }

    public void SetActiveEffect(bool _active)
    {
        UIMgr.SetActive(this.effectImage, _active);
    }

    public void SetActiveClear(bool _active)
    {
        UIMgr.SetActive(this.clearImage, _active);
    }

}
