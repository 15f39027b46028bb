/*
 * Marks the object's position in the Scene view with a light icon gizmo.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
using System.Security;

[Serializable]
public class bonusLocator : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Light Gizmo.tiff");
    }
}
