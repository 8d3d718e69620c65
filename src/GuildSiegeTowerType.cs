/*
 * Draws a tower or tent in one of three states by HP, in blue or red, or as an alpha image. Init
 * hides all pictures first, then shows one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeTowerType : MonoBehaviour 
{
    public GameObject effectObj;
    public GameObject towerAlphaImage;
    public Image towerImage;
    public Sprite redSprite;
    public Sprite redBreakSprite;
    public Sprite blueSprite;
    public Sprite blueBreakSprite;

    public void Init(float _hp_percent, bool _is_blue, bool _is_alpha)
    {
        CloseObject();

        // Alpha mode shows only the alpha image, whatever the HP.
        if (_is_alpha)
        {
            UIMgr.SetActive(towerAlphaImage, true);
        }
        else if (null != towerImage)
        {
            UIMgr.SetActive(towerImage.gameObject, true);
        
            // Above 50 shows the plain sprite; above 25 up to 50 shows the plain sprite plus the
            // effect; 25 or less, 0 included, shows the broken sprite. So 50 shows the effect, and
            // 25 shows broken.
            if (50f < _hp_percent)
            {
                towerImage.sprite = (_is_blue) ? blueSprite : redSprite;
            }
            else if (25f < _hp_percent && _hp_percent <= 50f)
            {
                UIMgr.SetActive(effectObj, true);
                towerImage.sprite = (_is_blue) ? blueSprite : redSprite;
            }
            else
            {
                towerImage.sprite = (_is_blue) ? blueBreakSprite : redBreakSprite;
            }
        }
    }
    private void CloseObject()
    {
        if (null != towerImage)
        {
            UIMgr.SetActive(towerImage.gameObject, false);
        }
        UIMgr.SetActive(effectObj, false);
        UIMgr.SetActive(towerAlphaImage, false);
    }
}
