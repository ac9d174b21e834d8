/*
 * Each frame moves the camera a fraction of the way toward FollowedObject plus fixed offsets, and
 * Start caps the frame rate at 60.
 */
using UnityEngine;

public class CameraFollow_newFly : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset, Zoffset, Xoffset;
    public static float newxoffset, newyoffset, newzoffset;

    public float Smoothness;
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        Vector3 pos =new Vector3(FollowedObject.position.x+Xoffset,FollowedObject.position.y + Yoffset, FollowedObject.position.z + Zoffset);
        // With Smoothness 0.1 and a 10-unit gap, the camera closes 1 unit this frame.
        transform.position = Vector3.Lerp(transform.position, pos, Smoothness);
       
    }
}
