/*
 * Slides a UI element between its rest position and an offset one element-size away against
 * direction. startEffect waits and then moves it in. goBackToStartPosition moves it back out and
 * can deactivate it. Both then start any follow-up effects.
 */
using UnityEngine;
using System.Collections;

public class UIComeFromDirection : UIEffectBase {




	RectTransform rect;
	public float waitSecondsStart;

	Vector2 startPos;
	Vector2 endPos;
	public Vector2 direction;
	public float speed = 1;

	public bool lerp;
	public bool disableAfterGoingBack;


	void Awake()
	{
		rect = GetComponent<RectTransform>();
		startPos = new Vector2(rect.anchoredPosition.x,rect.anchoredPosition.y);
		// With direction (1,0), width 200 and rest x 50, the offset x is −150. That offset becomes
		// endPos.
		rect.anchoredPosition = new Vector2(startPos.x - rect.sizeDelta.x * direction.x, startPos.y - rect.sizeDelta.y * direction.y);
		endPos = rect.anchoredPosition;
	}

    protected override void OnEnable()
    {
        // Resetting to the offset before base.OnEnable makes playOnEnable always start from
        // outside.
        rect.anchoredPosition = new Vector2(startPos.x - rect.sizeDelta.x * direction.x, startPos.y - rect.sizeDelta.y * direction.y);
        base.OnEnable();
	}

    public override void startEffect()
	{
		// Stops any running slide, so only the newest move is active.
		StopAllCoroutines();
		StartCoroutine(perform(true,startPos, false));
	}

	IEnumerator perform(bool wait, Vector2 pos, bool disable)
	{
		if (wait) yield return new WaitForSeconds(waitSecondsStart);
		// Without lerp, the speed stays fixed at the initial distance times speed per second, so
		// speed 1 takes about one second. With lerp, the distance is recomputed every frame, so
		// the element slows as it nears its target.
		Vector2 distance = rect.anchoredPosition-pos;
		distance *= -1;
		// Stops within one unit of the target, then snaps onto it exactly.
		while (Vector2.Distance(rect.anchoredPosition,pos) > 1) {
			if (lerp) {
				distance = rect.anchoredPosition-pos;
				distance *= -1;
			}
			rect.anchoredPosition = Vector2.MoveTowards(rect.anchoredPosition, pos, distance.magnitude*speed*Time.deltaTime);
			yield return null;
		}
		rect.anchoredPosition = pos;
		if (disable) gameObject.SetActive(false);
		onEffectEnd();
	}

	public void goBackToStartPosition(bool wait)
	{
		StopAllCoroutines();
		StartCoroutine(perform(wait,endPos, disableAfterGoingBack));
    }
}
