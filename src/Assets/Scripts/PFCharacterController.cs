/*
 * Abstract base for characters whose subclasses supply input decisions. Start instantiates the
 * loadout under weaponAnchor. Update applies facing, firing, item use and switching each frame. A
 * weapon switch is a timed chain: StartChangeWeapon, then PutDownWeapon waits unEquipTime,
 * ChangeWeapon swaps, and PutUpWeapon waits equipTime before EnableWeapon clears isChangingWeapon.
 */
using System;
using UnityEngine;

public abstract class PFCharacterController : MonoBehaviour
{
	/// <summary>
	/// Prefab references. For the player, Start may overwrite them from LoadoutInfos and then
	/// instantiates copies.
	/// </summary>
	public Weapon primarySlot;
	public Weapon secondarySlot;
	public Item itemSlot;
	public ItemPerk perkSlot;
	public Transform weaponAnchor;
	/// <summary>
	/// Runtime copies made in Start, which are the objects the getters return.
	/// </summary>
	private Weapon primaryWeapon;
	private Weapon secondaryWeapon;
	private Item item;
	private ItemPerk perk;
	private Weapon currentWeapon;
	private Weapon pendingWeapon;
	/// <summary>
	/// True from StartChangeWeapon until EnableWeapon runs, and blocks firing and further switches.
	/// </summary>
	private bool isChangingWeapon;
	private PFCharacterMovement movementComponent;
	private bool left;

	// Methods
	public bool isLeft {
		get {
			return this.left;
		}
		set {
			this.left = value;
		}
	}

	public bool canMove = true;
	public Weapon CurrentWeapon
	{
		get
		{
			return this.currentWeapon;
		}
	}

	[SerializeField]
	private float viewDistance = 8f;

	public virtual void Update()
	{
		if (canMove) {
			// Facing left turns the body 180 degrees around Y to mirror it.
			base.transform.eulerAngles = new Vector3 (0, (left) ? 180 : 0, 0);
		}
		if(shouldShoot() && !(isChangingWeapon))
		{
			this.currentWeapon.Interact(this.movementComponent);
		}
		if(wantUseItem())
		{
			this.item.Interact(this.movementComponent);
		}
		if(wantSwitchWeapon())
		{
			// Switching goes through the ammo handler rather than calling tryChangeWeapon here.
			PFGameHandler.instance.ammoHandler.switchWeapons();
		}
	}

	public virtual void Start()
	{
		this.movementComponent = base.GetComponent<PFCharacterMovement>();
		// The loadout overrides slots only on Player-tagged objects when both weapons are set, and
		// then item and perk are copied as well.
		if(LoadoutInfos.instance != null && LoadoutInfos.instance.primaryWeapon != null && LoadoutInfos.instance.secondaryWeapon != null && base.gameObject.tag.Equals("Player"))
		{
			primarySlot = LoadoutInfos.instance.primaryWeapon;
			secondarySlot = LoadoutInfos.instance.secondaryWeapon;
			itemSlot = LoadoutInfos.instance.item;
			perkSlot = LoadoutInfos.instance.perk;
		}
		if(this.primarySlot)
		{
			this.primaryWeapon = UnityEngine.Object.Instantiate(this.primarySlot.gameObject, weaponAnchor.position, weaponAnchor.rotation).GetComponent<Weapon>();
			this.primaryWeapon.transform.parent = this.weaponAnchor;
			this.primaryWeapon.holder = this;
			if(base.tag == "Player"){
				this.primaryWeapon.PlayerStart();
				ItemModifications itemMod = primaryWeapon.GetComponent<ItemModifications>();
				if(itemMod){
					ItemContainer.Modification modification = itemMod.loadCurrentModification();
					// Each stat becomes a multiplier lerped between the base modification's min
					// and max by the rolled value at index 0 to 4. With ammo limits 0.8 and 1.2, a
					// roll of 0.5 and 30 ammo, the result stays 30, and a roll of 1 gives 36.
					ItemContainer.BaseModification baseMod = MainUIHandler.instance.itemContainer.baseModifications[modification.parentModification];
					WeaponBullet weapon = primaryWeapon as WeaponBullet;
					weapon.maxAmmo = (int)(Mathf.Lerp(baseMod.minAmmoPerc, baseMod.maxAmmoPerc, modification.rolledStats[0]) * weapon.maxAmmo);
					// Refills to the new maximum. A saved ammo count below can still replace it.
					weapon.Ammo = weapon.maxAmmo;
					weapon.baseDamage = Mathf.Lerp(baseMod.minDMGPerc, baseMod.maxDMGPerc, modification.rolledStats[1]) * weapon.baseDamage;
					weapon.cooldown = Mathf.Lerp(baseMod.minCooldownPerc, baseMod.maxCooldownPerc, modification.rolledStats[2]) * weapon.cooldown;
					weapon.sprayValue = Mathf.Lerp(baseMod.minAccPerc, baseMod.maxAccPerc, modification.rolledStats[3]) * weapon.sprayValue;
					weapon.maxDistance = Mathf.Lerp(baseMod.minDistPerc, baseMod.maxDistPerc, modification.rolledStats[4]) * weapon.maxDistance;
					weapon.timesToPierce = modification.piercing;
					if(modification.piercing > 0){
						((WeaponBullet)primaryWeapon).pierceLayers = 1 << LayerMask.NameToLayer("Enemy");
					}
					weapon.timesToBounce = modification.bouncy;
					primaryWeapon.GetComponent<SpriteRenderer>().sprite = modification.sprite;
				}
			}
			ItemInfoAmmo ammoInfo = this.primaryWeapon.GetComponent<ItemInfoAmmo>();
			// Runs after the modification refill for any holder, so a stored ammo count wins.
			if(ammoInfo && this.primaryWeapon is WeaponBullet)
			{
				(this.primaryWeapon as WeaponBullet).Ammo = ammoInfo.getCurrentAmmo();
			}
		}
		if(this.secondarySlot != null)
		{
			this.secondaryWeapon = UnityEngine.Object.Instantiate(this.secondarySlot.gameObject, weaponAnchor.position, weaponAnchor.rotation).GetComponent<Weapon>();
			this.secondaryWeapon.transform.parent = this.weaponAnchor;
			// Only the current weapon stays active, so the secondary starts hidden.
			this.secondaryWeapon.gameObject.SetActive(false);
			
			this.secondaryWeapon.holder = this;
			if(base.tag == "Player"){
				this.secondaryWeapon.PlayerStart();
			}
		}
		if(this.itemSlot != null)
		{
			this.item = UnityEngine.Object.Instantiate(this.itemSlot.gameObject, weaponAnchor.position, weaponAnchor.rotation).GetComponent<Item>();
			this.item.transform.parent = this.weaponAnchor;
			this.item.holder = this;
			// Item and perk are held but not drawn.
			this.item.GetComponent<SpriteRenderer>().enabled = false;
		}
		if(this.perkSlot != null)
		{
			this.perk = UnityEngine.Object.Instantiate(this.perkSlot.gameObject, weaponAnchor.position, weaponAnchor.rotation).GetComponent<ItemPerk>();
			this.perk.transform.parent = this.weaponAnchor;
			this.perk.holder = this;
			this.perk.applyPerk();
			this.perk.GetComponent<SpriteRenderer>().enabled = false;
		}
		// With currentWeapon still null this equips at once, but firing waits equipTime. A null
		// primary returns without starting a change.
		this.StartChangeWeapon(this.primaryWeapon);
		if(this.gameObject.tag != "Player" && this.primaryWeapon is WeaponBullet){
			WeaponBullet weapon = this.primaryWeapon as WeaponBullet;
			if(weapon != null){
				// Non-player bullet weapons always fire full auto.
				weapon.fullAuto = true;
			}
		}
		if(this.primaryWeapon && this.gameObject.tag == "Player"){
			// Runs only once the primary instance exists.
			PFGameHandler.instance.ammoHandler.setWeapons();
		}
	}

	/// <summary>
	/// Toggles only to a weapon that exists and has ammo, and is ignored during a change.
	/// </summary>
	public void tryChangeWeapon()
	{
		if(!(this.isChangingWeapon))
		{
			if(this.currentWeapon == this.primaryWeapon)
			{
				if(this.secondaryWeapon != null && this.secondaryWeapon.hasAmmo())
				{
					this.StartChangeWeapon(this.secondaryWeapon);
				}
			}
			else if(this.currentWeapon == this.secondaryWeapon)
			{
				if(this.primaryWeapon != null && this.primaryWeapon.hasAmmo())
				{
					this.StartChangeWeapon(this.primaryWeapon);
				}
			}
		}
	}
	
	private void StartChangeWeapon(Weapon weapon)
	{
		if(weapon == null)
		{
			return;
		}
		this.pendingWeapon = weapon;
		this.isChangingWeapon = true;
		if(this.currentWeapon != null)
		{
			this.PutDownWeapon();
		}
		else
		{
			this.ChangeWeapon();
		}
	}
	
	private void PutDownWeapon()
	{
		// Invoke finds the method by name, so renaming ChangeWeapon breaks the switch.
		base.Invoke("ChangeWeapon", this.currentWeapon.unEquipTime);
	}
	
	private void PutUpWeapon()
	{
		this.currentWeapon.gameObject.SetActive(true);
		base.Invoke("EnableWeapon", this.currentWeapon.equipTime);
	}
	
	private void EnableWeapon()
	{
		this.isChangingWeapon = false;
	}
	
	private void ChangeWeapon()
	{
		if(this.currentWeapon != null)
		{
			// Hides the old weapon before the pending one becomes current.
			this.currentWeapon.gameObject.SetActive(false);
		}
		this.currentWeapon = this.pendingWeapon;
		this.PutUpWeapon();
	}

	public Weapon getPrimaryWeapon()
	{
		return this.primaryWeapon;
	}
	
	public Weapon getSecondaryWeapon()
	{
		return this.secondaryWeapon;
	}

	public Item getItem(){
		return this.item;
	}

	public ItemPerk getPerk(){
		return this.perk;
	}

	/// <summary>
	/// Subclasses answer these. Update polls the last four each frame.
	/// </summary>
	public abstract float updateHorizontalMovement();
	public abstract bool wantsJump();
	public abstract bool shouldShoot();
	public abstract bool wantUseItem();
	public abstract bool wantSwitchWeapon();
}
