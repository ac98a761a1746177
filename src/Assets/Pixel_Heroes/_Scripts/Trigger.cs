/*
 * Holds a value that reads back once after being set: the implicit conversion returns the current
 * value and then restores the initial one, so the next read gives the base value again.
 */
using UnityEngine;

public class Trigger<T> where T : struct {

    private T baseValue;
    private T value;
    private bool changed;
    public Trigger(T initialValue) {
        this.value = initialValue;
        this.baseValue = initialValue;
        this.changed = false;
    }
    public void set(T newValue) {
        this.value = newValue;
        this.changed = true;
    }

    public static implicit operator T(Trigger<T> trig)
    {
        T ret = trig.value;
        if (trig.changed)
            trig.value = trig.baseValue;
        return ret;
    }


	
}
