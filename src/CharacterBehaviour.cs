using UnityEngine;

public class CharacterBehaviour : MonoBehaviour
{
    public Service service;
    Rigidbody rb;
    public GameObject PivotPoint;
    public GameObject OurSpline;
    public GameObject BackBtn;
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        if (!Global_newFly.PlayerInsideTheSlide && Global_newFly.applyforce)
        {
            //The velocity with which player with slide
            Vector3 vel = transform.forward * 10;
            // Only the horizontal velocity is set, 10 along the facing direction; keeping y lets
            // gravity still act.
            rb.velocity = new Vector3(vel.x, rb.velocity.y, vel.z);
        }
        if (!Global_newFly.PlayerInsideTheSlide && Input.touchCount > 0)
        {
            //The direction of rotation
            float rotationDir = Input.touches[0].deltaPosition.x * 0.1f * Mathf.Deg2Rad;
            transform.RotateAround(Vector3.up, rotationDir);
        }
    }
}
