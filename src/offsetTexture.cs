/*
 * Scrolls the _MainTex and _MaskTex of one material vertically by the same amount, based on
 * elapsed time.
 */
using UnityEngine;
public class offsetTexture : MonoBehaviour {
    public float scrollSpeed = 0.5f;
    public Material rend;
    
    void Start() {
        
    }
    private void Update()
    {
        // Offset grows with total play time. For example, scrollSpeed 0.5 gives 2 after 4 seconds.
        float offset = Time.time * scrollSpeed;
        rend.SetTextureOffset("_MainTex", new Vector2(0, offset));
        rend.SetTextureOffset("_MaskTex", new Vector2(0, offset));

    }
}
