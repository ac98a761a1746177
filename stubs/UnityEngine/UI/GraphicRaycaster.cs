// Stand-in for the Unity engine (UnityEngine.UI): GraphicRaycaster, kept as set; it casts no rays.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GraphicRaycaster : BaseRaycaster
	{
	}
}
