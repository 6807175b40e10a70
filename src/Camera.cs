/*
 * Each frame after updates run, moves this object toward the target's position plus offset by a
 * fixed fraction.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{

    public float smoothSpeed = 0.125f;
    public Vector3 offset = new Vector3(0, 0, -10);
    public Transform target; // 플레이어를 할당할 곳

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;
            // Each call closes smoothSpeed of the remaining gap; with 0.125, an 8-unit gap shrinks
            // to 7.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = smoothedPosition;
        }
    }
}
