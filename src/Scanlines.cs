/*
 * Passes every rendered camera frame through the material's shader, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Scanlines : MonoBehaviour {

    public Material material;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
