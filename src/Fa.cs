using UnityEngine;

//有問題 無用
public class Fa : MonoBehaviour
{
    private void Awake()
    {
    }
}
