/*
 * Shows a LobbyActor inside a UI RawImage by rendering it through a camera into a render texture
 * whose shape follows the image. Awake creates the texture and hands it to both camera and image,
 * and OnDestroy frees it; the other methods pass setup, clicks and drag input on to lobbyActor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActorViewRenderer : MonoBehaviour
{
    public Camera			renderTargetCamera;
    public RawImage			rImage;
    public LobbyActor		lobbyActor;

    void Awake()
    {
        var rTransform = rImage.GetComponent<RectTransform>();
        // Width is fixed at 512 and height keeps the RawImage's aspect: a 300x600 sizeDelta gives
        // 600 * 512 / 300 = 1024.
        int textureHeight = (int)(rTransform.sizeDelta.y * 512f / rTransform.sizeDelta.x);
        renderTargetCamera.targetTexture = new RenderTexture(512, textureHeight, 16, RenderTextureFormat.ARGB32);
        rImage.texture = renderTargetCamera.targetTexture;
    }

    /// <summary>
    /// Detaches the render texture from the camera and frees it before this object goes away.
    /// </summary>
    void OnDestroy()
    {
        var rt = renderTargetCamera.targetTexture;
        renderTargetCamera.targetTexture = null;
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
        }
    }

    public void SetActor(GDS_ClientDefine.GDS_Actor actor_script)
    {
        // The arguments 1, 0 and 0L are the same for every actor shown here.
        this.lobbyActor.Init(actor_script, 1, 0, 0L);
    }

    public void Clear()
    {
        this.lobbyActor.Clear();
    }

    public void OnClickAction()
    {
        this.lobbyActor.TryClickAction();
    }

    public void BeginInteractive()
    {
        this.lobbyActor.BeginInteractive();
    }
    public void MoveInteractive(float _distX, float _distY)
    {
        this.lobbyActor.MoveInteractive(_distX, _distY);
    }
    public void EndInteractive()
    {
        this.lobbyActor.EndInteractive(); ;
    }
}
