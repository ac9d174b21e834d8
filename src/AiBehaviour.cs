/*
 * Drives an AI racer that rides a SplineFollower. Start swaps a placeholder model for a randomly
 * picked man or woman prefab and launches a coroutine that, every 4 to 7 real seconds, tilts the
 * first child and shifts a target speed. Update eases the follower's real speed toward that
 * target. Once Shooted is set, the speed changes stop, and ShootAndKill hands the body to physics,
 * flings it and destroys it four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dreamteck.Splines;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class AiBehaviour : MonoBehaviour
{
    public GameObject Women, Man;
    public bool Shooted = false;
    public float CurrentFollowSpeed;
    void Start()
    {
        StartCoroutine("RandomizeSpeed");
        // Seeding the target with the inspector speed means Update's lerp changes nothing until
        // the first random round.
        CurrentFollowSpeed = GetComponent<SplineFollower>().followSpeed;
        // The integer Range excludes its maximum, so this yields 0 or 1 with equal odds.
        int randomSex = Random.Range(0, 2);
        if (randomSex == 0)
        {
            //create a man
            GameObject newCharacter = Instantiate(Man, transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.transform.position, transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.transform.rotation);
            // Parenting under the grandchild puts the new model where the placeholder sat, so it
            // moves and tilts with the racer.
            newCharacter.transform.parent = transform.GetChild(0).transform.GetChild(0).transform;
        }
        else
        {
            //create a women
            GameObject newCharacter = Instantiate(Women, transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.transform.position, transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.transform.rotation);
            newCharacter.transform.parent = transform.GetChild(0).transform.GetChild(0).transform;
        }
        // The placeholder is the grandchild's third child; its position and rotation were copied
        // above, before it is removed.
        Destroy(transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject);
    }
    IEnumerator RandomizeSpeed()
    {
        //Wait for 4 to 7 seconds
        yield return new WaitForSecondsRealtime(Random.Range(4f, 7f));
        // When Shooted is already true, no new round is scheduled, so the loop ends here.
        if (!Shooted)
        {

            // Tweens only the roll (Z) of the first child to a random angle within ±40 degrees
            // over one second, keeping its X and Y.
            transform.GetChild(0).transform.DOLocalRotate(new Vector3(transform.GetChild(0).transform.localEulerAngles.x, transform.GetChild(0).transform.localEulerAngles.y, Random.Range(-40f, 40f)), 1);
            //Change the velocity of this AI
            float change = Random.Range(-3f, 5f);
            // Changes add up across rounds, for example 10 then +4 then -2 gives 12, so the target
            // wanders from its start and rises by 1 per round on average.
            CurrentFollowSpeed = CurrentFollowSpeed + change;
            StartCoroutine("RandomizeSpeed");

        }
    }
    private void Update()
    {
        if (!Shooted)
        {
            // Moves 20% of the remaining gap each frame, for example 10 toward 15 gives 11, then
            // 11.8.
            GetComponent<SplineFollower>().followSpeed = Mathf.Lerp(GetComponent<SplineFollower>().followSpeed, CurrentFollowSpeed, 0.2f);
        }
    }

    IEnumerator Kill()
    {
        // Realtime waiting ignores Time.timeScale, so removal comes four real seconds after the
        // hit.
        yield return new WaitForSecondsRealtime(4f);
        Destroy(gameObject);
    }
    public void ShootAndKill()
    {
        Shooted = true;
        // The follower has to go, otherwise it keeps placing the body on the spline and overrides
        // the forces below.
        Destroy(GetComponent<SplineFollower>());
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddForce(500, 200, 0);
        GetComponent<Rigidbody>().AddTorque(500, 200, 0);
        StartCoroutine("Kill");
    }
}
