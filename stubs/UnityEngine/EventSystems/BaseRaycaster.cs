// Stand-in for the Unity engine (UnityEngine.EventSystems): the base of the raycasters.
namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
	}
}
