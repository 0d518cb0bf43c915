/*
 * Runs each rendered camera frame through the assigned material's shader, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CRT : MonoBehaviour {

    public Material material;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
