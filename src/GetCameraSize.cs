/*
 * Copies the size stored on the CameraSize object onto this orthographic camera, at start and
 * every frame, but only once that object's setSize flag is true. A perspective camera, or a
 * missing CameraSize object, leaves the size unchanged.
 */
using UnityEngine;

public class GetCameraSize : MonoBehaviour
{
     public GameObject cameraSize;
  
    // Start is called before the first frame update
    void Start()
    {
        cameraSize = GameObject.Find("CameraSize");
        Camera currentCam = GetComponent<Camera>();
        if (currentCam.orthographic == true){
            if(cameraSize){
                if(cameraSize.GetComponent<CameraSize>().setSize){
                    currentCam.orthographicSize = cameraSize.GetComponent<CameraSize>().size;
                }
            }
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The object is looked up again every frame, so a CameraSize object created later is still
        // picked up.
        cameraSize = GameObject.Find("CameraSize");
        Camera currentCam = GetComponent<Camera>();
        if(cameraSize){
            if(currentCam.orthographic == true && cameraSize.GetComponent<CameraSize>().setSize == true){
                currentCam.orthographicSize = cameraSize.GetComponent<CameraSize>().size;
            }
        }
        
    }
}
