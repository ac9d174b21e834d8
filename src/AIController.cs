/*
 * Drives one rival racer along a spline. While canFollow is set, Update passes the current speed
 * to its SplineFollower, and at randomized intervals a coroutine eases the follower's roll offset
 * to a random angle. When the rival bumps the player, it is knocked out if the player's follower
 * is level with or ahead of its own; otherwise it boosts, jumping its speed up and easing back
 * down. A knock-out shows a toast, adds coins, hides the rival and spawns a short-lived copy of
 * Depth in the rival's material. A Finish trigger hands the body to physics for a jump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Dreamteck.Splines;

public class AIController : MonoBehaviour
{
    public Service service;
    public GameObject toast , Depth;
    [Header(" Spline Management ")]
    public SplineFollower follower;
    /// <summary>
    /// Start reassigns both speeds for each scene, so these initializers only hold until then.
    /// </summary>
    float initialSpeed = 13;
    float boostSpeed = 27;

    public float smooth;
    float speed;

    [HideInInspector]
    public bool canFollow;

    [Header(" Positionning ")]
    public Animator animator;
    Vector3 initialLocalPosition;
    Rigidbody rig;

    [Header(" Name ")]
    public TextMesh nameText;

    [Header(" Behavior ")]
    public float timeBetweenChange = 3;
    public float maxAngle = 80;
    public float angleSmooth;
    bool canRotate = true;

    bool canBoost = true;

    Transform parentFollower;

    float timer;
    float nextTime;

    void Start()
    {
        // Scene "Fly3" runs at 35 and 60; every other scene runs at 13 and 27.
        if(SceneManager.GetActiveScene().name == "Fly3"){
            initialSpeed = 35;
            boostSpeed = 60;
        }else{
            initialSpeed = 13;
            boostSpeed = 27;
        }
        // Copies the rival's skin material onto the Depth template, so the knock-out copy spawned
        // in Explode matches it.
        Depth.GetComponent<Renderer>().material = gameObject.transform.Find("Cube").GetComponent<SkinnedMeshRenderer>().material;
        toast.gameObject.SetActive(false);
        parentFollower = follower.transform;

        rig = GetComponent<Rigidbody>();

        canFollow = false;
        speed = initialSpeed;

        initialLocalPosition = transform.localPosition;

        // The first tilt comes after timeBetweenChange plus a random offset; with the default 3
        // that is between 1 and 5 seconds.
        nextTime = timeBetweenChange + Random.Range(-2f, 2f);
    }
    void OnEnable()
    {
        // A knock-out hides the rival, which stops a running tilt or boost before it restores these,
        // and leaves its collider a trigger. A reset shows it again from here.
        GetComponent<CapsuleCollider>().isTrigger = false;
        speed = initialSpeed;
        canRotate = true;
        canBoost = true;
    }
    void Update()
    {
        if (canFollow)
        {
            Follow();
        }
        else
        {
            // Zeroing followSpeed holds the follower in place while racing is off, such as during
            // the countdown.
            follower.followSpeed = 0;
        }
    }

    void Follow()
    {
        follower.followSpeed = speed;
        // Pins the body to the local offset captured in Start, undoing any displacement relative
        // to the follower.
        transform.localPosition = initialLocalPosition;

        timer += Time.deltaTime;
        if (timer >= nextTime)
        {
            timer = 0;
            nextTime = timeBetweenChange + Random.Range(-2f, 2f);

            // canRotate stays false while a tilt runs, so a timer tick during a tilt is skipped
            // rather than starting a second coroutine.
            if (canRotate)
            {
                StartCoroutine("RotateCoroutine");
            }
        }
    }

    IEnumerator RotateCoroutine()
    {
        canRotate = false;

        // Only the roll (z) changes; x and y keep the offset's current values.
        float targetAngle = Random.Range(-maxAngle, maxAngle);
        Vector3 targetAngles = follower.motion.rotationOffset;
        targetAngles.z = targetAngle;

        // MoveTowards lands exactly on the target, so the exact comparison ends the loop; for
        // example, 0 to 60 at an angleSmooth of 2 takes 30 frames.
        while (follower.motion.rotationOffset != targetAngles)
        {
            follower.motion.rotationOffset = Vector3.MoveTowards(follower.motion.rotationOffset, targetAngles,angleSmooth);

            yield return null;
        }

        canRotate = true;
        yield return null;
    }

    #region Boost
    public void Boost()
    {
        // A boost that arrives while another is running is dropped, and speed keeps easing from
        // the first peak.
        if (canBoost)
        {
            StartCoroutine("BoostCoroutine");
        }
    }

    IEnumerator BoostCoroutine()
    {
        Debug.Log("Boosting");
        canBoost = false;

        speed = boostSpeed;

        // Each frame closes a fraction smooth of the gap. With smooth 0.1 and speeds 27 to 13, the
        // gap goes 14, 12.6, 11.34 and so on until it is under 0.1, and then speed snaps to
        // initialSpeed.
        while (Mathf.Abs(speed - initialSpeed) > 0.1f)
        {
            speed = Mathf.Lerp(speed, initialSpeed, smooth);

            yield return null;
        }

        speed = initialSpeed;

        canBoost = true;
    }
    #endregion

    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.tag == "Player")
        {
            service.CallShowPhoneShake(35);
            SplineFollower playerFollower = other.gameObject.GetComponent<PlayerController>().parentFollower;
            // The rival loses when the player is level with or ahead of it on the track; otherwise
            // it pushes ahead with a boost.
            if (playerFollower.result.percent >= follower.result.percent)
            {
                Explode();
            }
            else
            {
                Boost();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Finish"))
        {
            animator.Play("Jump");
            // Hands the body to physics with a velocity of 7 times (forward + 1.5 up); a flat
            // forward gives 7 forward and 10.5 up.
            rig.isKinematic = false;
            rig.useGravity = true;
            rig.drag = 0.5f;
            rig.velocity = (transform.forward + (Vector3.up * 1.5f)) * 7;
        }
    }

    #region Public functions
    /// <summary>
    /// Called between races; it replays the idle animation, restores the position from Start and
    /// stills the body.
    /// </summary>
    public void ResetAI()
    {
        animator.Play("Bouee");

        // rig is set in Start, so a reset before Start only replays the animation.
        if (rig == null)
            return;
        transform.localPosition = initialLocalPosition;
        rig.useGravity = false;
        rig.drag = 0;
        rig.velocity = Vector3.zero;
    }

    public void SetPercent(double percent)
    {
        follower.SetPercent(percent, false);
    }
    #endregion

    void Explode()
    {
        showToast();
        Invoke("hideToast", 1.5f);
        // COINS is static on GameController, and UpdateCoinsTexts also writes it to PlayerPrefs.
        GameController.COINS += 15;
        FindObjectOfType<GameController>().UpdateCoinsTexts();
        nameText.text = string.Empty;
        // The trigger flag and deactivation take the knocked-out rival out of collisions; OnEnable
        // clears the trigger flag again.
        gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
        gameObject.SetActive(false);
        Depth.GetComponent<Renderer>().material = gameObject.transform.Find("Cube").GetComponent<SkinnedMeshRenderer>().material;
        // The copy appears at the rival's position and is destroyed after 3 seconds.
        GameObject person = Instantiate (Depth, gameObject.transform.position, Quaternion.identity);
        Destroy(person,3);
    }
    public void HideAI_oo()
    {
        gameObject.SetActive(false);
    }
    public void showToast(){
        toast.gameObject.SetActive(true);
    }
    public void hideToast(){
        toast.gameObject.SetActive(false);
    }
}
