using UnityEngine;

/// <summary>
/// Class for managing which animations should be displayed depending on the character state
/// 
/// Note: 	You have to set the animation states in this class.
/// 		If it's empty, it will be ignored, so you don't need all 3.
/// 
/// </summary>

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(PFCharacterMovement))]
[RequireComponent(typeof(Rigidbody2D))]
public class CharacterAnimations : MonoBehaviour {

	public string state_name_idle;
	public string state_name_running;
	public string state_name_jumping;
	public string state_name_fallHeight;
    public string state_name_isNoclip;

    private Animator anim;
	private PFCharacterMovement charMovement;
	private Rigidbody2D rb2d;
	/// <summary>
	/// Highest y seen during the current fall. It is reset to float.MinValue after landing, so the
	/// fall height is written once per landing.
	/// </summary>
	private float jumpHeightMax;

	// Use this for initialization
	void Start () {
		this.anim = GetComponent<Animator>();
		this.charMovement = GetComponent<PFCharacterMovement>();
		this.rb2d = GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update () {
		// reset vars
		if(this.state_name_jumping != string.Empty) {
			// Both flags are cleared every frame and set again below only while their condition
			// holds, so no Animator flag stays stale.
			this.anim.SetBool(this.state_name_jumping, false);
		}
		if(this.state_name_running != string.Empty) {
			this.anim.SetBool(this.state_name_running, false);
			
		}
		
		// check if platform is moving or not
		if(this.charMovement.physicsState == PFCharacterMovement.PHYS_STATE.PHYS_Platform) {
			// neutralize platform movement
			float currentPlatformVelocity = this.charMovement.currentPlatform.velocity.x;
			
			// check if enougn running
			if(Mathf.Abs(this.rb2d.velocity.x) - Mathf.Abs(currentPlatformVelocity) > 0.1f && this.state_name_running != string.Empty) { 
				// Platform speed is subtracted so riding a moving platform doesn't count as
				// running. A body speed of 3.05 on a platform moving at 3 gives 0.05, which is
				// under the 0.1 threshold.
				this.anim.SetBool(this.state_name_running, true);
			}
		}
		// character not on platform, but on ground
		else if(this.charMovement.physicsState == PFCharacterMovement.PHYS_STATE.PHYS_Walking) {			
			// check if enougn running
			if(Mathf.Abs(this.rb2d.velocity.x) > 0.1f && this.state_name_running != string.Empty) {
				this.anim.SetBool(this.state_name_running, true);
			}
		}

		
		// check jumping / falling
		if(this.charMovement.physicsState == PFCharacterMovement.PHYS_STATE.PHYS_Falling && this.state_name_jumping != string.Empty) {
			this.anim.SetBool(this.state_name_jumping, true);
		}


		// check fall height
		if(this.charMovement.physicsState == PFCharacterMovement.PHYS_STATE.PHYS_Falling) {
			// Jumping also counts as falling, so this keeps the apex. An apex of 5 and a landing
			// at 2 give a fall height of 3.
			this.jumpHeightMax = Mathf.Max(this.jumpHeightMax, this.rb2d.position.y);
		}
		else if(this.jumpHeightMax != float.MinValue && this.state_name_fallHeight != string.Empty) {
			// we touched the ground
			
			this.anim.SetFloat(this.state_name_fallHeight,  this.jumpHeightMax - this.rb2d.position.y);
			this.jumpHeightMax = float.MinValue;
		}
	}
}
