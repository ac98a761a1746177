/*
 * Side objective for finishing within amountSeconds, checked against the level timer once the main
 * objective is complete. It also formats the limit for display, plus a countdown label that clears
 * complete when time runs out.
 */
using UnityEngine;

public class ObjectiveTime : Objective
{
	// Fields
	public int amountSeconds;

	// Methods
	public ObjectiveTime()
	{
	}

	private void Start()
	{
		this.defaultStartState = true;
	}

	public override void checkCompletion()
	{
		// A ratio of at most 1 means levelTimer is within the limit. For example, 90 of 120
		// seconds gives 0.75 and passes.
		if(PFGameHandler.instance.statistikObject.levelTimer / amountSeconds <= 1f  && !(complete) && PFGameHandler.instance.currentLevel.mainObjective.complete)
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		if(amountSeconds < 60)
		{
			return "Complete the level within " + amountSeconds + " seconds";
		}
		else
		{
			string minutes = string.Empty;
			// 125 seconds splits into 2 and 5 and shows "Finish within 2 Minutes and 5 Seconds",
			// while 60 shows "Finish within 1 Minute".
			int num_minutes = amountSeconds / 60;
			minutes += num_minutes;
			string seconds = string.Empty;
			int num_seconds = amountSeconds % 60;
			seconds += num_seconds;
			string min_text = " Minutes";
			if(num_minutes < 2){
				min_text = " Minute";
			}
			string sec_text = " Seconds";
			if(num_seconds < 2){
				sec_text = " Second";
			}
			if(num_seconds != 0)
			{
				return "Finish within " + minutes + min_text + " and " + seconds + sec_text;
			}
			else
			{
				return "Finish within " + minutes + min_text;
			}
		}
	}

	public override string getShortenedName()
	{
		// Once time since scene load passes the limit, building the label also clears complete.
		if(amountSeconds - Time.timeSinceLevelLoad < 0f)
		{
			complete = false;
		}
		// Remaining whole seconds, floored at 0. A 90-second limit at 30.7 seconds shows "Time:
		// 59".
		return "Time: " + (int)Mathf.Max(0, amountSeconds - Time.timeSinceLevelLoad);
	}
}
