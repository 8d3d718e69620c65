using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Battle parts joined to their starters: a skill's screen-effect anim events run the
    /// ScreenEffect_* processes.
    /// </summary>
    public class BattleEffectControlTests
    {
        static void Frames(int count)
        {
            for (int i = 0; i < count; ++i)
                EngineLoop.Frame();
        }

        [Fact]
        public void ScreenEffect_ZoomAndSpeedEvents_GoToTheirValuesThenBack()
        {
            Camera cam = Camera.main;
            if (null == cam)
            {
                cam = new GameObject("mainCamera").AddComponent<Camera>();
                cam.tag = "MainCamera";
            }
            cam.orthographicSize = 5f;

            // default times: 0.2 s in, 0.5 s kept, 0.2 s back
            AnimEvent zoom = new AnimEvent();
            zoom.info._scfx_zoom_size = 2f;
            AnimEvent speed = new AnimEvent();
            speed.info._scfx_speed = 0.5f;
            Helper_ScreenEffect.Apply_ZoomCamera(zoom);
            Helper_ScreenEffect.Apply_GameSpeed(speed);

            Frames(20);
            Assert.Equal(2f, cam.orthographicSize, 3);
            Assert.Equal(0.5f, Time.timeScale, 3);

            Frames(90);
            Assert.Equal(5f, cam.orthographicSize, 3);
            Assert.Equal(1f, Time.timeScale, 3);

            // a zoom is skipped while zooms are ignored
            ScreenEffectProcess.AddFlag(ScreenEffectFlag.IgnoreCameraZoom);
            Helper_ScreenEffect.Apply_ZoomCamera(zoom);
            Frames(12);
            ScreenEffectProcess.RemoveFlag(ScreenEffectFlag.IgnoreCameraZoom);
            Assert.Equal(5f, cam.orthographicSize, 3);
        }
    }
}
