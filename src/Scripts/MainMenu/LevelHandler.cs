/*
 * Singleton for the world map's level entries. The first instance claims the static slot, and
 * later copies destroy their own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour {

	public static LevelHandler instance;
	public LevelInfoHandler levelInfoHandler;
    public ArenaInfoHandler arenaInfoHandler;


	void Awake()
	{
		createInstance();
	}

	void createInstance()
	{
		if (instance == null)
		{
			instance = this;
		}else if (instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Searches linearly through the children for a LevelInfo whose ID matches. Returns null when
	/// no active entry has that ID.
	/// </summary>
	public LevelInfo getLevelByID(int id)
	{
		Transform[] children = getLevelList();
		foreach (Transform child in children)
		{
			LevelInfo levelInfo = child.GetComponent<LevelInfo>();
			if (levelInfo != null && levelInfo.ID == id)
			{
				return levelInfo;
			}
		}
		return null;
	}

	public Transform[] getLevelList()
	{
		// The result includes this object's own Transform and skips inactive objects, so not every
		// entry carries a LevelInfo.
		return GetComponentsInChildren<Transform>();
	}
}
