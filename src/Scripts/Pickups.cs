/*
 * A floating pickup that reacts the first time a Player-tagged collider enters it. It plays a
 * sound, hides its sprite, grants money, health or ammo, shows optional floating text and
 * particles, and destroys itself once the sound has finished. The triggered flag blocks repeat
 * grants during that delay, while the collider is still present.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(AudioSource))]
public class Pickups : MonoBehaviour {

	public enum PickupType {MONEY,HEALTH,AMMO};
	public PickupType pickupType;

	public AudioClip pickupSound;
	public int amount;
	public int ammoCbowAmount;
	public int ammoFlameThrowerAmount;
	public GameObject hoverTextPrefab;
	public Color hoverTextColor;
	public GameObject pickupParticleSystem;

	private Vector2 startPos;

	private AudioSource audioSource;
	private SpriteRenderer spriteRenderer;
	private bool triggered = false;

	private HoverText hoverscript;

	public void Awake(){
		audioSource = GetComponent<AudioSource> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		// Update's vertical bob is measured from this starting height.
		startPos = transform.position;
	}

	private void OnTriggerEnter2D(Collider2D other){
		if (!triggered && other.tag == "Player") {
			audioSource.PlayOneShot (pickupSound);
			spriteRenderer.enabled = false;
			triggered = true;

			if (hoverTextPrefab != null) {
				GameObject hoverObject = GameObject.Instantiate<GameObject>(hoverTextPrefab);
				hoverObject.transform.position = transform.position + new Vector3(0.5f,2,0);
				hoverscript = hoverObject.GetComponent<HoverText>();
				hoverscript.color = this.hoverTextColor;
				// The text object lives five seconds. setHover fills in its text later in the
				// switch, so only cases that call setHover show a label.
				Destroy(hoverObject,5);
			}
			switch (pickupType) {

			case PickupType.MONEY:
				// Money scales with globalDifficulty and is truncated: an amount of 10 at
				// difficulty 1.25 gives 12.
				int money = (int)(this.amount * PFGameHandler.instance.globalDifficulty);
				SaveKeys.addCash (money);
				PFGameHandler.instance.statistikObject.CashCollected += money;
				setHover (money+"$");
				break;
			case PickupType.HEALTH:
				PFGameHandler.instance.playerHP.ApplyHeal(amount,this.gameObject);
				break;
			case PickupType.AMMO:
				// Ammo depends on the primary weapon. cbow and flamethrower get their fixed
				// amounts and pixelblaster gets cash instead. Any other bullet weapon gets an
				// eighth of its max ammo by integer division, so 50 max gives 6. A primary that is
				// not a WeaponBullet gets nothing.
				WeaponBullet weap = PFGameHandler.instance.player.getPrimaryWeapon () as WeaponBullet;
				if(weap != null){
					if(weap.identifier == "cbow"){
						weap.Ammo += this.ammoCbowAmount;
						setHover (ammoCbowAmount+" Ammo");
					}
					else if(weap.identifier == "flamethrower"){
						weap.Ammo += this.ammoFlameThrowerAmount;
						setHover (ammoFlameThrowerAmount+" Ammo");
					}
					else if(weap.identifier == "pixelblaster"){
						SaveKeys.addCash(amount);
						PFGameHandler.instance.statistikObject.CashCollected += amount;
						setHover (amount+"$");
					} else {
						weap.Ammo += weap.maxAmmo/8;
						setHover (weap.maxAmmo/8+" Ammo");
					}
				}
				break;
				
			}

			if(this.pickupParticleSystem != null)
			{
				GameObject particle = Instantiate(this.pickupParticleSystem, this.transform.position,Quaternion.identity);
				particle.GetComponent<ParticleSystem>().Play();
			}

			if(pickupSound != null)
			{
				// Delaying destruction lets the one-shot sound finish, since it plays on this
				// object's AudioSource.
				Destroy(this.gameObject,pickupSound.length);
			}
			else
			{
				Destroy(this.gameObject);
			}

		}

	}

	private void setHover(string s){
		if (hoverscript != null) {
			hoverscript.text = s;
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		// Bobs ±0.1 units around the start height with a period of 2π/2.5, about 2.5 seconds; x
		// keeps the current position.
		transform.position = new Vector2 (transform.position.x,  startPos.y + Mathf.Cos (Time.timeSinceLevelLoad*2.5f) * 0.1f);
	}
}
