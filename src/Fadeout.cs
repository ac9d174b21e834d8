/*
 * Fades its sprite to fully transparent over one second at start.
 */
using UnityEngine;
using DG.Tweening;
public class Fadeout : MonoBehaviour {
    SpriteRenderer sp;
    void Start()
    {
        sp = GetComponent<SpriteRenderer>();
        sp.DOKill();
        sp.DOFade(0f, 1f);
    }

    void Update () {

    }
}
