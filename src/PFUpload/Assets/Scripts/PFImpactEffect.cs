/*
 * Settings for a single effect. PFImpactHandler places it offset units along the contact normal.
 */
using UnityEngine;

public class PFImpactEffect : MonoBehaviour
{
    public float duration;
    public float offset;
}
