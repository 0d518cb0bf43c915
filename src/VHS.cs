/*
 * Sends each rendered camera frame through the material's shader, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VHS : MonoBehaviour {

    public Material material;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
