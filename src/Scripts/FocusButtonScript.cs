/*
 * Each time the object is enabled, it makes itself the EventSystem selection after `time` seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FocusButtonScript : MonoBehaviour {
	public float time;

	void OnEnable(){
		Invoke ("Focus", time);
	}

	void Focus(){
		EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(gameObject);
	}
}
