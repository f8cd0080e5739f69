/*
 * Destroys any object that enters this 2D trigger and raises a Captured event carrying it.
 */
using UnityEngine;

public class CapturePoint : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);

        // trigger event CAPTURED
        EventManager.TriggerEvent("Captured", other.gameObject, null);
    }
}
