// Stand-in for the Fader store asset (Fader, DefaultScreenFader): nothing is drawn; the fades and pauses queue up in game time, and a coroutine handed on starts when they are over.
using System.Collections;
using UnityEngine;

public class Fader : MonoBehaviour
{
    static Fader instance;
    float busyUntil;
    MonoBehaviour owner;
    IEnumerator routine;

    public static Fader Instance
    {
        get
        {
            if (instance == null) instance = new GameObject("Fader").AddComponent<Fader>();
            return instance;
        }
    }

    public Fader FadeIn(float time) { return Pause(time); }

    public Fader FadeOut(float time) { return Pause(time); }

    public Fader Flash(float inTime, float outTime) { return Pause(inTime + outTime); }

    public Fader Pause(float time)
    {
        busyUntil = System.Math.Max(busyUntil, Time.time) + time;
        return this;
    }

    public void StartCoroutine(MonoBehaviour behaviour, IEnumerator coroutine)
    {
        owner = behaviour;
        routine = coroutine;
    }

    void Update()
    {
        if (routine != null && busyUntil <= Time.time)
        {
            IEnumerator next = routine;
            routine = null;
            owner.StartCoroutine(next);
        }
    }
}

public class DefaultScreenFader : MonoBehaviour
{
    public Color fadeColor;
    public float maxDensity;
}
