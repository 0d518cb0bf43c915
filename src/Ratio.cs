using UnityEngine;

/// <summary>
/// Sits on the camera and keeps it at the game's aspect, letterboxing or pillarboxing its rect for the
/// screen size it is handed.
/// </summary>
public class Ratio : MonoBehaviour
{
    public float targetAspect = 16f / 9f;
    public float width;
    public float height;

    void Start()
    {
        Reload(Screen.width, Screen.height);
        SetCamera();
    }

    public void Reload(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public void SetCamera()
    {
        // Below 1 the screen is narrower than the game, so bars go above and below.
        float scaleHeight = (width / height) / targetAspect;
        if (scaleHeight < 1f)
        {
            GetComponent<Camera>().rect = new Rect(0f, (1f - scaleHeight) / 2f, 1f, scaleHeight);
        }
        else
        {
            float scaleWidth = 1f / scaleHeight;
            GetComponent<Camera>().rect = new Rect((1f - scaleWidth) / 2f, 0f, scaleWidth, 1f);
        }
    }
}
