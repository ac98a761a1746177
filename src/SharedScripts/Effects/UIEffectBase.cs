/*
 * Base class for chainable UI effects. Subclasses implement startEffect and call onEffectEnd when
 * finished, which starts every listed follow-up effect. playOnEnable starts the effect on each
 * enable, so subclass overrides must call base.OnEnable.
 */
using UnityEngine;

public abstract class UIEffectBase : MonoBehaviour {


	public bool playOnEnable;
	public UIEffectBase[] effectsToFollow;

    public abstract void startEffect();

    public void onEffectEnd()
	{
		if (effectsToFollow != null)
		{
			foreach (var item in effectsToFollow)
            {
				item.startEffect();	
			}
		}
	}

    protected virtual void OnEnable()
    {
        if (playOnEnable)
        {
            this.startEffect();
        }
    }
}
