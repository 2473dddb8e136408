/*
 * Declares an abstract MonoBehaviour base class that has no members of its own.
 */
using UnityEngine;

public abstract class GUIEventReceiver : MonoBehaviour
{
}
