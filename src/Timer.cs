/*
 * Counts up to a duration when Update is called, firing OnFinished once on reaching it. Timer is a
 * struct, so a copy counts separately; Update must be called on the stored value.
 */
using UnityEngine;

public delegate void HandleTimerFinished(Timer timer);

public struct Timer
{
    public event HandleTimerFinished OnFinished;

    public bool IsStarted { get; private set; }
    public bool IsFinished { get; private set; }
    public bool IsPaused { get; private set; }

    public float Duration { get; private set; }

    public float TimePassed { get; private set; }

    public float TimeLeft
    {
        get { return Duration - TimePassed; }
    }

    public void Start(float duration)
    {
        Duration = duration;
        TimePassed = 0;
        IsStarted = true;
        IsPaused = false;
        IsFinished = false;
    }

    public void Restart()
    {
        // Restart reuses the last duration.
        Start(Duration);
    }

    public void Pause()
    {
        IsPaused = true;
    }

    public void Update(float deltaTime)
    {
        // Pause is only undone by Start or Restart.
        if (!IsStarted || IsFinished || IsPaused)
            return;
        TimePassed += deltaTime;
        // Overshoot is kept, so TimeLeft can go negative; for example, a duration of 1 and 1.02
        // passed gives -0.02.
        if (TimePassed >= Duration)
        {
            IsStarted = false;
            IsFinished = true;
            if (OnFinished != null)
                OnFinished(this);
        }
    }

    public void Update()
    {
        Update(Time.deltaTime);
    }

    public void Stop()
    {
        IsStarted = false;
    }
}
