/*
 * Prepares the intro or login screen. It activates every object in LoginImageList for the Login
 * and Intro types, then sets the title sprite from the language stored in the game options.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadIntroImage : MonoBehaviour {

    /// <summary>
    /// Serializable lets the per-language sprites be assigned in the Unity inspector as one field.
    /// </summary>
    [System.Serializable]
    public struct LanguageTypeImage
    {
        public Sprite English;
        public Sprite Korean;
        public Sprite Japanese;
        public Sprite ChineseSimplified;
        public Sprite ChineseTraditional;

        public Sprite French;
        public Sprite German;
        public Sprite Russian;
        public Sprite Thai;
    }

    public LanguageTypeImage _LanguageTypeImage;
    // 0 : DefaultLogin
    // 1 : Loop Login
    public List<GameObject> LoginImageList;

    public Image _TitleImage;

    /// <summary>
    /// Any other intro type leaves the list objects as they are, but the title sprite is still set.
    /// </summary>
    public void SettingIntroImageType(LoadIntroType _introType)
    {
        switch( _introType )
        {
        case LoadIntroType.Login:
            SetActiveImage( true );
            break;
		case LoadIntroType.Intro:
            SetActiveImage( true );
            break;
        }
        //--타이틀 이미지 세팅 합니다.
        SetTitleLanguageType();
    }

    /***********
     * Title 이미지 세팅
     * **/
    private void SetTitleLanguageType()
    {
        LanguageType _seletedLanguageType = DataStorage.Option_Game.LanguageType();
        Sprite _selectSprite = null;

        // Only five languages have cases. French, German, Russian, Thai and any other value take
        // the English sprite, even when their own field is assigned.
        switch (_seletedLanguageType)
        {
            case LanguageType.English:
                _selectSprite = _LanguageTypeImage.English;
                break;
            case LanguageType.Korean:
                _selectSprite = _LanguageTypeImage.Korean;
                break;
            case LanguageType.Japanese:
                _selectSprite = _LanguageTypeImage.Japanese;
                break;
            case LanguageType.ChineseSimplified:
                _selectSprite = _LanguageTypeImage.ChineseSimplified;
                break;
            case LanguageType.ChineseTraditional:
                _selectSprite = _LanguageTypeImage.ChineseTraditional;
                break;
            default:
                _selectSprite = _LanguageTypeImage.English;
                break;
        }

        // A missing title image changes nothing. An unassigned sprite for the chosen language
        // falls back to the English field, which may itself be unassigned.
        if (null != _TitleImage)
        {
            if (null != _selectSprite)
            {
                _TitleImage.sprite = _selectSprite;
            }
            else
            {
                _TitleImage.sprite = _LanguageTypeImage.English;
            }
        }
    }

    /*********
     * Image Active
     * **/
    private void SetActiveImage(bool IsOK)
    {
        // LoginImageList and each of its entries must be assigned, or this loop throws.
        int _count = LoginImageList.Count;
        for (int i = 0; i < _count; ++i)
        {
            LoginImageList[i].SetActive( IsOK );
        }
    }
}
