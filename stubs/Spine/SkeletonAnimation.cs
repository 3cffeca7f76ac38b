// Stand-in for spine-unity's SkeletonAnimation (2.x, global namespace): a SkeletonRenderer whose AnimationState advances with time.
using System;
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer
{
    /// <summary>Made on Awake, Reset or first use.</summary>
    [NonSerialized]
    public Spine.AnimationState state;

    public bool loop;

    public float timeScale = 1f;

    /// <summary>The name last set; played on track 0 when the component initializes.</summary>
    [SerializeField]
    private string _animationName;

    /// <summary>Track 0's animation; setting another name plays it with <see cref="loop"/>, null clears the track.</summary>
    public string AnimationName
    {
        get
        {
            Spine.TrackEntry current = State().GetCurrent(0);
            return current == null ? null : current.Animation.Name;
        }
        set
        {
            Spine.AnimationState s = State();
            _animationName = value;
            if (value == AnimationName)
            {
                return;
            }
            if (string.IsNullOrEmpty(value))
            {
                s.ClearTrack(0);
            }
            else
            {
                s.SetAnimation(0, value, loop);
            }
        }
    }

    private void Awake()
    {
        State();
    }

    /// <summary>Makes the skeleton and a new state (handlers of the old one are dropped), then plays the last set name.</summary>
    public void Reset()
    {
        state = new Spine.AnimationState(InitializeSkeleton());
        if (!string.IsNullOrEmpty(_animationName))
        {
            state.SetAnimation(0, _animationName, loop);
        }
    }

    public void Update()
    {
        Update(Time.deltaTime);
    }

    public void Update(float delta)
    {
        State().Update(delta * timeScale);
    }

    private Spine.AnimationState State()
    {
        if (state == null)
        {
            Reset();
        }
        return state;
    }
}
