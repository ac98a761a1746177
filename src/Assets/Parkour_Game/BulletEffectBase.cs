/*
 * Forwards 2D collisions to an onCollision method that subclasses implement.
 */
using UnityEngine;

public abstract class BulletEffectBase : MonoBehaviour
{
    public void OnCollisionEnter2D(Collision2D coll)
    {
        onCollision(coll);
    }

    public abstract void onCollision(Collision2D coll);
}
