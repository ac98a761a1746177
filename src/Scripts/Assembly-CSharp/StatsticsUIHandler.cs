/*
 * Reloads the totals from PFGameHandler's Statistik object each time the panel is enabled and
 * writes them into the texts. Play time is rounded to whole seconds and formatted by TimeSpan:
 * 3725 seconds shows as 01:02:05.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StatsticsUIHandler : MonoBehaviour
{
	public Text enemiesKilled;

	public Text oilbarresDestroyed;

	public Text levelsCompleted;

	public Text hostagesFreed;

	public Text generatorsDestroyed;

	public Text damageTaken;

	public Text totalPlaytime;

	private void OnEnable()
	{
		Statistik statistikObject = PFGameHandler.instance.statistikObject;
		statistikObject.LoadStatisticValues();
		enemiesKilled.text = string.Empty + statistikObject.totalEnemiesKilled;
		oilbarresDestroyed.text = string.Empty + statistikObject.totalOilBarrelsDestroyed;
		levelsCompleted.text = string.Empty + statistikObject.totalLevelsCompleted;
		hostagesFreed.text = string.Empty + statistikObject.totalHostagesFreed;
		generatorsDestroyed.text = string.Empty + statistikObject.totalGeneratorsDestroyed;
		damageTaken.text = string.Empty + statistikObject.totalDamageTaken;
		totalPlaytime.text = string.Empty + TimeSpan.FromSeconds(Mathf.RoundToInt(statistikObject.totalTimePlayed)).ToString();
	}
}
