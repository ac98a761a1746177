/*
 * Measures game time against an interval. start records Time.time only once, isDone is true only
 * while started and once more than the interval has passed, and the implicit bool conversion lets
 * a Timer be tested directly in an if.
 */
using UnityEngine;

public class Timer {

    private float timerInterval;
    private float startTime;

    private bool started = false;

    public Timer(float interval) : this(interval, false){}
    public Timer(float interval, bool autoStart) {
        this.timerInterval = interval;
        this.startTime = 0;

        if (autoStart){
            start();
        }
    }
    public void start() {
        if (!started) {
            this.startTime = Time.time;
            started = true;
        }
    }
    public void reset() {
        // Restarts only a running timer; a stopped one stays stopped.
        if (started) {
            started = false;
            start();
        }
    }
    public bool isDone() {
        return (Time.time - startTime > timerInterval && started);
    }
    /// <summary>
    /// Ignores started, so before start this returns plain Time.time.
    /// </summary>
    public float getValue() {
        return Time.time - startTime;
    }
    public void stop() {
        started = false;
    }

    public static implicit operator bool(Timer t)
    {
        return t.isDone();
    }
}
