/*
 * Registers a trigger at the very end of this racer's spline. When the racer reaches it, the racer
 * is counted in a shared finish tally, detached from the spline, pushed with random force, and
 * made kinematic again after 1.5 seconds. AI racers only stop their speed changes, while the
 * player also stores its placing and turns on the finish UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dreamteck.Splines;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Events;

public class FinishPointTrigger : MonoBehaviour
{
    public Service service;
    SplineFollower SF;
    Rigidbody rb;
    public GameObject pivotPoint;
    public ParticleSystem confettiParticles;
    /// <summary>
    /// Every racer carrying this script overwrites it in Start, so it points at whichever ran last.
    /// </summary>
    public static FinishPointTrigger instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        SF = GetComponent<SplineFollower>();
        rb = GetComponent<Rigidbody>();
        // Position 1 is the spline's end, and the Forward type fires only when it is crossed
        // moving forward.
        SF.AddTrigger(FinishBehaviour, 1, Trigger.Type.Forward);
    }
    IEnumerator finish()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        GetComponent<Rigidbody>().isKinematic = true;
    }
    void FinishBehaviour()
    {
        // Push strength is random between 300 and 700 along the racer's facing.
        Vector3 forceToadd = Random.Range(300f, 700f) * transform.forward;
        if (gameObject.tag == "Ai")
        {
            Global_newFly.PlayerFinished = Global_newFly.PlayerFinished + 1;
            // Setting Shooted stops the AI's speed coroutine and its Update easing.
            GetComponent<AiBehaviour>().Shooted = true;
        }
        else
        {
            pivotPoint.GetComponent<PlayerController_newFly>().Outside = true;
            Global_newFly.PlayerFinished = Global_newFly.PlayerFinished + 1;
            // Arrival order gives the placing, for example two AIs ahead leave the player at 3.
            Global_newFly.OurPlayerFinishLvl = Global_newFly.PlayerFinished;
            Camera.main.GetComponent<Global_newFly>().mam.SetActive(true);
            transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
            Camera.main.GetComponent<Global_newFly>().FinishedPos.SetActive(true);
            Camera.main.GetComponent<Global_newFly>().FinishedPos.GetComponent<YouAre>().SetText();
        }
       
        // With the follower removed and the body non-kinematic, the added forces actually move the
        // racer.
        Destroy(GetComponent<SplineFollower>());
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddForce(forceToadd);
        GetComponent<Rigidbody>().AddForce(Random.Range(-300f, 300f), 0, 0);
        StartCoroutine("finish");
    }
}
