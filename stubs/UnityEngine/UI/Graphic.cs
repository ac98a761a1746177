// Stand-in for the Unity engine (UnityEngine.UI): Graphic and MaskableGraphic, plain data holders for UI visuals.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[field: SerializeField] public virtual Color color { get; set; } = Color.white;

		// As RequireComponent would: a Graphic always sits on a RectTransform.
		public RectTransform rectTransform
		{
			get
			{
				RectTransform rect = transform as RectTransform;
				if (rect == null)
				{
					rect = gameObject.AddComponent<RectTransform>();
				}
				return rect;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
