// Stand-in for the Unity engine (UnityEngine.EventSystems): input modules, kept as set; they read no input.
namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : UIBehaviour
	{
	}

	public abstract class PointerInputModule : BaseInputModule
	{
	}

	public class TouchInputModule : PointerInputModule
	{
		[field: SerializeField] public bool forceModuleActive { get; set; }
	}
}
