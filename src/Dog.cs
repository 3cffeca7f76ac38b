/*
 * Animates a dog that takes turns moving and stopping, on top of the inherited move to the right.
 * Start finds the Menu, starts the move between its personage anchors and enters run; Update
 * counts down the timer of the current state. Run and walk end in an even pick of sniff or seat,
 * and sniff and seat end in an even pick of walk or run, so moving and stopping always alternate.
 * During run and walk, isMoving is raised only after half of defaultMix has passed and is dropped
 * half a mix before the end.
 */
using UnityEngine;

public class Dog : PersonageBase
{
    private enum DOG_STATE
    {
        SNIFF,
        SEAT,
        RUN,
        WALK
    }
    
    [SerializeField]
    private float speedWalk = 1.5f;
    [SerializeField]
    private float speedRun = 2f;
    
    [SerializeField]
    private float sniffTimeScalingAnimation = 1f;
    [SerializeField]
    private float seatTimeScalingAnimation = 1f;
    [SerializeField]
    private float runTimeScalingAnimation = 1.2f;
    [SerializeField]
    private float walkTimeScalingAnimation = 1f;
    /// <summary>
    /// Number of unscaled run durations that one run lasts.
    /// </summary>
    [SerializeField]
    private float coefRunDistance = 3f;
    
    private DOG_STATE currentState = DOG_STATE.RUN;

    private DOG_STATE previousState = DOG_STATE.RUN;

    private float sniffTimeout;

    private float seatTimeout;

    private float runTimeout;

    private float walkTimeout;

    private float walkTime;

    private float runTime;

    // Use this for initialization
    void Start()
    {
        base.Start();
        startAction();

        OnDestinationComplete.AddListener(OnDirectionChanged);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case DOG_STATE.RUN:
                doUpdateRun();
                break;
            case DOG_STATE.SEAT:
                doUpdateSeat();
                break;
            case DOG_STATE.SNIFF:
                doUpdateSniff();
                break;
            case DOG_STATE.WALK:
                doUpdateWalk();
                break;
        }
    }

    private void SetState(DOG_STATE newState)
    {
        previousState = currentState;
        currentState = newState;

        switch (currentState)
        {
            // The stopping states clear isMoving and last one unscaled animation duration.
            case DOG_STATE.SNIFF:

                isMoving = false;

                setSkeletonAnimation("bow", true, sniffTimeScalingAnimation);

                sniffTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("bow").duration;
                break;
            case DOG_STATE.SEAT:
                isMoving = false;

                // Seat is the only state whose animation plays once instead of looping.
                setSkeletonAnimation("tail", false, seatTimeScalingAnimation);
                seatTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("tail").duration;
                break;
            // Run and walk leave isMoving alone here; doUpdateRun and doUpdateWalk raise it once
            // half a mix has passed.
            case DOG_STATE.RUN:
                speedDefault = speedRun;
                setSkeletonAnimation("run", true, runTimeScalingAnimation);
                runTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("run").duration * coefRunDistance;
                // runTime keeps the full length so that the update can tell how much time has
                // passed.
                runTime = runTimeout;
                break;
            case DOG_STATE.WALK:
                speedDefault = speedWalk;
                setSkeletonAnimation("walk", true, walkTimeScalingAnimation);
                walkTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("walk").duration;
                walkTime = walkTimeout;
                break;
        }
    }

    private void doUpdateSniff()
    {
        if (currentState == DOG_STATE.SNIFF)
        {
            sniffTimeout -= Time.deltaTime;

            // Leaves defaultMix early so the crossfade overlaps the end: a duration of 2 with a
            // mix of 0.2 switches after 1.8 s.
            if (sniffTimeout - animation.skeletonDataAsset.defaultMix <= 0)
            {
                randomWalkRun();
            }

        }
    }

    private void doUpdateSeat()
    {
        if (currentState == DOG_STATE.SEAT)
        {
            seatTimeout -= Time.deltaTime;

            if (seatTimeout - animation.skeletonDataAsset.defaultMix <= 0)
            {
                randomWalkRun();
            }

        }
    }

    private void doUpdateRun()
    {
        if (currentState == DOG_STATE.RUN)
        {
            runTimeout -= Time.deltaTime;
            // A duration of 1, coefRunDistance 3 and a mix of 0.2 give a 3 s run, with isMoving
            // true while runTimeout is between 2.9 and 0.1. If runTime is at most defaultMix, that
            // window is empty and the dog is never set moving during that run.
            if (runTimeout <= 0)
            {
                randomPlaceAction();
            }
            else if (runTimeout < runTime - animation.skeletonDataAsset.defaultMix / 2f && runTimeout > animation.skeletonDataAsset.defaultMix / 2f)
            {
                isMoving = true;
            }
            else if (runTimeout <= animation.skeletonDataAsset.defaultMix / 2f)
            {
                isMoving = false;
            }
        }
    }

    private void doUpdateWalk()
    {
        if (currentState == DOG_STATE.WALK)
        {
            walkTimeout -= Time.deltaTime;
            if (walkTimeout <= 0)
            {
                // Same window as the run, over one unscaled walk duration.
                randomPlaceAction();
            } else if (walkTimeout < walkTime - animation.skeletonDataAsset.defaultMix/2f && walkTimeout > animation.skeletonDataAsset.defaultMix/2f)
            {
                isMoving = true;
            }
            else if (walkTimeout <= animation.skeletonDataAsset.defaultMix/2f)
            {
                isMoving = false;
            }
        }
    }

    private void randomWalkRun()
    {
        float rand = Random.Range(0f, 1f);
        if (rand < 0.5f)
        {
            SetState(DOG_STATE.WALK);
            
        }
        else
        {
            SetState(DOG_STATE.RUN);
        }
        
    }

    /// <summary>
    /// Even split after each move, just as randomWalkRun splits evenly after each stop.
    /// </summary>
    private void randomPlaceAction()
    {
        float rand = Random.Range(0f, 1f);
        if (rand < 0.5f)
        {
            SetState(DOG_STATE.SNIFF);
        }
        else
        {
            SetState(DOG_STATE.SEAT);
        }
    }
    
    private void startAction()
    {
        Menu level = FindObjectOfType<Menu>();
        if (level != null)
        {
            // The move starts before SetState assigns speedRun and the run animation.
            moveToRight(gameObject, level.LeftPersonagePosition.transform.position, level.RightPersonagePosition.transform.position);

            SetState(DOG_STATE.RUN);
        }
        else
        {
            Debug.LogError("Menu is not found from Dog");
        }
    }

    /// <summary>
    /// An OnDestinationComplete event cuts short any current state and restarts the run.
    /// </summary>
    private void OnDirectionChanged()
    {
        SetState(DOG_STATE.RUN);
    }
}
