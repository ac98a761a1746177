/*
 * Abstract base that only holds a damage value for subclasses.
 */
using UnityEngine;

public abstract class DamageIntersect : MonoBehaviour
{
    public float damage;
}
