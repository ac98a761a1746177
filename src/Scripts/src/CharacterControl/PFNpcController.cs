/*
 * Drives a character from script instead of player input: other code sets movement, jump, shoot
 * and item flags through public methods, and the overridden PFCharacterController queries return
 * them. Jump stays set only until this frame's LateUpdate, and shoot is cleared on every Update
 * after the base update. Facing follows the sign of the current movement, and the controller
 * subscribes to its Hitpoints hit event while enabled so subclasses can react in OnHit.
 */
using UnityEngine;

public class PFNpcController : PFCharacterController
{
	[HideInInspector]
	public float horizontalMovement = 0f;
	private bool jump = false;
	private bool shoot = false;
	private bool useItem = false;
	private bool switchWeapon = false;


	private Hitpoints hitComp = null;
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps exactly one OnHit handler attached
	/// while the component is enabled.
	/// </summary>
	public void OnEnable(){
		hitComp = GetComponent<Hitpoints> ();
		if(hitComp != null){
			hitComp.HitEvent += OnHit;
		}
	}

	public void Shoot(bool shoot){
		this.shoot = shoot;
	}

	protected virtual void OnHit(object sender, HitpointsEventArgs e){

	}

	public void OnDisable(){
		if(hitComp != null){
			hitComp.HitEvent -= OnHit;
		}
	}

	public override void Start ()
	{
		base.Start ();
		chooseBehaviour ();	
	}

	void chooseBehaviour(){

	}
	
	public void turnAround(){
		// Starts moving at full speed in the direction opposite the current facing; this does
		// nothing while canMove is false.
		if(isLeft){
			move (1f);
		}else{
			move (-1f);
		}
	}

	public override float updateHorizontalMovement() {
		return horizontalMovement;
	}
	
	public override bool wantsJump() {
		return jump;
	}

	public override bool wantSwitchWeapon() {
		return switchWeapon;
	}

	public override bool shouldShoot() {
		return shoot;
	}

	public override bool wantUseItem() {
		return useItem;
	}

	public void move(float n){
		if(canMove)
			horizontalMovement = n;
	}

	/// <summary>
	/// resetMovement is scheduled even when canMove blocked the new direction, so any movement set
	/// in the meantime is cleared when time runs out.
	/// </summary>
	public void moveForSeconds(float direction, float time){
		if(canMove)
			horizontalMovement = direction;
		Invoke ("resetMovement",time);
	}

	public void resetMovement(){
		horizontalMovement = 0;
	}

	public override void Update()
	{
		base.Update();

		if(horizontalMovement != 0f){
			// Zero movement keeps the last facing, and any negative value faces left.
			isLeft = horizontalMovement <= 0;
		}
		DontShoot ();
	}


	public void Jump(){
		jump = true;
	}
	
	public void Shoot(){
		Shoot (true);
	}

	public void DontShoot(){
		shoot = false;
	}

	public void Item(){
		useItem = true;
	}

	[SerializeField]
	private GameObject exclamationMark;
	public void spawnExclamationMark(){
		// The mark spawns two units above the character's pivot.
		Instantiate(exclamationMark,transform.position+new Vector3(0,getHeight()),Quaternion.identity);
	}

	private float getHeight(){
		return 2;
	}

	void LateUpdate(){
		jump = false;
	}

}
