/*
 * Applies an effect to every object an AreaSelector on the same GameObject currently holds, at
 * most once every intervall seconds; subclasses supply ApplyEffect. The interval clock only
 * advances when the effect fires, and the initial -1000 lets the first object to enter be affected
 * at once.
 */
using UnityEngine;

[RequireComponent(typeof(AreaSelector))]
public abstract class AreaIntervallEffect : MonoBehaviour {

	AreaSelector selector;
	public float intervall;
	private float last = -1000;
	// Use this for initialization
	void Start () {
		selector = GetComponent<AreaSelector> ();
	}	
	// Update is called once per frame
	void Update () {
		if (selector.colliders.Count > 0 && Time.time >= last + intervall) {
			last = Time.time;
				for(int i=0; i < selector.colliders.Count;i++){
					ApplyEffect (selector.colliders[i]);
				}
		}
	}

	protected abstract void ApplyEffect (AreaSelector.selectedObject obj);
}
