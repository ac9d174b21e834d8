using UnityEngine;

/// <summary>
/// The player's pivot in the speed race. Once the finish sets Outside, the player has left the
/// slide and CharacterBehaviour drives the body.
/// </summary>
public class PlayerController_newFly : MonoBehaviour
{
    public bool Outside;

    void Update()
    {
        if (Outside)
        {
            Global_newFly.PlayerInsideTheSlide = false;
            Global_newFly.applyforce = true;
        }
    }
}
