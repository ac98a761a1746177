/*
 * Base for input sources, with a lazily created shared instance, always a PFInputMobile. The same
 * call creates an EventSystem with a forced touch module under the "GUIIngame(Clone)" object,
 * which must exist at that moment. On-screen buttons report through setButtonState into a
 * per-instance dictionary that subclasses read, and the static enabled flag makes all input read
 * as idle.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PFInput{
	private static PFInput instance;
	private static GameObject eventSystem;
	public static bool enabled = true;
	public static PFInput getInstance(){
		// A destroyed EventSystem causes a new instance, which starts with no recorded button
		// states.
		if (instance == null || eventSystem == null) {
			instance = new PFInputMobile();
			GameObject guiObj = GameObject.Find ("GUIIngame(Clone)");
			eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
			UnityEngine.EventSystems.TouchInputModule tim = eventSystem.AddComponent<UnityEngine.EventSystems.TouchInputModule>();
			tim.forceModuleActive = true;
			eventSystem.transform.parent = guiObj.transform;
		}
		return instance;
	}

	private Dictionary<string,bool> buttonStates = new Dictionary<string, bool>();
	public static void setButtonState(string name, bool pressed){
		getInstance().buttonStates[name] = pressed;
	}
	public static bool getButtonState(string name){
		if(!enabled)
			return false;
		// Buttons never reported read as not pressed.
		return getInstance().buttonStates.ContainsKey(name) ? getInstance().buttonStates[name] : false;
	}


	public abstract float getForwardAcceleration();
	public abstract bool jump();
	public abstract bool shoot();

	public abstract bool item();

	public abstract bool switchWeapon();

	protected bool isInvalid(){
		return !enabled;
	}

}
