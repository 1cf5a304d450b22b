/*
 * Stores an integer id on a scene object, set in the inspector or by other code.
 */
using UnityEngine;

public class AchivementButton : MonoBehaviour
{
    public int id;
}
