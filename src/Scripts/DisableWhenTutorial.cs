using UnityEngine;

public class DisableWhenTutorial : MonoBehaviour {

	public bool enableWhenTutorial;
	public bool updateContinous;
	// Use this for initialization
	void Start () {
		bool tutorialComplete = !PFSaveData.instance.getValue<bool> ("firstTimeOpen");
		gameObject.SetActive (enableWhenTutorial ? tutorialComplete : !tutorialComplete);
	}
	
	// Update is called once per frame
	void Update () {
		if (updateContinous) {
			bool tutorialComplete = !PFSaveData.instance.getValue<bool> ("firstTimeOpen");
			gameObject.SetActive (enableWhenTutorial ? tutorialComplete : !tutorialComplete);
		}
	}
}
