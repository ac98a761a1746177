using UnityEngine;

/// <summary>
/// Holds only a reference to the bar transform and has no behaviour of its own.
/// </summary>
public class GrenadeForceBar : MonoBehaviour
{

    public Transform barTransform;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
