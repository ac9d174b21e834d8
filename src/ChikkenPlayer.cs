using UnityEngine;

/// <summary>
/// A player of the bank round. It may move only while IsSMove is set.
/// </summary>
public class ChikkenPlayer : MonoBehaviour
{
    public bool IsSMove;
}
