// Stand-in for the Unity engine (UnityEngine.UI): plain data holder for ScrollRect.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[field: SerializeField] public bool horizontal { get; set; } = true;
		/// <summary>
		/// Only stored here; in Unity it is worked out from the content's position.
		/// </summary>
		[field: SerializeField] public float verticalNormalizedPosition { get; set; }
		// Nothing moves by itself here, so there is no motion to stop.
		public virtual void StopMovement()
		{
		}
	}
}
