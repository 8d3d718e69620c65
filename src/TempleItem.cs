using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public partial class TempleItem : MonoBehaviour
{
    public ActorSlot actorSlot;
    public AccessorySlotUI accessorySlot;
    public Text actorNameText;
    public Text actorItemCountText;
    public Image priceIcon;
    public Text itemCountText;
    public Text summonItemCountText;
    public SpriteList prefabsPriceList;
    public SpriteList prefabsItemList;
    public GameObject selectImage;
    public UIAssetIcon ItemIcon;
    public GameObject newItem;
    public GameObject btnProbablity;
    public List<GameObject> lockObject;
    public List<GameObject> priceObject;

    public Transform itemEffectParent;
    private GameObject itemEffect;


    private GDS_ClientDefine.GDS_Shop shopData;
    private ItemInfo itemData;
    private TempleSummonData _data;


    /// <summary>
    /// Read-only views of the data bound by SetData, for the info panels and lists.
    /// </summary>
    public GDS_ClientDefine.GDS_Shop curShopData { get { return shopData; } }
    public ItemInfo curItemData { get { return itemData; } }

    public TempleSummonData curData { get { return _data; } }

    /// <summary>
    /// The object is touched only when its state actually changes; null is ignored.
    /// </summary>
    protected void SetActive(GameObject _obj, bool _active)
    {
        if (null != _obj && _obj.activeSelf != _active)
            _obj.SetActive(_active);
    }

    /// <summary>
    /// Hides and clears both slot kinds and any effect, so reused rows carry nothing over from
    /// their last data.
    /// </summary>
    private void AllSlotClear()
    {
        if (accessorySlot != null)
        {
            SetActive(accessorySlot.gameObject, false);
            accessorySlot.Clear();
        }
        if (actorSlot != null)
        {
            SetActive(actorSlot.gameObject, false);
            actorSlot.Clear();
        }

        EffectClear();
    }
    public void SetSelect(bool _active)
    {

        if (null != selectImage)
        {
            SetActive(selectImage, _active);
        }
    }
    /// <summary>
    /// A tap does nothing unless the row holds either a shop entry or an item to summon with.
    /// </summary>
    public void OnClick()
    {
        if(_data != null)
        {
            if (_data.summon_ShopScript != null || _data.summon_Iteminfo != null)
            {
                TryActorSummon();
            }
        }
    }
}
