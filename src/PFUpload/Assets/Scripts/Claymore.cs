/*
 * Tripwire charge. Every 0.1 s it casts a horizontal ray of length checkDistance, starting 0.3
 * above its position, in the direction it faces and against the opposing layer. A hit while the
 * explosion has not yet gone off triggers the Death component.
 */
using UnityEngine;

[RequireComponent(typeof(Explosion))]
public class Claymore : MonoBehaviour {

    public float checkDistance;
    private RaycastHit2D hit;
    private Explosion explosion;

    private LayerMask enemyCheckLayer;

    public bool friendly;

    // Use this for initialization
    void Awake () {
        explosion = GetComponent<Explosion>();
        // friendly has to be set before Awake runs; ItemClaymore sets it on the prefab before it
        // creates the copy.
        if (friendly)
        {
            enemyCheckLayer = LayerMask.GetMask("Enemy");
        }
        else
        {
            enemyCheckLayer = LayerMask.GetMask("Player");
        }
        // A Y rotation of 180 or more means the object is flipped to face left, which gives −1.
        direction = transform.rotation.eulerAngles.y >= 180 ? -1 : 1;
        InvokeRepeating("checkForEnemys", 0.1f, 0.1f);
    }

    float direction;
    void checkForEnemys()
    {
        hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.3f), new Vector2(1 * direction, 0), checkDistance, enemyCheckLayer);
        if (hit && !explosion.exploded)
        {
            explosion.deathComponent.Kill();
        }
    }
}
