/*
 * Carries the player along the nodes of the PathGenerator on the same object, as a cart ride.
 * Start takes the node array, places a cart near each end, and shows only the cart and trigger
 * collider on the side given by left, reversing the array when boarding from the right. When a
 * Player-tagged collider enters, a container is spawned at nodes[0] and the player is parented to
 * it. move then chains iTween tweens node by node through its oncomplete callback. toggleActive
 * runs once at boarding to lock the player and once at the end to release them, after which
 * ToggleStuffExit flips the side and reverses the array for the return trip.
 */
using UnityEngine;

[RequireComponent(typeof(PathGenerator))]
public class PathTraveler : MonoBehaviour {

	public GameObject container;
	public GameObject containerSkin;
	private AudioSource audioSource;
	public PFCharacterMovement.PHYS_STATE physicsState;

	public int speed;
	private PathGenerator pathGeneratorScript;
	public Vector3[] nodes;
	public BoxCollider2D leftCollider;
	public BoxCollider2D rightCollider;
	private GameObject leftMinecart;
	private GameObject rightMinecart;


	public bool left = true;

	private void Start(){

		audioSource = GetComponent<AudioSource> ();


		pathGeneratorScript = GetComponent<PathGenerator> ();

		if (pathGeneratorScript != null) {
			nodes = pathGeneratorScript.getNodes ();
			// Carts sit half a unit inward from the end nodes and 0.111 units up, the same height
			// offset the ride skin uses.
			leftMinecart = Instantiate (containerSkin, new Vector3 (nodes [0].x + 0.5f, nodes [0].y + 0.111f, nodes [0].z), Quaternion.Euler (0, 0, 0));


			rightMinecart = Instantiate (containerSkin, new Vector3 (nodes [nodes.Length - 1].x + -0.5f, nodes [nodes.Length - 1].y + 0.111f, nodes [nodes.Length - 1].z), Quaternion.Euler (0, 0, 0));

			leftMinecart.transform.parent = gameObject.transform;
			rightMinecart.transform.parent = gameObject.transform;

			if (left) {
				rightMinecart.SetActive (false);
				leftMinecart.SetActive (true);
				rightCollider.enabled = false;
			}
			else{
				// The array is the one getNodes returns, so reversing it in place also reverses it
				// for the generator. Reversal keeps the boarding end at index 0, where the ride
				// code always starts.
				System.Array.Reverse(nodes);
				leftMinecart.SetActive (false);
				rightMinecart.SetActive (true);
				leftCollider.enabled = false;
			}
		}


	}

	/// <summary>
	/// Hides the boarding side's cart and collider for the duration of the ride, so that end cannot
	/// trigger another ride meanwhile.
	/// </summary>
	void ToggleStuffEnter(){
		audioSource.Play ();
		if (left) {
			leftMinecart.SetActive (false);
			leftCollider.enabled = false;
		}
		else {
			rightMinecart.SetActive (false);
			rightCollider.enabled = false;

		}
	}

	public void ToggleStuffExit() {
		audioSource.Stop ();
		// Makes the former far end index 0 and enables that side's cart and collider: after riding
		// from the left, the next ride boards on the right.
		System.Array.Reverse (nodes);
		if (left) {
			rightMinecart.SetActive (true);
			rightCollider.enabled = true;
			left = false;
		}
		else {
			leftMinecart.SetActive (true);
			leftCollider.enabled = true;
			left = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			PFCharacterMovement pe = other.gameObject.GetComponent<PFCharacterMovement>();
			// Only boards a player who is not already riding and whose pathCooldown has run out.
			if(!pe.isOnPath && pe.pathCooldown <= 0){
				ToggleStuffEnter();

				GameObject container;
				// The container is yawed -90 or 90 degrees about y, depending on whether the first
				// segment heads left or right; this reads nodes[1], so it needs at least two
				// nodes.
				if(nodes[0].x > nodes[1].x){
					container = Instantiate(this.container,nodes[0],Quaternion.Euler(0,-90,0));

				}
				else{
					container = Instantiate(this.container,nodes[0],Quaternion.Euler(0,90,0));
				}
				container.transform.parent = this.transform;
				
				
				if(containerSkin)
				{
					GameObject skin = Instantiate(this.containerSkin, this.transform.position,Quaternion.Euler(0,0,0));
					skin.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
					skin.transform.position = new Vector2(container.transform.position.x,container.transform.position.y+0.111f);
					skin.transform.parent = container.transform;
				}
				
				pe.isOnPath = true;
				pe.physicsState = physicsState;
				pe.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				// The player sits 0.2 above the container and becomes its child, so the tweens
				// move both together.
				pe.transform.position = new Vector2(container.transform.position.x,container.transform.position.y+0.2f);
				pe.transform.parent = container.transform;
				
				// A 180-degree turn about y mirrors the player to face left when the ride heads
				// left.
				if(nodes[0].x > nodes[1].x){
					pe.transform.rotation = Quaternion.Euler(new Vector3(0,-180,0));
				}
				
				// isOnPath was just set, so with NoClip off this takes the locking branch, turning
				// off collisions and movement for the ride.
				toggleActive(pe);
				
				// The array holds the container and the next node index. move increments that
				// index in place and receives the same array back from iTween.
				move(new object[]{container,0});

			}
		}

	}

	/// <summary>
	/// Each call tweens the container to nodes[index] at linear speed and names move as its
	/// oncomplete, so the next segment starts when this one ends. The index is incremented after
	/// MoveTo, which still works because iTween keeps the same array object. With four nodes, calls
	/// with indices 0, 1 and 2 chain on. The call with index 3 tweens to the last node and hands
	/// the player to toggleActive instead.
	/// </summary>
	public void move(object[] containerAndNodes){
		if(((int)containerAndNodes[1]) < nodes.Length-1){
			iTween.MoveTo((GameObject)containerAndNodes[0],iTween.Hash("position",nodes[((int)containerAndNodes[1])], "speed", speed,"oncomplete","move","oncompletetarget",this.gameObject,"oncompleteparams",containerAndNodes,"orienttopath",true,"easetype",iTween.EaseType.linear));
			containerAndNodes[1] =  (int)containerAndNodes[1] +1;
		}
		else{
			PFCharacterMovement pe = ((GameObject)containerAndNodes[0]).gameObject.GetComponentInChildren<PFCharacterMovement>();
			iTween.MoveTo((GameObject)containerAndNodes[0],iTween.Hash("position",nodes[((int)containerAndNodes[1])], "speed", speed,"oncomplete","toggleActive","oncompletetarget",this.gameObject,"oncompleteparams",pe,"orienttopath",true,"easetype",iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// With NoClip off, locks the player in for the ride. With NoClip on, it restores control,
	/// clears isOnPath, detaches the player, destroys the container and flips the route. Calls
	/// while isOnPath is false do nothing.
	/// </summary>
	void toggleActive(object mov){
		PFCharacterMovement pe = (PFCharacterMovement)mov;
		if(!pe.NoClip && pe.isOnPath){
			pe.NoClip = true;
			pe.controller.canMove = false;
		}
		else if(pe.NoClip && pe.isOnPath){
			pe.NoClip = false;
			pe.controller.canMove = true;
			pe.isOnPath = false;
			GameObject container = pe.transform.parent.gameObject;
			// The player must be unparented before the container is destroyed, because destroying
			// a parent also destroys its children.
			pe.transform.parent = null;
			Destroy(container);
			ToggleStuffExit();
		}

	}

}
