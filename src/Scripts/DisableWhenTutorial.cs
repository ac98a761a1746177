/*
 * Shows this object only in or only outside the tutorial. The tutorial counts as running while the
 * save flag "firstTimeOpen" is false, and Update repeats the check when updateContinous is set.
 */
using UnityEngine;

public class DisableWhenTutorial : MonoBehaviour {

	public bool enableWhenTutorial;
	public bool updateContinous;
	// Use this for initialization
	void Start () {
		bool inTutorial = !PFSaveData.instance.getValue<bool> ("firstTimeOpen");
		gameObject.SetActive (enableWhenTutorial ? inTutorial : !inTutorial);
	}
	
	// Update is called once per frame
	void Update () {
		if (updateContinous) {
			bool inTutorial = !PFSaveData.instance.getValue<bool> ("firstTimeOpen");
			gameObject.SetActive (enableWhenTutorial ? inTutorial : !inTutorial);
		}
	}
}
