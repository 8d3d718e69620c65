/*
 * Test component for UI and device behaviour. On-screen buttons play a full-screen movie in each
 * scaling mode, and setting IsSize fires an event that widens a Text to its preferred width.
 * Public methods switch an InputField's line type and show or hide a placeholder.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;

public class TestPreference : MonoBehaviour
{
    public Text _text;

    bool _IsSize;
    public bool IsSize
    {
        get { return this._IsSize; }

        set {
            this._IsSize = value;

            // The event has a subscriber only after Start runs; setting IsSize earlier invokes a
            // null event and throws.
            eventChanageSize(_IsSize);
        }
    }

    public InputField _InputField;
    
    public Text PlacText;

    event Action<bool> eventChanageSize;

    void Start()
    {


        eventChanageSize += SetChangeSize;

    }
    
    IEnumerator PlayMovie(FullScreenMovieScalingMode movieScalingMode)
    {
        // Playback starts synchronously; the coroutine then only waits for the end of the frame.
        LoadPlay(movieScalingMode);
        yield return new WaitForEndOfFrame();
        
    }
    
    
    private void LoadPlay(FullScreenMovieScalingMode movieScalingMode)
    {
        Debug.Log(Handheld.PlayFullScreenMovie("Google_Splash.mp4", Color.white, FullScreenMovieControlMode.Hidden, movieScalingMode));

    }
    
    void SetChangeSize(bool IsOK)
    {
        // Only the width changes, to the text's preferred width; the height is kept.
        if (IsOK)
            _text.rectTransform.sizeDelta = new Vector2(_text.preferredWidth, _text.rectTransform.sizeDelta.y);

        Debug.Log(_text.preferredWidth);
    }

    void OnGUI()
    {
        GUILayout.Label("<------------------->");

        if (GUILayout.Button("Aspect Fit button"))
        {
            StartCoroutine(PlayMovie(FullScreenMovieScalingMode.AspectFit));
        }

        if (GUILayout.Button("Aspect Fill button"))
        {
            StartCoroutine(PlayMovie(FullScreenMovieScalingMode.AspectFill));
        }

        if (GUILayout.Button("Fill button"))
        {
            StartCoroutine(PlayMovie(FullScreenMovieScalingMode.Fill));
        }
        if (GUILayout.Button("Calculate"))
        {
            for (int i = 1; i <= 15; i++)
            {
                // Logs integer division, so 7 prints 7:1 and 8 prints 8:2.
                Debug.Log(i + ":" + i / 4);
            }
        }

        GUILayout.Label("<------------------->");
    }

    public void Text_InputField(string _string)
    {
        // The placeholder is shown only while the field is empty.
        if (_string.Length == 0)
            PlacText.gameObject.SetActive(true);
        else
            PlacText.gameObject.SetActive(false);
    }
    public void SetMultiline()
    {
        _InputField.lineType = InputField.LineType.MultiLineNewline;
    }

    public void SetMultiSubline()
    {
        _InputField.lineType = InputField.LineType.MultiLineSubmit;
    }

    public void SetSingleLineline()
    {
        _InputField.lineType = InputField.LineType.SingleLine;
    }
}
