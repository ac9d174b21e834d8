/*
 * Declares a MonoBehaviour with no members, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenuloadads : MonoBehaviour
{
}
