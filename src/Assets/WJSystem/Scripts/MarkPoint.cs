/*
 * Draws a wire sphere of the chosen colour and radius at the object's position in the Scene view,
 * to mark a point in the editor.
 */
using UnityEngine;

public class MarkPoint : MonoBehaviour
{
    [Range(0.01f,10)]
    public float radius = 0.25f;
    public Color color = Color.green;

    void OnDrawGizmos()
    {        
        Gizmos.color = color;

        Gizmos.DrawWireSphere(transform.position,radius);
    }
}
