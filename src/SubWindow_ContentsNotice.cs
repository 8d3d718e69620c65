/*
 * Shows a short notice that content for a map type has been unlocked, then closes itself after
 * delayTime seconds. The map type comes from the static info, which is set before opening and
 * cleared on close.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SubWindow_ContentsNotice : SubWindow {
    public struct ContentsNoticeInfo {
        public GDE_MapType mapType;

        public void SetData(GDE_MapType _map_type) {
            mapType = _map_type;
        }

        public void Clear() {
            mapType = GDE_MapType.None;
        }
    }

    public static SubWindow_ContentsNotice.ContentsNoticeInfo info;

    public LocalizeString msgText;
    public float delayTime = 3f;

    protected override SubWindowType GetWindowType() {
        return SubWindowType.contentsNotice;
    }

    protected override void InitWindow() {
    }

    protected override IEnumerator OnProcess_Open() {
        if (null != msgText) {
            msgText.SetLocaleKey("ui_content_unlock", Helper_BattleStage.GetMapName(info.mapType));
        }
        // WaitForSeconds counts scaled time, so the notice stays open while the time scale is 0.
        StartCoroutine(OnProcess_Delay());
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        info.Clear();
        // Stopping the coroutines on close keeps a pending timer from calling CloseWindow again.
        StopAllCoroutines();
        yield return null;
    }

    private IEnumerator OnProcess_Delay() {
        yield return new WaitForSeconds(delayTime);
        CloseWindow();
    }
}
