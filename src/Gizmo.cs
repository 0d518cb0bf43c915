/*
 * Draws a yellow wire sphere of radius distanceCast around the object in the Scene view.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour
{
    public float distanceCast;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, distanceCast);
    }
}
