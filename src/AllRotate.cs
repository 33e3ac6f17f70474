/*
 * Turns this object one degree about its local X axis each frame.
 */
using UnityEngine;

public class AllRotate : MonoBehaviour {
    void Update () {
        transform.Rotate(1, 0, 0);
    }
}
