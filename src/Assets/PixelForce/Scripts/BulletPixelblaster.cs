/*
 * A spinning projectile. At Start it detaches its first child particle system, then moves that
 * system to follow the bullet every frame. On destruction it stops the particles, triggers its
 * Explosion and Death components, and destroys the detached particles 0.8 s later. Its scale stays
 * at one whatever the damage.
 */
using UnityEngine;

public class BulletPixelblaster : Bullet
{
	#region varibales
	[HideInInspector]
	public bool flaggedExp;
	public GameObject explosionSpawn;

	private ParticleSystem pSystem;
	private bool isApplicationQuitting;
	#endregion

	public override void Start()
	{
		base.Start();

		// make child system independent
		Transform explosionObject = transform.GetChild(0);
		pSystem = explosionObject.GetComponent<ParticleSystem>();
		// Unparenting lets the particles outlive the bullet and keeps them out of its spin.
		explosionObject.parent = null;
		pSystem.transform.rotation = transform.rotation;
		pSystem.transform.Rotate(new Vector3(0, -90.0f));
	}

	public override void Update()
	{
		base.Update();
		pSystem.transform.position = transform.position;
		// Spins at 2000 degrees per second around z.
		transform.Rotate(new Vector3(0, 0, -1000.0f * 2 * Time.deltaTime));
	}

	public override void updateScaleFactor()
	{
		gameObject.transform.localScale = Vector3.one;
	}

	private void OnApplicationQuit()
	{
		isApplicationQuitting = true;
	}

	public void OnDestroy()
	{
		// pSystem is still null if the bullet is destroyed before Start has run.
		if (isApplicationQuitting || !pSystem)
			return;
		pSystem.Stop();
		GetComponent<Explosion>().CauseExplosion();
		GetComponent<Death>().Kill();
		Destroy(pSystem.gameObject, 0.8f);
	}
}
