/*
 * Switches the font texture of this object's Text or TextMesh to point filtering, so glyphs are
 * sampled without smoothing. The change is made on the font's material, and it also runs in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SetFontFilteringToPoint : MonoBehaviour
{
	private void Start()
	{
		Text text = GetComponent<Text>();
		if ((bool)text)
		{
			text.font.material.mainTexture.filterMode = FilterMode.Point;
		}
		TextMesh textMesh = GetComponent<TextMesh>();
		if ((bool)textMesh)
		{
			textMesh.font.material.mainTexture.filterMode = FilterMode.Point;
		}
	}
}
