/*
 * Two layout helpers for RectTransforms. One sets a width and the other a horizontal anchored
 * position, each keeping the other axis as it is and doing nothing for a null transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeMinMax : MonoBehaviour
{
    public Text titleText;
    public ActorGradeUI minGrade;

    public Text waveText;
    public ActorGradeUI maxGrade;

    public float starIconWidth = 66;
    public float interval = 5;

    public string titleLocalKey;

    RectTransform _minGradeTransform;
    RectTransform _maxGradeTransform;

    /// <summary>
    /// The height is read from the current rect and written back together with the new width
    /// through sizeDelta.
    /// </summary>
    void SetSize(float _width, RectTransform _transform)
    {
        if (null != _transform)
        {
            Vector2 _size = Vector2.zero;
            _size.x = _width;
            _size.y = _transform.rect.height;
            _transform.sizeDelta = _size;
        }
    }

    void SetPosition(float _start_pos_x, RectTransform _transform)
    {
        if (null != _transform)
        {
            Vector2 _pos = Vector2.zero;
            _pos.x = _start_pos_x;
            _pos.y = _transform.anchoredPosition.y;
            _transform.anchoredPosition = _pos;
        }
    }
}
