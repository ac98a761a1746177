/*
 * Squashes a trampoline when the player lands on it from above and bounces them with jumpStrength
 * when they leave it moving upward fast enough.
 */
using UnityEngine;
using System.Collections;

public class Trampoline : MonoBehaviour
{

    [Header("Settings")]
    public float jumpStrength;
    [Header("Sprites & Colliders")]
    public Sprite spriteUp;
    public Sprite spriteDown;
    public BoxCollider2D solid;

    SpriteRenderer rendi;

    void Start()
    {
        this.rendi = GetComponent<SpriteRenderer>();
    }

    public void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            // Only entries with the player above the middle (y offset over 0.5) count as landing;
            // contact from the side or below is ignored.
            if (c.transform.position.y < transform.position.y + 0.5f)
            {
                return;
            }
            // The squashed solid collider is the lower half of the full 1×1 box, with its center
            // at half the new height.
            solid.offset = new Vector2(0, 0.313f);
            solid.size = new Vector2(1, 0.626f);
            rendi.sprite = spriteDown; 
        }
    }


    public void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            // The bounce needs both an upward speed over 3 and a position above the middle, so
            // walking off the side does not launch the player.
            if (c.attachedRigidbody.velocity.y > 3)
			{
				if (c.transform.position.y > transform.position.y + 0.5f)
				{
					c.attachedRigidbody.velocity = new Vector2 (c.attachedRigidbody.velocity.x, jumpStrength);
				}
			}
            rendi.sprite = spriteUp;
            StartCoroutine(onExit());
        }
    }

    /// <summary>
    /// Restores the full-height collider 0.2 s after exit, giving the bounce time to carry the
    /// player clear first.
    /// </summary>
    IEnumerator onExit()
    {
        yield return new WaitForSeconds(0.2f);
        solid.offset = new Vector2(0, 0.5f);
        solid.size = new Vector2(1, 1);
    }
}
