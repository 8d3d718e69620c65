/*
 * Loads icon sprites into the Image from the asset bundle that matches iconType. Path calls
 * (LoadImage, IsLoadImage, LoadActorIcon) go through IsLoadImageImpl. It skips loading when the
 * same path is already shown; otherwise it clears and loads "bundle path/icon path". It then
 * applies gray and shows the image. With fixedIconName set, the icon loads on enable and unloads
 * on disable, and path calls are refused. _curIconPath tracks the path shown, and Unload resets it
 * so the next call loads again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIAssetIcon에 대한 소멸/생성은 해당 클래스 파일에서 최대한 강제함.
/// </summary>
[RequireComponent(typeof(Image))]
public partial class UIAssetIcon : MonoBehaviour
{
    public enum IconType
    {
        Unknown = 0,
        Actor = 1,
        Skill = 2,
        Item = 3,
        Shop = 4,
        SpecialDungeon = 5,
        Mail = 6,
        Rune = 7,
        Condition = 8,
        Star = 9,
        Tutorial = 10,
        Etc = 11,
        CommonFirst = 12,
        Guild = 13,
        GuildRaid = 14,
        Accessory = 15,
        Skill_Leader = 16,
    }

    public IconType iconType = IconType.Unknown;

    /// <summary>
    /// Looked up on first use and cached in _imageTarget.
    /// </summary>
    public Image imageTarget
    {
        get
        {
            if (null == _imageTarget)
            {
                _imageTarget = GetComponent<Image>();
            }

            return _imageTarget;
        }
    }

    /// <summary>
    /// When set, this icon is loaded from this name on enable, and path-based calls do nothing.
    /// </summary>
    public string fixedIconName = null;



	/////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 실제 로드 처리가 일어났는지 볼리안 반환
    /// </summary>
    public bool IsLoadImage(string _icon_path)
    {
        // Fixed icons refuse a path: an error is logged and false returned.
        if (!string.IsNullOrEmpty(fixedIconName))
        {
            Debug.LogErrorFormat("Path Error : {0} / {1}", fixedIconName, iconType);
            return false;
        }

        return IsLoadImageImpl(_icon_path, true);
    }


    public void LoadImage(string _icon_path, bool activated = true)
    {
        if (!string.IsNullOrEmpty(fixedIconName))
        {
            // Ignored without a log for fixed icons.
            return;
        }

        LoadImageImpl(_icon_path, activated);
    }

    /// <summary>
    /// 영웅 아이콘 : 영웅 시트의 아이콘 경로로 로드, 회색 처리 여부
    /// </summary>
    public void LoadActorIcon(int _actor_id, bool _is_gray)
    {
        GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_id);
        if (null != actor_script)
        {
            // When the actor has no sheet row the current image stays, but the gray state is still
            // applied.
            LoadImage(actor_script.IconPath, true);
        }
        SetGrayUI(_is_gray);
    }

    void SetGrayUI(bool _active)
    {
        if (null == _grayUI)
        {
            // GrayUI is optional; without it, gray requests are dropped.
            _grayUI = GetComponent<GrayUI>();
        }

        if (null != _grayUI)
        {
            _grayUI.SetGrayMaterial(_active);
        }
    }

    public void UnloadImage()
    {
        // Fixed icons are not cleared here; they are unloaded by OnDisable instead.
        if (!string.IsNullOrEmpty(fixedIconName))
        {
            return;
        }

        Unload();
        SetVisible(false);
        // Only resets gray when GrayUI was looked up by an earlier gray request.
        if (null != _grayUI)
        {
            _grayUI.SetGrayMaterial(false);
        }
    }

    public bool IsUnLoad()
    {
        if (null == imageTarget.sprite) return true;
        return false;
    }

    public void SetVisible(bool _is_visible)
    {
        if (null != imageTarget)
        {
            // The Image is on this same object, so hiding it also disables this component and runs
            // OnDisable.
            imageTarget.gameObject.SetActive(_is_visible);
        }
    }
	
    //unity process
    void OnEnable()
    {
        if (!string.IsNullOrEmpty(fixedIconName))
        {
            LoadImageImpl(fixedIconName, true);
        }
    }

    void OnDisable()
    {
        if (!string.IsNullOrEmpty(fixedIconName))
        {
            Unload();
        }
    }

    void OnDestroy()
    {
        UnloadImage();
    }



	////////////////////////////////////////////////////////////////

    /// <summary>
    /// 아이콘 종류의 번들에서 스프라이트를 읽어 보인다. 이미 그 경로를 보이고 있으면 다시 읽지 않는다 (false).
    /// </summary>
    bool IsLoadImageImpl(string _icon_path, bool _activated)
    {
        if (string.IsNullOrEmpty(_icon_path))
        {
            return false;
        }

        // Reloads when the path differs or the sprite was cleared. For the same path with a sprite
        // present nothing loads and false is returned, but gray and visibility are still applied.
        bool is_load = (_curIconPath != _icon_path || null == imageTarget.sprite);
        if (is_load)
        {
            Unload();

            imageTarget.sprite = AssetBundleManager.Load(AssetBundlePath.GetPath(GetCurAssetType()) + "/" + _icon_path, typeof(Sprite)).asset as Sprite;
            _curIconPath = _icon_path;
        }

        // activated false makes the icon gray.
        SetGrayUI(!_activated);
        SetVisible(true);
        return is_load;
    }

    void LoadImageImpl(string _icon_path, bool _activated)
    {
        IsLoadImageImpl(_icon_path, _activated);
    }

    void Unload()
    {
        if (null != _imageTarget)
        {
            _imageTarget.sprite = null;
        }
        // Emptied so that the next request for any path loads again.
        _curIconPath = string.Empty;
    }

    public AssetBundleType GetCurAssetType()
    {
        switch (iconType)
        {
            case IconType.Actor:
                return AssetBundleType.UI_Icon_Actor;
            case IconType.Skill:
            // Leader skill icons share the skill bundle.
            case IconType.Skill_Leader:
                return AssetBundleType.UI_Icon_Skill;
            case IconType.Item:
                return AssetBundleType.UI_Icon_Item;
            case IconType.Shop:
                return AssetBundleType.UI_Icon_Shop;
            case IconType.Rune:
                return AssetBundleType.UI_Icon_Rune;
            case IconType.Condition:
                return AssetBundleType.UI_Icon_Condition;
            case IconType.Star:
                return AssetBundleType.UI_Icon_Star;
            case IconType.Tutorial:
                return AssetBundleType.UI_Icon_Tutorial;
            case IconType.SpecialDungeon:
                return AssetBundleType.UI_Icon_SpecialDungeon;
            case IconType.GuildRaid:
                return AssetBundleType.UI_Icon_GuildRaid;
            case IconType.Accessory:
                return AssetBundleType.UI_Icon_Accessory;
            case IconType.Etc:
                return AssetBundleType.UI_Icon_ETC;
            // Unknown, Mail, CommonFirst and Guild have no bundle and give Unknown.
            default:
                return AssetBundleType.Unknown;
        }
    }
   
    /// <summary>
    /// Not an exact reverse: the skill bundle always gives Skill, never Skill_Leader.
    /// </summary>
    public static IconType GetBundleToIconType(AssetBundleType _bundle_type)
    {
        switch (_bundle_type)
        {
            case AssetBundleType.UI_Icon_Actor:
                return IconType.Actor;
            case AssetBundleType.UI_Icon_Skill:
                return IconType.Skill;
            case AssetBundleType.UI_Icon_Item:
                return IconType.Item;
            case AssetBundleType.UI_Icon_Shop:
                return IconType.Shop;
            case AssetBundleType.UI_Icon_Rune:
                return IconType.Rune;
            case AssetBundleType.UI_Icon_Condition:
                return IconType.Condition;
            case AssetBundleType.UI_Icon_Star:
                return IconType.Star;
            case AssetBundleType.UI_Icon_Tutorial:
                return IconType.Tutorial;
            case AssetBundleType.UI_Icon_SpecialDungeon:
                return IconType.SpecialDungeon;
            case AssetBundleType.UI_Icon_GuildRaid:
                return IconType.GuildRaid;
            case AssetBundleType.UI_Icon_Accessory:
                return IconType.Accessory;
            case AssetBundleType.UI_Icon_ETC:
                return IconType.Etc;
            default:
                return IconType.Unknown;
        }
    }
    
    
    private Image _imageTarget = null;
    private GrayUI _grayUI = null;
    private string _curIconPath = string.Empty;

}
