/*
 * Tracks which objects currently touch this object's 2D collider and raises events when they enter
 * or leave the set. Contacts arrive through Unity's collision and trigger callbacks and go to
 * AddObject and RemoveObject, which share the colliders list. Each entry caches the object's
 * Hitpoints and Rigidbody2D. Objects with a Death component are removed automatically when their
 * DeathEvent fires.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class AreaSelector : MonoBehaviour
{
    /// <summary>
    /// Set on the first trigger entry and never cleared; from then on, collision enter and exit
    /// callbacks are ignored and only trigger callbacks change the list.
    /// </summary>
    private bool isTrigger;
    /// <summary>
    /// Holds at most one entry per GameObject, because AddObject checks for duplicates before
    /// adding.
    /// </summary>
    public List<selectedObject> colliders=new List<selectedObject>();
    public struct selectedObject
    {
        public Hitpoints hp;
        public Rigidbody2D rb2d;
        public GameObject obj;
    }
    public event System.EventHandler<AreaSelectorArgs> collidersAddedEvent;
    public event System.EventHandler<AreaSelectorArgs> collidersRemovedEvent;

    /// <summary>
    /// Ignores objects that have neither Hitpoints nor Rigidbody2D, so only objects that can be
    /// damaged or pushed are kept.
    /// </summary>
    public void AddObject(GameObject toBeAdded)
    {
        selectedObject toBeAddedStruct = new selectedObject();
        toBeAddedStruct.hp = toBeAdded.GetComponent<Hitpoints>();
        toBeAddedStruct.rb2d = toBeAdded.GetComponent<Rigidbody2D>();
        if (toBeAddedStruct.hp != null || toBeAddedStruct.rb2d != null)
        {
            toBeAddedStruct.obj = toBeAdded.gameObject;
            // A second contact from the same object, such as a second collider on it, returns
            // here, so the event and the Death subscription happen once per object.
            foreach (selectedObject obj in this.colliders)
            {
                if (obj.obj.Equals(toBeAdded))
                {
                    return;
                }
            }
            // Listeners are notified before the entry is added, so inside the handler the list
            // does not yet contain it.
            if (collidersAddedEvent != null) collidersAddedEvent(this,new AreaSelectorArgs(toBeAddedStruct));
            this.colliders.Add(toBeAddedStruct);

            // Subscribing to DeathEvent removes an object that dies while inside the area;
            // otherwise it would never get an exit callback.
            if (toBeAdded.GetComponent<Death>()!=null)
            {
                toBeAdded.GetComponent<Death>().DeathEvent += OnDie;
            }
        }
    }

    /// <summary>
    /// Finds the entry by GameObject, raises the removed event while the entry is still in the
    /// list, unsubscribes from Death, then removes it; unknown objects are a no-op.
    /// </summary>
    public void RemoveObject(GameObject toBeRemoved)
    {
        for (int i=0; i < colliders.Count;i++)
        {
            if (this.colliders[i].obj.Equals(toBeRemoved))
            {
                if (collidersRemovedEvent != null) collidersRemovedEvent(this,new AreaSelectorArgs(this.colliders[i]));
                if (toBeRemoved.GetComponent<Death>()!=null)
                {
                    toBeRemoved.GetComponent<Death>().DeathEvent -= OnDie;
                }
                this.colliders.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Unsubscribes first; the second unsubscribe inside RemoveObject is a no-op for a C# event.
    /// </summary>
    private void OnDie(object source, DeathEventArgs args)
    {
        ((MonoBehaviour)source).GetComponent<Death>().DeathEvent -= OnDie;
        this.RemoveObject(((MonoBehaviour)source).gameObject);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (!isTrigger)
        {
            AddObject(coll.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(!isTrigger)
        {
            isTrigger = true;
        }
        AddObject(other.gameObject);
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        if (!isTrigger)
        {
            RemoveObject(coll.gameObject);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        RemoveObject(other.gameObject);
    }
}
/// <summary>
/// Carries a copy of the affected entry to collidersAddedEvent and collidersRemovedEvent listeners.
/// </summary>
public class AreaSelectorArgs : System.EventArgs
{
    public AreaSelector.selectedObject obj;
    public AreaSelectorArgs(AreaSelector.selectedObject obj)
    {
        this.obj = obj;
    }
}
