/*
 * Abstract base for held weapons. Every frame it places the weapon at its offset in the holder. It
 * plays an equip sound when the player starts using it, and it computes damage from the level and
 * global modifiers. isFiring is refreshed in LateUpdate from the holder's shoot input, so anything
 * reading it during Update sees the value from the previous frame.
 */
using UnityEngine;

public abstract class Weapon : Item
{
	#region variables
	[Header("General")]
	public float baseDamage;
	public Vector2 weaponOffset;
	public Transform muzzle;
	public float equipTime;
	public float unEquipTime;

	[Header("NPC Specific")]
	public float npcDamage;

	[Header("Sound")]
	public AudioClip shootSound;
	public AudioClip equipSound;
	protected AudioSource audioSource;

	[HideInInspector]
	public bool isFiring;
	#endregion

	protected Weapon() : base()
	{
	}

	public abstract bool hasAmmo();

	public override void Awake()
	{
		base.Awake();
		audioSource = base.GetComponent<AudioSource>();
	}

	public virtual void PlayerStart()
	{
		// The equip sound plays only when the source is enabled and its object is active.
		if (audioSource.enabled && audioSource.gameObject.activeSelf)
		{
			audioSource.PlayOneShot(equipSound);
		}
	}
	public float GetDamage()
	{
		if (holder.tag == "Player")
		{
			// Player damage scales with level. For example, base 10 at level 2 gives (10 * 1.1 +
			// modifier) * multiplier.
			return ((baseDamage * (0.8f + level * 0.15f) + PFGameHandler.instance.PLAYERDAMAGE_MODIFIER) * PFGameHandler.instance.PLAYERDAMAGE_MULTIPLIER);
		}
		else
		{
			// NPC damage grows by half of npcDamage for each difficulty step above 1. For example,
			// 10 at difficulty 3 gives 20.
			return npcDamage * ((PFGameHandler.instance.globalDifficulty - 1.0f) * 0.5f) + npcDamage;
		}
	}

	public void AddDamage(float damage)
	{
		baseDamage += damage;
	}

	public override void Update()
	{
		base.Update();
		transform.localPosition = weaponOffset;
	}

	public virtual void LateUpdate()
	{
		isFiring = holder.shouldShoot();
	}
}
