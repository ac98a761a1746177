/*
 * Turns on the animator and alarm indicator when the warehouse is available, meaning 12 hours have
 * passed since the saved warehouseTime.
 */
using UnityEngine;
using System;

public class WarehouseCheckWobble : MonoBehaviour {

    public GameObject warehouseAlarmIndicator;

    private Animator animator;
    // Use this for initialization
    void OnEnable() {
        animator = GetComponent<Animator>();
        animator.enabled = isWarehouseAvailable();
        warehouseAlarmIndicator.SetActive(isWarehouseAvailable());
    }


	
	public bool isWarehouseAvailable() {
		long lastPlayedTimeTicks = PFSaveData.instance.getValue<long> ("warehouseTime");

		// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds.
		long timeDiff = (DateTime.Now.Ticks - lastPlayedTimeTicks) / 10000000;

		float updateInterval = 43200;//12 hours in seconds

		long timeTillPlay = (long)updateInterval - timeDiff;

		return timeTillPlay < 0;
	}

    /// <summary>
    /// The indicator is hidden while the object is on screen and checked again when it leaves the
    /// screen.
    /// </summary>
    void OnBecameVisible() {
        warehouseAlarmIndicator.SetActive(false);
    }

    void OnBecameInvisible() {
        warehouseAlarmIndicator.SetActive(isWarehouseAvailable());
    }
}
