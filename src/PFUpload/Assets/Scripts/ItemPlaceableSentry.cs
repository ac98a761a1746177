/*
 * Item that drops a timed sentry turret at the holder's position. Awake scales rotation speed,
 * shoot cooldown and lifetime by level once, and writes the results back into the serialized
 * fields. Use works only on ground: it spends one amount, creates the prefab, tags it and copies
 * lifetime, fire rate, rotation speed and damage onto the Sentry child. getCooldown restarts the
 * cooldown only on ground.
 */
using UnityEngine;

public class ItemPlaceableSentry : ItemDamage
{
    public GameObject sentryPrefab;

    public override void Awake()
    {
        base.Awake();
        CalculateRotationSpeed();
        CalculateShootCooldown();
        CalculateTimeTilDestroy();
    }

    private void CalculateRotationSpeed()
    {
        // Multiplies by 1 + level, so level 1 doubles the speed and base 30 at level 2 becomes 90.
        rotationSpeed = rotationSpeed + level * rotationSpeed;
    }
    public int getRotationSpeed()
    {
        return rotationSpeed;
    }

    public float getTimeTilDestroy()
    {
        return timeTilDestroy;
    }
    public void CalculateTimeTilDestroy()
    {
        // Level 3 multiplies by 2, turning the default 2 s into 4 s.
        timeTilDestroy = timeTilDestroy * (1 + (((float)level - 1) * 0.5f));
    }

    private void CalculateShootCooldown()
    {
        // Level 3 divides by 1.2.
        shootCooldown = shootCooldown / (1 + (((float)level - 1) * 0.1f));
    }

    public float GetShootCooldown()
    {
        return shootCooldown;
    }

    /// <summary>
    /// These three are set in the Inspector and overwritten by the scaled values in Awake.
    /// </summary>
    public int rotationSpeed;
    public float shootCooldown;
    public float timeTilDestroy = 2f;

    public override void Use(PFCharacterMovement controller)
    {
        if (controller.isOnGround())
        {
            amount--;
            GameObject sentry = Instantiate(sentryPrefab);
            // A sentry placed by the player becomes Untagged; any other holder passes its own tag
            // on.
            if (holder.tag == "Player")
            {
                sentry.tag = "Untagged";
            }
            else
            {
                sentry.tag = holder.tag;
            }
            sentry.GetComponent<Death>().timeToLive = getTimeTilDestroy();
            sentry.transform.position = controller.transform.position;
            Sentry comp = sentry.GetComponentInChildren<Sentry>();
            comp.shootCooldown = GetShootCooldown();
            comp.rotationSpeed = getRotationSpeed();
            comp.damage = getDamage();
            // The holder's Y rotation becomes the sentry's Z angle, so 180 turns it to point the
            // other way.
            comp.transform.eulerAngles = new Vector3(0, 0, holder.transform.eulerAngles.y);
        }
    }

    protected override float getCooldown(PFCharacterMovement controller)
    {
        // When not on ground the counter stays as it is, so the failed press starts no cooldown.
        return controller.isOnGround() ? cooldown : cooldownCounter;
    }
}
