/*
 * A turret that finds a visible target, turns toward it, and fires while a ray along its facing
 * still hits that target. Its side comes from the parent's tag: under an "Enemy" parent it targets
 * "Player" objects and fires on the enemy bullet layer, and otherwise the reverse. CheckForEnemy
 * runs on a repeating timer to pick or drop the target. Update rotates toward the target until
 * ManageRotation sets focusTarget, then starts Fire. The running flag keeps Update from starting a
 * second coroutine, and Fire clears focusTarget when it ends so aiming resumes.
 */
using UnityEngine;
using System.Collections;

public class Sentry : MonoBehaviour {

	public GameObject target;
	public Transform muzzle;
	public float enemyCheckIntervall;
	private float lastCheck;
	public int rotationSpeed;
	public float shootCooldown;
	public float targetRadius;
	public GameObject bulletToShoot;
	public float bulletRadius;
	public LayerMask checkLayer;
	public float damage;
	public AudioClip shootSound;
	public AudioClip warningSound;
	private Animator anim;
	public AudioSource audioSourceRotation;
	public AudioSource audioSourceShot;

	private string enemyTag;
	private int bulletLayer;
	private RaycastHit2D shootHit;
	private bool focusTarget;
	private bool running;

	public float waitTimeBeforeShooting=1;
	
	private bool rotationSoundPlaying = false;


	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		// Reads the parent's tag, so the turret needs a parent. It also moves the parent onto the
		// matching side's layer.
		if (transform.parent.tag == "Enemy") {
			this.enemyTag = "Player";
			this.bulletLayer = LayerMask.NameToLayer("BulletEnemy");
			transform.parent.gameObject.layer = LayerMask.NameToLayer("Enemy");
		}
		else {
			this.enemyTag = "Enemy";
			this.bulletLayer = LayerMask.NameToLayer("BulletPlayer");
			transform.parent.gameObject.layer = LayerMask.NameToLayer("Player");
		}
		// Adds the layer whose name matches the enemy tag to checkLayer, so the overlap and
		// raycast queries can hit targets.
		this.checkLayer |= 1 << LayerMask.NameToLayer(enemyTag);
		InvokeRepeating("CheckForEnemy", 0.0f, enemyCheckIntervall);
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null && !focusTarget && !running) {
			ManageRotation();
		}
		else if (target != null && focusTarget && !running) {
			StartCoroutine("Fire");
 		}
	}

	private IEnumerator Fire(){
		running = true;
		anim.SetBool("hasTarget",true);
		// This ray is cast before the warning delay, so whether the first shot fires depends on
		// where the ray hit when the warning began.
		this.shootHit = Physics2D.Raycast(transform.position,transform.right,targetRadius,checkLayer);
		this.audioSourceRotation.PlayOneShot(warningSound);
		yield return new WaitForSeconds(waitTimeBeforeShooting);
		this.anim.SetTrigger("startShooting");
		// Each shot recasts along the current facing. Firing stops once the ray misses, hits
		// something without enemyTag, or CheckForEnemy clears the target. The turret does not turn
		// while firing, because ManageRotation only runs while focusTarget is false.
		while(target != null && shootHit && shootHit.transform.tag == enemyTag){
			GameObject bullet = Instantiate(bulletToShoot, muzzle.position, muzzle.rotation);
			bullet.gameObject.layer = bulletLayer;
			// Bullets leave with a fixed impulse of 40 along the turret's right axis, the same
			// axis the aiming uses.
			bullet.GetComponent<Rigidbody2D>().AddForce(transform.right*40f,ForceMode2D.Impulse);
			Bullet bulletScript = bullet.GetComponent<Bullet>();
			bulletScript.damage = damage;
			audioSourceShot.PlayOneShot(shootSound);
			bulletScript.maxDistance = bulletRadius;
			this.shootHit = Physics2D.Raycast(transform.position,transform.right,targetRadius,checkLayer);
			yield return new WaitForSeconds(shootCooldown);
		} 
		running = false;
		focusTarget = false;
		anim.SetBool("hasTarget",false);
	}

	void ManageRotation(){
		if(!this.rotationSoundPlaying)
		{
			this.audioSourceRotation.Play();
			this.rotationSoundPlaying = true;
		}
		// Aims half a unit above the target's pivot, matching the raised origin of CheckForEnemy's
		// line-of-sight rays.
		Vector3 dir = new Vector3(target.transform.position.x,target.transform.position.y+0.5f,target.transform.position.z) - transform.position;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
		// Turns at most rotationSpeed degrees per second: at speed 90 with a 60 ms frame, at most
		// 5.4 degrees that frame.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, q, rotationSpeed * Time.deltaTime);
		float angleBetween = Quaternion.Angle(transform.rotation,q);
		
		// Within 5 degrees of the aim, the turret checks its line of fire. Only a direct hit on an
		// enemy-tagged collider locks it in.
		if (angleBetween < 5.0f) {
			shootHit = Physics2D.Raycast(transform.position,transform.right,targetRadius,checkLayer);
			if (shootHit && shootHit.transform.tag == enemyTag){
				focusTarget = true;
				audioSourceRotation.Stop();
				rotationSoundPlaying = false;
			}
		}
	}

	/// <summary>
	/// Without a target, picks the first enemy-tagged collider in range that is also the first
	/// thing hit by a ray toward it from half a unit above the turret. With a target, drops it when
	/// the ray misses, hits something else, or the target is more than targetRadius plus one unit
	/// away. Dropping also stops the rotation sound.
	/// </summary>
	void CheckForEnemy(){
		RaycastHit2D checkHit;
		if (target == null) {
			Collider2D[] objs = Physics2D.OverlapCircleAll(new Vector2(gameObject.transform.position.x,gameObject.transform.position.y),targetRadius,checkLayer);
			foreach(Collider2D go in objs){
				if(go != null && go.tag == enemyTag){
					Vector2 direct = go.transform.position - gameObject.transform.position;
					RaycastHit2D ray = Physics2D.Raycast(new Vector2(gameObject.transform.position.x,gameObject.transform.position.y+0.5f),direct,targetRadius,checkLayer);
					checkHit = ray;
					if(ray && checkHit.transform == go.transform){
						target = go.gameObject;
						break;
					}
				}
			}
		} 
		else {
			checkHit = Physics2D.Raycast(new Vector2(gameObject.transform.position.x,gameObject.transform.position.y+0.5f),target.transform.position-gameObject.transform.position,targetRadius,checkLayer);
			if(checkHit){
				if(checkHit.transform.tag != enemyTag || Vector3.Distance(target.transform.position,gameObject.transform.position)>targetRadius+1)
				{
					target = null;
					rotationSoundPlaying = false;
					audioSourceRotation.Stop();
				}
			}
			else{
				target = null;
				rotationSoundPlaying = false;
				audioSourceRotation.Stop();
			}
		}
	}
}
