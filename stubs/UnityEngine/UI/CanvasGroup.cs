// Stand-in for the Unity engine (UnityEngine): plain data holder for CanvasGroup.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[field: SerializeField] public float alpha { get; set; } = 1f;
		[field: SerializeField] public bool interactable { get; set; } = true;
		[field: SerializeField] public bool ignoreParentGroups { get; set; }
	}
}
