/*
 * Base class for level objectives. Each subclass tests level statistics in checkCompletion, sets
 * complete, then calls this base version. The base reports the objective to PFGameHandler if it is
 * the current level's main objective or one of its two side objectives. Reporting the main
 * objective also completes the level while the handler says a level is running.
 */
using UnityEngine;

public class Objective : MonoBehaviour
{
	[HideInInspector]
	public bool defaultStartState;

	[HideInInspector]
	public bool complete;
	
	[SerializeField]
	private int reward = 100;

	#region Accessors
	
	public int Reward
	{
		get
		{
			// Reward grows by 0.35005 of the base for each difficulty step above 1, truncated to
			// an int. A base of 100 at difficulty 3 gives 100 + (int)(2 * 0.35005 * 100) = 170,
			// and at difficulty 1 it stays 100.
			return reward + (int)((PFGameHandler.instance.globalDifficulty - 1) * 0.35005f * reward);
		}
		
		set
		{
			reward = value;
		}
	}

	#endregion
	
	#region Methods

	public virtual string getDisplayName () {
		return "kek";
	}

	public virtual string getShortenedName ()
	{
		return "lel";
	}

	public virtual void checkCompletion()
	{
		Objective obj1 = PFGameHandler.instance.currentLevel.sideObjective1;
		Objective obj2 = PFGameHandler.instance.currentLevel.sideObjective2;
		// An objective that is in none of the three level slots reports nothing.
		if(this == PFGameHandler.instance.currentLevel.mainObjective)
		{
			PFGameHandler.instance.ObjectiveCompleted(this);
			if(PFGameHandler.instance.isInLevel())
			{
				PFGameHandler.instance.LevelCompleted();
			}
		}
		else if(this == obj1)
		{
			PFGameHandler.instance.ObjectiveCompleted(this);
		}
		else if (this == obj2)
		{
			PFGameHandler.instance.ObjectiveCompleted(this);
		}
	}	
	#endregion
}
