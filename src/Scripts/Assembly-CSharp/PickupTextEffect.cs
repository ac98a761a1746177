/*
 * Slides a UI text sideways toward its start position plus offsetX, then fades the text and its
 * optional Outline as the countdown set by startScrolling runs out. Start caches the components
 * and the start position, so it has to run before startScrolling.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class PickupTextEffect : MonoBehaviour
{
	public float moveSpeed;

	public float fadeOutTime;

	public float offsetX;

	private Text text;

	private Outline outline;

	private Vector3 fixedPos;

	private float moveCounter;

	private void Start()
	{
		text = GetComponent<Text>();
		outline = GetComponent<Outline>();
		fixedPos = text.rectTransform.position;
	}

	private void Update()
	{
		if (moveCounter > 0f)
		{
			// Dividing by timeScale cancels the game speed that deltaTime includes, so the
			// countdown follows real time.
			moveCounter -= Time.deltaTime / Time.timeScale;
			text.rectTransform.position = new Vector3(fixedPos.x + moveSpeed * moveCounter + offsetX, fixedPos.y, fixedPos.z);
			// Alpha equals the remaining share of the fade window: fadeOutTime 0.5 and 0.25 left
			// gives alpha 0.5.
			if (moveCounter <= fadeOutTime)
			{
				float a = moveCounter / fadeOutTime;
				text.color = new Color(1f, 1f, 1f, a);
				if (outline != null)
				{
					outline.effectColor = new Color(0f, 0f, 0f, a);
				}
			}
		}
	}

	public void startScrolling(float time)
	{
		moveCounter = time;
		text.color = new Color(1f, 1f, 1f, 1f);
		if (outline != null)
		{
			outline.effectColor = new Color(0f, 0f, 0f, 1f);
		}
	}
}
