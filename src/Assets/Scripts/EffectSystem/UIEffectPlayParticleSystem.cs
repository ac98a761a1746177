/*
 * Starts the particle system and ends the effect at once, without waiting for playback.
 */
using UnityEngine;

public class UIEffectPlayParticleSystem : UIEffectBase
{

	public ParticleSystem pSystem;

	public override void startEffect()
	{
		pSystem.Play();
		onEffectEnd();

	}

}
