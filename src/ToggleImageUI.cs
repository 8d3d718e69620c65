/*
 * Shows selectImage on ChangeImage when this toggle is selected and disselectImage when it is not.
 * A missing sprite for a state leaves the current sprite in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleImageUI : ToggleUI {

    public Image ChangeImage = null;

    public Sprite selectImage = null;
    public Sprite disselectImage = null;

    public override void SetActiveToggleImage(bool _active)
    {
        if(null != ChangeImage)
        {
            if(null != selectImage && true == _active)
            {
                ChangeImage.sprite = selectImage;
            }

            if(null != disselectImage && false == _active)
            {
                ChangeImage.sprite = disselectImage;
            }
        }
    }
}
