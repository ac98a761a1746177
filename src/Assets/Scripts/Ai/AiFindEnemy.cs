/*
 * Finds and keeps the target for the other Ai components. At most once every checkCoolDown
 * seconds, it looks for Player-tagged colliders within targetRadius and confirms each with a
 * raycast. Once it has a target, it sets ai.blockRandomMovement so random wandering stops, and
 * decides each check whether to drop the target. Being hit by a player bullet targets the player
 * at once.
 */
using UnityEngine;

[RequireComponent(typeof(Ai))]
public class AiFindEnemy : AiComponents
{
    [Tooltip("Legt fest ob die AI im kompletten sichtfeld oder nur einer geraden linie nach gegnern schauen soll")]
    public bool fov180; //gibt an ob die KI nur links und recht raycasten soll oder im 360 Grad winkel
    public float targetRadius; //gibt den Radius in dem die KI gegner finden kann
    public LayerMask targetRayCastLayers; //gibt die Layers an in der die KI nach gegnern suchen kann
    public GameObject target; //gefundenes target
    [HideInInspector]
    public Ai ai; //Ai Klasse welche die KI repräsentiert
    public float checkCoolDown = 0.5f; //gibt den letzen Check Cooldown an

    private float lastCheck; //gibt den letzen Check an (weird scheiß)
    private Hitpoints hp;
    private AiKnifeman knifeMan;

    private void Awake()
    {
        ai = GetComponent<Ai>();
        hp = GetComponent<Hitpoints>();
        knifeMan = GetComponent<AiKnifeman>();
    }

    void OnEnable()
    {
        // The handler added here is removed in OnDisable. Delegates built from the same method and
        // instance compare equal, so the new instance there still matches.
        hp.HitEvent += new System.EventHandler<HitpointsEventArgs>(Hp_HitEvent);
    }

    private void Hp_HitEvent(object sender, HitpointsEventArgs e)
    {
        if (PFGameHandler.instance.player != null)
        {
            // Only hits whose source is on the BulletPlayer layer make the player the target, and
            // a knifeman is sent straight into its attack state.
            if (e.source.layer == LayerMask.NameToLayer("BulletPlayer"))
            {
                target = PFGameHandler.instance.player.gameObject;
                if (knifeMan)
                {
                    knifeMan.state = AiKnifeman.State.ATTACKING;
                }
            }
        }
    }

    void OnDisable()
    {
        hp.HitEvent -= new System.EventHandler<HitpointsEventArgs>(Hp_HitEvent);
    }

    public override void UpdateAi()
    {
        // While a knifeman runs away, no checks run, so it does not pick up the target it just
        // dropped.
        if (knifeMan && knifeMan.state == AiKnifeman.State.RUNNING)
            return;

        // lastCheck starts at 0, so the first check waits until Time.time reaches checkCoolDown.
        if (Time.time >= lastCheck + checkCoolDown)
        {
            if (target == null)
            {
                ai.blockRandomMovement = false;
                Collider2D[] hits = Physics2D.OverlapCircleAll(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), targetRadius, targetRayCastLayers);

                foreach (Collider2D col in hits)
                {
                    if (col && col.tag == "Player")
                    {
                        Vector2 direction;
                        // Without fov180 the ray goes only straight ahead in the facing direction.
                        // A player behind, above or below is missed even inside targetRadius.
                        if (!fov180)
                        {
                            direction = ai.left ? Vector2.left : Vector2.right;
                        }
                        else
                        {
                            direction = col.transform.position - gameObject.transform.position;
                        }

                        // The ray starts 0.5 above the pivot and must hit that same collider
                        // first. Any closer collider on targetRayCastLayers blocks the sighting.
                        RaycastHit2D hit = Physics2D.Raycast(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f), direction, targetRadius, targetRayCastLayers);

                        if (hit && hit.transform == col.transform)
                        {
                            target = col.gameObject;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Kept true on every check while a target exists, and cleared only on a check made
                // without one.
                ai.blockRandomMovement = true;

                //check to loose the enemy we followed

                RaycastHit2D hit = Physics2D.Raycast(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f), target.transform.position - gameObject.transform.position, targetRadius + 1f, targetRayCastLayers);

                // When something other than the player blocks the view, the target is dropped only
                // if it is more than 4 units higher or lower.
                if (hit)
                {
                    if (hit.transform.tag != "Player")
                    {
                        if (Mathf.Abs(gameObject.transform.position.y - target.transform.position.y) > 4f)
                        {
                            target = null;
                        }
                    }
                }
                else
                {
                    // When the ray hits nothing, the target is dropped only beyond targetRadius +
                    // 3. With targetRadius 6, a player 8 away is kept and one 9.5 away is dropped.
                    if(Vector3.Distance(target.transform.position,gameObject.transform.position) > targetRadius +3)
                    {
                        target = null;
                    }
                }
            }
            // The cooldown restarts only when a check actually ran.
            lastCheck = Time.time;
        }
    }
}
