using DG.Tweening;
using UnityEngine;

public class MoveDash : MonoBehaviour {

    // Use this for initialization
    void Start () {
        transform.DOLocalMoveX(0, 0.2f);
    }
}
