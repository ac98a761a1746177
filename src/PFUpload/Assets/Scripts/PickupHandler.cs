/*
 * Tracks the pickups active in the current level. addActivePickup adds a pickup to activePickups,
 * and bullet pickups also to activePickupsBullet, first raising onPickupTaken when effects are
 * requested. While enabled it listens for level completion and then clears both sets and the
 * spawned-pickup lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickupHandler : MonoBehaviour {

    public delegate void PickupTakenDelegate(PickupBase pickup);
    public event PickupTakenDelegate onPickupTaken;

    public PickupBase[] pickups;

    public HashSet<PickupBase> activePickups;

    public HashSet<PickupBaseBullet> activePickupsBullet;
	// Use this for initialization
	void Start () {
        activePickups = new HashSet<PickupBase>();
        activePickupsBullet = new HashSet<PickupBaseBullet>();
	}

    public void addActivePickup(PickupBase pickup)
    {
        // The one-argument overload always requests effects.
        addActivePickup(pickup, true);
    }
    public void addActivePickup(PickupBase pickup, bool effects)
    {
        if (effects)
        {
            onPickupTaken(pickup);
        }
        // HashSet ignores duplicates, so adding the same pickup again changes nothing.
        activePickups.Add(pickup);
        if (pickup is PickupBaseBullet)
        {
            activePickupsBullet.Add((PickupBaseBullet)pickup);
        }
    }

    private void OnEnable()
    {
        // Subscribes in OnEnable and unsubscribes in OnDisable, so a disabled handler keeps its
        // pickups past level completion.
        PFGameHandler.instance.onLevelCompleted += this.OnLevelComplete;
    }

    private void OnDisable()
    {
        PFGameHandler.instance.onLevelCompleted -= this.OnLevelComplete;
    }

    private void OnLevelComplete()
    {
        ClearPickups();
    }

    public void ClearPickups()
    {
        activePickups.Clear();
        activePickupsBullet.Clear();
        PickupPosition.spawnedPickups.Clear();
        ArenaPickupSpawn.spawnedPickups.Clear();
    }
}
