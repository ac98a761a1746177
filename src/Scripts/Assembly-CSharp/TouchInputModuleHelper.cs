/*
 * Turns on the TouchInputModule on the same object when the scene starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchInputModuleHelper : MonoBehaviour
{
	private void Start()
	{
		GetComponent<TouchInputModule>().enabled = true;
	}
}
