/*
 * Holds an orthographic camera size and a flag saying it has been set.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour
{
    public float size;
    public bool setSize;

    public void SetCameraSize(float newSize){
        setSize = true;
        size = newSize;
    }
}
