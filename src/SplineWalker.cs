using UnityEngine;

/// <summary>
/// Carries the water-runner player down the slide at Speed units a second along its forward
/// direction. A "speedup" pad raises Speed.
/// </summary>
public class SplineWalker : MonoBehaviour
{
    public float Speed = 4;

    void Update()
    {
        transform.Translate(Vector3.forward * Speed * Time.deltaTime);
    }
}
