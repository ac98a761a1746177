/*
 * Base projectile that holds its Rigidbody2D, speed and side; subclasses add the motion.
 */
using UnityEngine;

[RequireComponent(typeof(Explosion))]
public class Missile : MonoBehaviour {
    protected Rigidbody2D rb2d;
    public float speed;
    public bool friendly;

    public virtual void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }
}
