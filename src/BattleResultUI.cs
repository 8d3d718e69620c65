/*
 * Shows the win sprites for a won battle and the lose sprites for any other finish type, giving
 * sprite i to target image i.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleResultUI : MonoBehaviour
{
    public Image[] imageTargetArray;
    public Sprite[] winSpriteArray;
    public Sprite[] loseSpriteArray;

    public void Init(BattleFinishType _type)
    {
        switch (_type)
        {
            case BattleFinishType.Win:
                {
                    SetImage(winSpriteArray);
                }break;

            default:
                {
                    SetImage(loseSpriteArray);
                } break;
        }
    }

    void SetImage(Sprite[] _sprite)
    {
        // Images change only when the chosen sprite array has exactly one sprite per target image;
        // otherwise they keep their sprites.
        if (null != imageTargetArray && 0 < imageTargetArray.Length && null != _sprite && imageTargetArray.Length == _sprite.Length)
        {
            for (int i = 0, size = imageTargetArray.Length; i < size; ++i)
            {
                imageTargetArray[i].sprite = _sprite[i];
            }
        }
    }

}
