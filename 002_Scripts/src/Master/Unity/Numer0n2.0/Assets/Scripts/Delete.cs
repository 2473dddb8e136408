/*
 * Destroys its game object during the first Update in which its y position is below -2.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Box : UnityEngine.MonoBehaviour
{
    public virtual void Update()
    {
        if (!(transform.position.y >= 0 - 2))
        {
            UnityEngine.Object.Destroy(((GameObject)((Component)this).gameObject));
        }
    }
}
