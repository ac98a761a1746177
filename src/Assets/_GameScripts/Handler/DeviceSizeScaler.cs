/*
 * Estimates the screen diagonal in inches from pixel size and DPI, then sets the CanvasScaler's
 * reference pixels per unit from it, using lower values for larger screens. Update repeats this
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class DeviceSizeScaler : MonoBehaviour {
	public float screenDiagonale;
    void Start() {
        screenDiagonale = Mathf.Sqrt(Mathf.Pow(Screen.width / Screen.dpi, 2) + Mathf.Pow(Screen.height / Screen.dpi, 2));
        CanvasScaler c = GetComponent<CanvasScaler>();
        // Example: 1920x1080 pixels at 320 DPI is 6 by 3.375 inches, a diagonal near 6.9, so 35 is
        // chosen.
        if (screenDiagonale < 7)
            c.referencePixelsPerUnit = 35;
        else if (screenDiagonale < 10)
            c.referencePixelsPerUnit = 27;
        else if (screenDiagonale < 13)
            c.referencePixelsPerUnit = 22;
        else if (screenDiagonale < 15)
            c.referencePixelsPerUnit = 18;
        else
            c.referencePixelsPerUnit = 13;
    }

	// Update is called once per frame
	void Update () {
        Start();
    }
}
