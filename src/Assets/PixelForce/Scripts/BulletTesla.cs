/*
 * A tiny jittering bolt. It is shifted down 0.1 at Start, then every physics step runs the base
 * speed and distance checks and nudges its position at random.
 */
using System;
using UnityEngine;

public class BulletTesla : Bullet
{
	public override void Start()
	{
		base.Start();
		transform.position -= new Vector3(0, 0.1f);
	}
	private void FixedUpdate()
	{
		base.Update();

		// Random offsets of up to 0.2 horizontally and 0.5 vertically on each step.
		this.transform.position += new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.5f, 0.5f));
	}
	public override void updateScaleFactor()
	{
		transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}
}
