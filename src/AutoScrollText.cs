/*
 * Runs a two-panel news ticker that scrolls leftward. On enable it waits one second, sizes both
 * panels with InitSize, then loops a fixed chain of OnProcess_Scroll coroutines. Each panel first
 * scrolls in alone, then scrolls out while the other scrolls in. A panel that has fully left is
 * put back at _maskWidth, the right edge. The step per frame is speed scaled by GetScreenRatio.
 * Disabling stops every coroutine, and the next enable starts again from InitSize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoScrollText : MonoBehaviour
{
    /// <summary>
    /// Its width counts in both _maskWidth and the width of each panel.
    /// </summary>
    public RectTransform iconTransform;
    public Text notice1Text;
    public Text notice2Text;
    /// <summary>
    /// Gap appended after the text in each panel. It is scaled by GetScreenRatio like speed.
    /// </summary>
    public float interval;

    public float speed = 1.0f;

    /// <summary>
    /// The parents of the two texts. These are what move; the texts ride inside them.
    /// </summary>
    private RectTransform _notice1RectTransform = null;
    private RectTransform _notice2RectTransform = null;

    /// <summary>
    /// Set in InitSize. It is the x a panel is placed at before it scrolls in from the right.
    /// </summary>
    private float _maskWidth = 0f;

    void OnEnable()
    {
        StartCoroutine(OnProcess_StartAutoScroll());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator OnProcess_StartAutoScroll()
    {
        yield return new WaitForSeconds(1f);

        InitSize();

        // Distance notice1 travels alone before notice2 starts. It stops once its right edge
        // reaches the mask edge.
        float firstWidth = _notice1RectTransform.rect.width - _maskWidth;

        while (true)
        {
            yield return StartCoroutine(OnProcess_Scroll(firstWidth, _notice1RectTransform));
            // Not awaited, so notice2 enters while notice1 leaves. Both cover _maskWidth (notice2
            // from _maskWidth to 0, notice1 from -firstWidth to -width), so at the same speed they
            // end together.
            StartCoroutine(OnProcess_Scroll(0f, _notice2RectTransform));
            yield return StartCoroutine(OnProcess_Scroll(_notice1RectTransform.rect.width, _notice1RectTransform));

            _notice1RectTransform.anchoredPosition = new Vector2(_maskWidth, _notice1RectTransform.anchoredPosition.y);

            yield return StartCoroutine(OnProcess_Scroll(firstWidth, _notice2RectTransform));
            StartCoroutine(OnProcess_Scroll(_notice2RectTransform.rect.width, _notice2RectTransform));
            yield return StartCoroutine(OnProcess_Scroll(0f, _notice1RectTransform));

            _notice2RectTransform.anchoredPosition = new Vector2(_maskWidth, _notice2RectTransform.anchoredPosition.y);
        }
    }

    private IEnumerator OnProcess_Scroll(float _maxWidth, RectTransform _transform)
    {
        if (null != _transform)
        {
            // The loop runs until x drops below -_maxWidth. The last step can overshoot by up to
            // one step.
            float maxPosX = _maxWidth * -1f;

            while (maxPosX <= _transform.anchoredPosition.x)
            {
                float posX = _transform.anchoredPosition.x - GetScreenRatio(speed);

                _transform.anchoredPosition = new Vector2(posX, _transform.anchoredPosition.y);

                yield return null;
            }
        }

        yield return null;
    }

    private void InitSize()
    {
        if (null == _notice1RectTransform)
        {
            _notice1RectTransform = notice1Text.transform.parent.GetComponent<RectTransform>();
        }

        if (null == _notice2RectTransform)
        {
            _notice2RectTransform = notice2Text.transform.parent.GetComponent<RectTransform>();
        }

        // Reads the text's layout width before it is resized to preferredWidth below, so the mask
        // uses the width set in the layout.
        _maskWidth = iconTransform.rect.width + notice1Text.rectTransform.rect.width;

        float width = iconTransform.rect.width + notice1Text.preferredWidth + GetScreenRatio(interval);

        if (null != _notice1RectTransform)
        {
            _notice1RectTransform.sizeDelta = new Vector2(width, _notice1RectTransform.rect.height);

            _notice1RectTransform.anchoredPosition = new Vector2(0f, _notice1RectTransform.anchoredPosition.y);

            notice1Text.rectTransform.sizeDelta = new Vector2(notice1Text.preferredWidth, _notice1RectTransform.rect.height);
        }

        if (null != _notice2RectTransform)
        {
            _notice2RectTransform.sizeDelta = new Vector2(width, _notice2RectTransform.rect.height);

            _notice2RectTransform.anchoredPosition = new Vector2(_maskWidth, _notice2RectTransform.anchoredPosition.y);

            notice2Text.rectTransform.sizeDelta = new Vector2(notice2Text.preferredWidth, _notice2RectTransform.rect.height);
        }
    }

    private float GetScreenRatio(float _value)
    {
        // Steps are scaled by how much wider the screen is than 16:9. At 2560x1080 the ratio is
        // about 2.37 / 1.78 ≈ 1.33, so speed 1 moves about 1.33 units per frame.
        float baseRatio = 1920f / 1080f;
        float screenRatio = (float)Screen.width / (float)Screen.height;

        return _value * screenRatio / baseRatio;
    }

}
