using FluffyUnderware.Curvy.SWS;
using UnityEngine;

/// <summary>
/// Carries the water-runner player down the slide at Speed units a second along its forward
/// direction, and sideways (level, at right angles to it) by its MovePlayer1's Steer in units a
/// second, while a control is chosen. A "speedup" pad raises Speed.
/// </summary>
public class SplineWalker : MonoBehaviour
{
    public float Speed = 4;

    void Update()
    {
        if (!choosecontrol.touch && !choosecontrol.tilt)
        {
            return;
        }
        transform.Translate(Vector3.forward * Speed * Time.deltaTime);
        Vector3 side = Vector3.Cross(Vector3.up, transform.forward).normalized;
        transform.Translate(side * GetComponent<MovePlayer1>().Steer * Time.deltaTime, Space.World);
    }
}
