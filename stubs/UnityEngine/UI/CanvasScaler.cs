// Stand-in for the Unity engine (UnityEngine.UI): plain data holder for CanvasScaler.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		[field: SerializeField] public float referencePixelsPerUnit { get; set; } = 100f;
	}
}
