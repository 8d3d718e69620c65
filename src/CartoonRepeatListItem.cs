/*
 * One entry of the cartoon replay list. Init stores the index, type and click callback, then sets
 * the title key, the cartoon and background sprites, and whether the entry can be opened. A click
 * hands the stored index and type back to that callback, and SetSelectItem switches the frame and
 * the tint. The index and callback come only from Init, so it must run before clicks do anything.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public partial class CartoonRepeatListItem : MonoBehaviour
{
    public Image stageImage;                            // 컷신배경
    public Image cartoonImage;                          // 컷신 이미지
    public GameObject blindImage;                       // 개봉 여부
    public GameObject SelectObject;                     // 테두리
    public LocalizeString nameText;                     // 타이틀 네임
    public SpriteList scenarioBGPrefabs;                // 시나리오 배경 이미지 리스트
    public List<SpriteList> CartoonSpriteList;          // 컷신 이미지

    public Image cartoonRepeatImage;
    public Color SelectColor;
    public Color UnSelectColor;

    private Button _button;
    private Action<int, CartoonRepeatType> _eventCartoonStart;
    private int _cartoonIndex = 0;
    CartoonRepeatType repeatType;

    public void Init(int _index, GDS_ClientDefine.GDS_Scenario _script, CartoonRepeatType cartoonType, Action<int,CartoonRepeatType> _func)
    {
        _cartoonIndex = _index;
        repeatType = cartoonType;
        _eventCartoonStart = _func;
        InitLocalizeName(_index, _script);
        InitBgSprite();
        InitButtonInteractable(_index, cartoonType, _script);
    }

    void InitLocalizeName(int _index, GDS_ClientDefine.GDS_Scenario _gdsScenario)
    {
        if (null != nameText)
        {
            // The key is chosen by type, and an unmatched type keeps this empty key.
            string locale_key = string.Empty;
            if(repeatType == CartoonRepeatType.Tutorial)
            {
                locale_key = "msgbox_tutorial_process";
            }
            else
            {
                if (repeatType == CartoonRepeatType.Prologue)
                {
                    locale_key = "ui_cartoon_prologue";
                }
                else if(repeatType == CartoonRepeatType.CharUpdate)
                {
                    // CharUpdate titles are numbered from 1, so index 0 gives
                    // ca_charupdate_title_1.
                    locale_key = string.Format("ca_charupdate_title_{0}", _index + 1);
                }
                else if(repeatType == CartoonRepeatType.Scnario)
                {
                    // A scenario title uses the sheet's InName with no arguments and returns
                    // early. With a null script the key stays empty and falls through to the final
                    // call.
                    if (null != _gdsScenario)
                    {
                        locale_key = _gdsScenario.InName;
                        nameText.SetLocaleKey(locale_key, new string[0]);
                        return;
					}
				}
                else if (repeatType == CartoonRepeatType.Scnario2)
                {
                    // Entry 0 of Scnario2 has a fixed title, and later entries use the scenario
                    // name as Scnario does.
                    if (_index == 0)
                    {
                        locale_key = string.Format("cartoon_8_title_1");
                    }
                    else if (null != _gdsScenario)
                    {
                        locale_key = _gdsScenario.InName;
                        nameText.SetLocaleKey(locale_key, new string[0]);
                        return;
                    }
                }
            }
			
            // The remaining keys get the index as their one format argument.
            nameText.SetLocaleKey(locale_key, new string[] { _index.ToString() });
        }
    }

    /// <summary>
    /// A scenario cartoon opens once the last map of its scenario is cleared; the others are always
    /// open. A closed cartoon shows the blind and its button does nothing.
    /// </summary>
    void InitButtonInteractable(int _index, CartoonRepeatType _cartoon_type, GDS_ClientDefine.GDS_Scenario _script)
    {
        bool isOpen = true;
        if (CartoonRepeatType.Scnario == _cartoon_type && null != _script)
        {
            // These are the scenario's maps in slot order, where 0 marks an unused slot.
            int[] maps = { _script.MapID1, _script.MapID2, _script.MapID3, _script.MapID4, _script.MapID5, _script.MapID6, _script.MapID7, _script.MapID8, _script.MapID9, _script.MapID10 };
            // FindLast picks the last slot above 0. For example, {101,102,103,0,…} gives 103, so
            // only clearing that map opens the entry.
            isOpen = AdventureDataMgr.Instance.IsClearMap(Array.FindLast(maps, _map_id => 0 < _map_id));
        }

        // The Button is looked up once and then cached.
        if (null == _button)
        {
            _button = GetComponent<Button>();
        }
        if (null != _button)
        {
            _button.interactable = isOpen;
        }
        UIMgr.SetActive(blindImage, !isOpen);
    }

    void InitBgSprite()
    {
        if (null != stageImage && null != scenarioBGPrefabs)
        {
            // The type's enum value indexes CartoonSpriteList, and Prologue shares slot 1.
            int spriteindex = (int)repeatType;
            if(repeatType == CartoonRepeatType.Prologue) 
            {
                spriteindex = 1;
            }

            // CartoonSpriteList is indexed without a bounds check, so it needs an entry at every
            // index this can produce.
            if (null != CartoonSpriteList[spriteindex] && null != cartoonImage)
            {
                // Within the chosen list, the entry's own index picks the sprite.
                cartoonImage.sprite = CartoonSpriteList[spriteindex].GetSprite(_cartoonIndex);
            }

            if (null != scenarioBGPrefabs && null != stageImage)
            {
                // Only scenario entries show a stage background, picked by the same index.
                if (repeatType != CartoonRepeatType.Scnario)
                {
                    stageImage.enabled = false;
                }
                else
                {
                    stageImage.enabled = true;
                    stageImage.sprite = scenarioBGPrefabs.GetSprite(_cartoonIndex);
                }
            }
        }
    }

    public void OnClickCartoonRepeat()
    {
        if (null != _eventCartoonStart)
        {
            _eventCartoonStart(_cartoonIndex, repeatType);
        }
    }

    public void SetSelectItem(bool _IsSelect)
    {
        if (null != SelectObject)
        {
            SelectObject.SetActive(_IsSelect);
        }
        
        // cartoonRepeatImage is used without a null check, so it must be assigned.
        if (_IsSelect)
        {
            cartoonRepeatImage.color = SelectColor;
        }
        else
        {
            cartoonRepeatImage.color = UnSelectColor;
        }
           
    }
}
