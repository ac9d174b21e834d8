using UnityEngine;

public class CameraController : MonoBehaviour
{
    [Header(" Target ")]
    public Transform target;

    private Vector3 initialOffset;

    // Start is called before the first frame update
    void Start()
    {
        // The offset is taken once, so the camera keeps its starting distance and ignores the
        // target's rotation.
        initialOffset = transform.position - target.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target.position + initialOffset;
    }
}
