/*
 * Advances its ParticleSystem by real elapsed time each frame, so the effect keeps playing while
 * Time.timeScale is 0.
 */
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
    double lastTime;
    ParticleSystem particle;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }


    // Use this for initialization
    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        double currentTime = Time.realtimeSinceStartup;
        double timeStep = currentTime - lastTime;
        // Simulates the children too and does not restart, so the effect continues from where it
        // was.
        particle.Simulate((float)timeStep, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
