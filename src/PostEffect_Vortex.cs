/*
 * Image effect, also run in edit mode, that distorts each rendered frame into the destination.
 * RenderDistortion receives the material together with the public angle, center and radius values.
 */
using UnityEngine;

[ExecuteInEditMode]
public sealed class PostEffect_Vortex : PostEffectBase_Image
{
    #region Variables
    public Vector2 radius = new Vector2(0.4f, 0.4f);
    public float angle = 50.0f;
    public Vector2 center = new Vector2(0.5f, 0.5f);
    #endregion // Variables

    #region Functions
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        RenderDistortion(material, source, destination, angle, center, radius);
    }
    #endregion // Functions
}
