/*
 * Component with no fields or behaviour beyond an empty constructor.
 */
using UnityEngine;

public class UnplacedHandler : MonoBehaviour
{
    public UnplacedHandler()
    {

    }
}
