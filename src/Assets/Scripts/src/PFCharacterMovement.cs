/*
 * Moves a 2D character on its Rigidbody2D from the intents reported by the attached
 * PFCharacterController. Each physics step it classifies the surroundings with overlap boxes
 * under, around and at the top of the collider, works out a velocity change from input, stun and
 * the current state, and plays footstep and jump sounds. Velocity is handled relative to any
 * moving platform underfoot, so riders keep the platform's speed. Stun values and the jump timer
 * count down in Update and gate input in the physics step; characters far from the player stop
 * being simulated.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(PFCharacterController)), RequireComponent(typeof(Rigidbody2D))]
public class PFCharacterMovement : MonoBehaviour
{

	public Rigidbody2D rb2d;
	private BoxCollider2D coll;
	public PFCharacterController controller;

	/// <summary>
	/// Seconds left before the next jump is allowed; Update holds it at jumpDelay while falling, so
	/// after landing the character must stay grounded that long before jumping again.
	/// </summary>
	private float jumpTimer;
	/// <summary>
	/// While true, doGroundCheck leaves physicsState as it is, so whatever set it keeps control of
	/// the state.
	/// </summary>
	public bool isOnPath=false;
	public float pathCooldown=0f;
	public bool noClip=false;//Clipping erlauben

	[HideInInspector]
	public Rigidbody2D currentPlatform;

	[Header("Movement Parameter")]
	[SerializeField]
	private float maxSpeed = 6f;
	public float maxSpeedCap = 15f;
	[SerializeField]
	private float acceleration = 20f;
	public float accelerationCap = 150f;
	[SerializeField]
	private float breakForce = 20f;
	public float breakForceCap = 150f;
	[SerializeField]
	private float jumpStrength = 130f;
	public float jumpStrengthCap = 300f;
	[SerializeField]
	private float airMovementFactor = 0.3f;
	public float airMovementFactorCap = 2f;
	public float restitutionThres = 0.1f;
	public float jumpDelay = 0.1f;

	/// <summary>
	/// These setters only cap from above: setting Acceleration to 200 stores 150, while negative or
	/// small values are stored as given.
	/// </summary>
	public float Acceleration{get{return acceleration;}set{if(value > accelerationCap){acceleration = accelerationCap;}else{acceleration = value;}}}
	public float BreakForce {get{return breakForce;}set{if(value > breakForceCap){breakForce = breakForceCap;}else{breakForce = value;}}}
	public float AirMovementFactor {get{return airMovementFactor;}set{if(value > airMovementFactorCap){airMovementFactor = airMovementFactorCap;}else{airMovementFactor = value;}}}
	public float MaxSpeed {get{return maxSpeed;}set{if(value > maxSpeedCap){maxSpeed = maxSpeedCap;}else{maxSpeed = value;}}}
	public float JumpStrength {get{return jumpStrength;}set{if(value > jumpStrengthCap){jumpStrength = jumpStrengthCap;}else{jumpStrength = value;}}}
	/// <summary>
	/// Turning no-clip on makes the body kinematic and drops its collider; turning it off restores
	/// both and adds 5 seconds to pathCooldown.
	/// </summary>
	public bool NoClip {get{return noClip;}set{noClip = value; if(value){rb2d.isKinematic = true; coll.enabled = false;}else{rb2d.isKinematic = false;coll.enabled = true;pathCooldown += 5f;}}}

	

	public enum PHYS_STATE
	{
		PHYS_Walking,
		PHYS_Platform,
		PHYS_Falling,
		PHYS_Ladder,
		PHYS_Water,
		PHYS_MINECART
	};

	/// <summary>
	/// Recomputed on every simulated physics step by doGroundCheck unless isOnPath is set.
	/// </summary>
	public PHYS_STATE physicsState = PHYS_STATE.PHYS_Falling;

	[Header("Leiter Parameter")]
	public float ladderUpAcceleration = 15f;
	public float ladderUpSpeed = 5f;
	public float ladderDownSpeed = -2f;


	[Header("Wasser Parameter")]
	public float waterUpAcceleration = 15f;
	public float waterUpSpeed = 5f;
	public float waterDownSpeed = -2f;

	public bool isOnGround(){
		return physicsState == PHYS_STATE.PHYS_Walking || physicsState == PHYS_STATE.PHYS_Platform;
	}

	void Start()
	{
		rb2d = GetComponent<Rigidbody2D>();
		coll = GetComponent<BoxCollider2D>();
		controller = GetComponent<PFCharacterController>();
		audioSource = GetComponent<AudioSource>();
		// The inspector constraints are kept here so FixedUpdate can restore them after freezing a
		// far-away character.
		thisConstraints = rb2d.constraints;

		// Player level bonuses are added straight to the backing fields, so they are not limited
		// by the Cap values the properties apply.
		if(tag == "Player"){
			PlayerLevels playerLevels = GetComponent<PlayerLevels>();
			Hitpoints hp = PFGameHandler.instance.playerHP;
			hp.maxHitpoints = Mathf.Max(1,hp.maxHitpoints + playerLevels.getRawHealth());
			hp.hitpoints += Mathf.Max(0,playerLevels.getRawHealth());
			GameObject.Find("HealthBar").GetComponent<HealthBarHandler>().UpdateHp();
			maxSpeed += playerLevels.getRawPhysique()/4f;
			jumpStrength += playerLevels.getRawPhysique()*3f;
		}
	}


	[Header("Sounds")]
	public AudioClip walkSound;
	public AudioClip jumpSound;
	AudioSource audioSource;
	public float timeUnderWater;

	float stunTimer = 0f;
	bool stunTillGround = false;
	RigidbodyConstraints2D thisConstraints;

	public void Stun(float time){
		stunTimer = time;
	}

	public void StunTillGround(){
		StartCoroutine(StunWaitForLeaveGround());
	}

	/// <summary>
	/// Waits one frame and then until the character has left the ground, then stuns it almost
	/// indefinitely; doGroundCheck ends this stun on the next ground contact and zeroes velocity.
	/// </summary>
	private IEnumerator StunWaitForLeaveGround(){
		yield return null;
		while(isOnGround()){
			yield return null;
		}
		stunTillGround = true;
		Stun(999f);
	}
	
	float walkAudioTimer = 0f;
	float walkAudioSpeed = 0.3f;

	void PlayFootSounds(){
		// Uses the same grounded and jumpTimer test as doJump, and runs before doJump resets the
		// timer, so the sound plays on exactly the steps where a jump fires.
		if(controller.wantsJump() && jumpTimer <= 0f && isOnGround()){
			audioSource.PlayOneShot(jumpSound,1f);
		} else if(Math.Abs(controller.updateHorizontalMovement()) > 0.6 && isOnGround()){
			
			if(audioSource.clip != walkSound){
				audioSource.loop = false;
				audioSource.clip = walkSound;
			}
			
			// While walking, the looped walk clip is restarted every walkAudioSpeed seconds.
			if(walkAudioTimer > walkAudioSpeed){
				audioSource.loop = true;
				audioSource.Play ();
				walkAudioTimer = 0f;
			}
		} else {
			audioSource.loop = false;
		}
		walkAudioTimer += Time.deltaTime;
	}

	private bool shouldUpdate(){
		// A character still moving vertically is always simulated so it can land; otherwise only
		// within 20 units of the player, and never when no player exists.
		if(rb2d.velocity.y != 0)
			return true;
		if(PFGameHandler.instance.player)
			return Vector2.Distance(transform.position, PFGameHandler.instance.player.transform.position) < 20f;
		return false;
	}

	void FixedUpdate()
	{
		if(!shouldUpdate()){
			rb2d.constraints = RigidbodyConstraints2D.FreezeAll;
			return;
		} else{
			rb2d.constraints = thisConstraints;
		}

		doGroundCheck();
		
		Vector2 baseVelocity = getBaseVelocity();
		
		// Removing the platform velocity lets the snapping, input and speed limits below work in
		// the platform's frame; it is added back afterwards.
		rb2d.velocity -= baseVelocity;
		
		// Residual speeds of restitutionThres or less are snapped to zero to stop jitter.
		if(Mathf.Abs(rb2d.velocity.x) <= restitutionThres)
			rb2d.velocity = new Vector2(0,rb2d.velocity.y);

		if(Mathf.Abs(rb2d.velocity.y) <= restitutionThres)
			rb2d.velocity = new Vector2(rb2d.velocity.x,0);
		
		Vector2 forceVecFull = calculateInputTargetVelocity();
		float forceVecFactor = calculateInputFactor();
		
		// The input change is scaled by calculateInputFactor, e.g. 0.3 of it while falling with
		// the default airMovementFactor.
		Vector2 forceVec = Vector2.Lerp(rb2d.velocity,rb2d.velocity + forceVecFull,forceVecFactor);

		rb2d.velocity = baseVelocity + forceVec;

		if(audioSource)
			PlayFootSounds();

		doJump();
	}

	Vector2 getBaseVelocity(){
		if(currentPlatform == null)
			return Vector2.zero;
		else
			return currentPlatform.velocity;
	}
	
	void doJump(){
		if(controller.wantsJump()){
			if(physicsState == PHYS_STATE.PHYS_Walking || physicsState == PHYS_STATE.PHYS_Platform){
				//jumping
				if(jumpTimer <= 0f){
					// Vertical velocity is cleared before the impulse so every jump has the same
					// height regardless of prior vertical motion.
					rb2d.velocity = new Vector2(rb2d.velocity.x,0);
					rb2d.AddForce(Vector2.up*jumpStrength,ForceMode2D.Impulse);
					jumpTimer = jumpDelay;
				}
			}
		} 
	}


//Collision +Physics
	void doGroundCheck(){
		// A thin box from the collider's bottom edge to 0.15 below it, inset 0.015 on each side so
		// walls touching the sides do not count as ground.
		Vector2 bottomLeft = new Vector2(coll.bounds.min.x+0.015f,coll.bounds.min.y);
		Vector2 topRight = new Vector2(coll.bounds.max.x-0.015f,coll.bounds.min.y-0.15f);
		bool collidesWithGround = Physics2D.OverlapArea(bottomLeft,topRight,LayerMask.GetMask("StaticCollision","DynamicCollision","CharacterOnly"));

		if(stunTillGround && collidesWithGround){
			stunTimer = 0f;
			stunTillGround = false;
			rb2d.velocity = Vector2.zero;
		}

		Collider2D platformCollider = Physics2D.OverlapArea(bottomLeft,topRight,LayerMask.GetMask("MovePlatform"));

		if(platformCollider != null){
			currentPlatform = platformCollider.gameObject.GetComponent<Rigidbody2D>();

		} else {
			currentPlatform = null;
		}

		bool stoodonMovePlatform = currentPlatform != null;



		// This box runs from the collider's top down to 0.15 below its bottom, so ladders and
		// water anywhere along the body count.
		bottomLeft = new Vector2(coll.bounds.min.x+0.015f,coll.bounds.max.y);
		bool collidesWithLadder = Physics2D.OverlapArea(bottomLeft,topRight,LayerMask.GetMask("Ladder"));
		bool collidesWithWater = Physics2D.OverlapArea(bottomLeft,topRight,LayerMask.GetMask("Water"));

		bottomLeft = new Vector2(coll.bounds.min.x+0.015f,coll.bounds.max.y);
		// Only the top 0.3 units of the collider are tested, so timeUnderWater grows only while
		// the head is submerged.
		topRight = new Vector2(coll.bounds.max.x-0.015f,coll.bounds.max.y-0.3f);
		bool isUnderneathWater = Physics2D.OverlapArea(bottomLeft,topRight,LayerMask.GetMask("Water"));
		
		if(isUnderneathWater){
			// Underwater time grows with frame time and otherwise drains three times faster while
			// not negative.
			if(timeUnderWater+Time.deltaTime < float.MaxValue)
				timeUnderWater += Time.deltaTime;
		} else if(timeUnderWater >= 0){
			timeUnderWater -= Time.deltaTime*3f;
		}

		// Later checks override earlier ones, giving the priority ground, platform, ladder, water,
		// then falling.
		if(!isOnPath){ 
			physicsState = PHYS_STATE.PHYS_Falling;
			if(collidesWithWater){
				physicsState = PHYS_STATE.PHYS_Water;
			}
			
			if(collidesWithLadder){
				physicsState = PHYS_STATE.PHYS_Ladder;
			}
			
			if(stoodonMovePlatform){
				physicsState = PHYS_STATE.PHYS_Platform;
			}
			
			if(collidesWithGround){
				physicsState = PHYS_STATE.PHYS_Walking;
			}
		}
	}

	Vector2 calculateInputTargetVelocity(){
		
		float horMovement = controller.updateHorizontalMovement();
		// Input strength falls as stun rises: a stun of 0.2 leaves factor 0.3, any stun of 0.5 or
		// more blocks input, and once the timer has run out the factor is about 0.5.
		float stunFactor = Mathf.Max(0,0.5f-stunTimer);
		float effectiveBreakForce = breakForce * stunFactor;
		float effectiveAcceleration = acceleration * stunFactor;

		if(physicsState == PHYS_STATE.PHYS_Ladder){
			effectiveBreakForce *= 2f;
		}
		
		float horizontalForce = horMovement * effectiveAcceleration; 
		
		// Whenever input does not point the way the body moves, including no input while moving, a
		// braking force opposing the motion is added; ladders brake twice as hard.
		if(BetterSign(horMovement) != BetterSign(rb2d.velocity.x)){
			horizontalForce += -effectiveBreakForce * BetterSign(rb2d.velocity.x);
		}
		
		float forceValue = horizontalForce * Time.fixedDeltaTime;
		
		// The change may only push speed toward maxSpeed: at 5.9 with maxSpeed 6 it is limited to
		// +0.1, and above maxSpeed the bound is 0, so input cannot speed it up further but does
		// not slow it.
		float horizontalVelocity = Mathf.Clamp(forceValue,Mathf.Min(-maxSpeed-rb2d.velocity.x,0),Mathf.Max(maxSpeed-rb2d.velocity.x,0));
		
		if(BetterSign(horMovement) == 0){
			// Without input, braking that would flip the direction of motion is cut to a change
			// that stops the body exactly.
			if(BetterSign(rb2d.velocity.x) == -1*BetterSign(horizontalVelocity+rb2d.velocity.x)){
				horizontalVelocity = -rb2d.velocity.x;
			}
		}
		
		float verticalVelocity = 0;

		if(physicsState == PHYS_STATE.PHYS_Ladder){
			if( controller.wantsJump()){
				verticalVelocity += ladderUpAcceleration * Time.fixedDeltaTime;
			}
			// Vertical speed is held between ladderDownSpeed and ladderUpSpeed: falling at -5 with
			// a limit of -2 forces a change of +3.
			verticalVelocity = Mathf.Clamp(verticalVelocity,ladderDownSpeed-rb2d.velocity.y,Mathf.Max(ladderUpSpeed-rb2d.velocity.y,0));
		}

		if(physicsState == PHYS_STATE.PHYS_Water){
			if(controller.wantsJump()){
				verticalVelocity += waterUpAcceleration * Time.fixedDeltaTime;
			}
			
			verticalVelocity = Mathf.Clamp(verticalVelocity,waterDownSpeed-rb2d.velocity.y,Mathf.Max(waterUpSpeed-rb2d.velocity.y,0));
		}
		
		return new Vector2(horizontalVelocity,verticalVelocity);
	}
	
	float calculateInputFactor(){
		float airFactor = 1f;
		
		switch(physicsState){
		case PHYS_STATE.PHYS_Falling:
			airFactor *= airMovementFactor;
			break;
		}
		
		return airFactor;
	}

	protected float BetterSign(float input){
		if(input == 0){ return 0;}
		return Mathf.Sign(input);
	}

	void Update(){
		// The timer stops just below zero, which is why calculateInputFactor's stun factor settles
		// near 0.5.
		if(stunTimer>= 0)
			stunTimer -= Time.deltaTime;

		if(pathCooldown > 0){
			pathCooldown -= Time.deltaTime;
		}


		if(physicsState != PHYS_STATE.PHYS_Falling){
			jumpTimer -= Time.deltaTime;
		}else{
			jumpTimer= jumpDelay;
		}
	}

}
