/*
 * Places each child AI on its spline and gives it a random material, name and name colour, then
 * lets callers release or reset the group. InitializeAIs spaces the children by index, ReleaseAIs
 * sets canFollow on each, and Reset undoes that before initializing again.
 */
using UnityEngine;
using Dreamteck.Splines;
using DG.Tweening;

public class AIManager : MonoBehaviour
{
    [Header(" AI Management ")]
    public double initialPercent;
    public double percentStep;

    [Header(" Materials ")]
    public Material[] materials;

    [Header(" AI Names ")]
    public string[] aiNames;
    public Color[] aiNamesColors;

    // Start is called before the first frame update
    void Start()
    {
        InitializeAIs();
    }

    public void InitializeAIs()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            SplineFollower aiFollower = transform.GetChild(i).GetComponent<SplineFollower>();
            // Child i starts at initialPercent plus i steps, so 0.1 and 0.05 put child 2 at 0.2;
            // nothing here clamps the sum.
            aiFollower.SetPercent(initialPercent + (i * percentStep), false);
            // Each pick is independent, so AIs may share a look; every array must be non-empty.
            aiFollower.transform.GetChild(0).GetChild(1).GetComponent<SkinnedMeshRenderer>().material = materials[Random.Range(0, materials.Length)];
            aiFollower.transform.GetChild(0).GetComponent<AIController>().nameText.text = aiNames[Random.Range(0, aiNames.Length)];
            aiFollower.transform.GetChild(0).GetComponent<AIController>().nameText.color = aiNamesColors[Random.Range(0, aiNamesColors.Length)];
        }
    }

    public void ReleaseAIs()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).GetComponent<AIController>().canFollow = true;
        }
    }

    public void Reset()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            // Clears the flag ReleaseAIs sets; InitializeAIs then restores start positions and
            // rerolls looks.
            transform.GetChild(i).GetChild(0).GetComponent<AIController>().canFollow = false;
        }

        InitializeAIs();
    }
}
