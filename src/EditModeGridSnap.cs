/*
 * In the editor and in play, rounds x and y to the nearest multiple of snapValue each frame and
 * sets z to depth.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditModeGridSnap : MonoBehaviour
{
    public float snapValue = 1f;
    public float depth = 0f;
    void Update()
    {
        // For example, snapValue 0.5 gives an inverse of 2, so x = 1.3 becomes Round(2.6) / 2 =
        // 1.5.
        float snapInverse = 1f / snapValue;
        float snappedX = Mathf.Round(transform.position.x * snapInverse) / snapInverse;
        float snappedY = Mathf.Round(transform.position.y * snapInverse) / snapInverse;
        float snappedZ = depth;

        transform.position = new Vector3(snappedX, snappedY, snappedZ);
    }
}
