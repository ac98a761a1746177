/*
 * The first hit sets the drum burning: smoke plays, and poison ticks drain its maximum hitpoints
 * over about seven seconds.
 */
using UnityEngine;

[RequireComponent(typeof(Hitpoints))]
[RequireComponent(typeof(Death))]
public class Oildrum : MonoBehaviour {

    private Hitpoints hp;
    private ParticleSystem smoke;
    private bool burning = false;

	// Use this for initialization
	public void Start () {
        hp = GetComponent<Hitpoints>();
        smoke = GetComponentInChildren<ParticleSystem>();
        hp.HitEvent += onHit;
	}   
	
    void onHit(object sender, HitpointsEventArgs e)
    {

        if (!burning)
        {
            float timeInSeconds = 0.2f;

            // This is the damage per 0.2 s tick. Example: a maximum of 35 gives 1 per tick, 5 per
            // second, over 7 seconds.
            float damagePerSecond = (hp.maxHitpoints * timeInSeconds) / 7f;
            hp.applyPoison(damagePerSecond, timeInSeconds);
            burning = true;
            smoke.Play();
        }
    }


}
