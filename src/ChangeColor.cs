/*
 * Each time this object is enabled, gives its skinned mesh random materials 1.5 s apart and copies
 * each colour to Soap's particle start colour.
 */
using System.Collections;
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    public Material[] cubeMaterial;

    public GameObject Soap;

    void OnEnable()
    {
        StartCoroutine(TimerCoroutine());
    }

    IEnumerator TimerCoroutine()
    {
        int timer = 2;

        for (int i = 0; i < timer; i++)
        {
            timer++;

            // Integer Random.Range excludes its upper bound, so indices run 0–8 and cubeMaterial
            // needs at least nine entries.
            gameObject.GetComponent<SkinnedMeshRenderer>().material = cubeMaterial[Random.Range(0, 9)];
            Soap.GetComponent<ParticleSystem>().startColor = gameObject.GetComponent<SkinnedMeshRenderer>().material.color;

            yield return new WaitForSeconds(1.5f);
        }
        yield return new WaitForSeconds(1.5f);
    }
}
