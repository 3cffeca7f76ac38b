/*
 * Animates a fish that swims and sometimes circles, on top of the inherited move to the right.
 * Start finds the Menu, begins the move between its personage anchors and enters swim; Update
 * ticks the timer of the current state. When a swim ends, the fish swims again with a fresh random
 * speed, or circles if it is inside the central band and the roll passes. A circle always returns
 * to swim, and an OnDestinationComplete event restarts swim at any time.
 */
using UnityEngine;

public class Girlfish : PersonageBase
{
    private enum GIRLFISH_STATE
    {
        SWIM,
        WAVE
    }

    /// <summary>
    /// Half-width of the uniform jitter added to speedSwim at each swim; 0 turns it off.
    /// </summary>
    [SerializeField]
    private float speedSwimRandomRange;
    [SerializeField]
    private float speedSwim = 2f;
    [SerializeField]
    private float speedWave = 2f;

    /// <summary>
    /// An integer roll of 0 to 99 must be above 100 − value: the default 100 waves on 99 rolls in
    /// 100, and 50 waves on 49.
    /// </summary>
    [SerializeField]
    private float switchToWaveProbability = 100f;

    [SerializeField]
    private float horiRangeToAllowWave = 250f;

    [SerializeField]
    private float swimTimeScalingAnimation = 1f;

    [SerializeField]
    private float waveTimeScalingAnimation = 1f;

    [SerializeField]
    private float coefSwimDistance = 3f;

    [SerializeField]
    private float coefWaveDistance = 3f;

    private GIRLFISH_STATE currentState;

    private GIRLFISH_STATE previousState;

    private float swimTimeout;

    private float waveTimeout;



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
            case GIRLFISH_STATE.SWIM:
                doUpdateSwim();
                break;
            case GIRLFISH_STATE.WAVE:
                doUpdateWave();
                break;
        }
    }

    private void SetState(GIRLFISH_STATE newState)
    {
        previousState = currentState;
        currentState = newState;

        switch (currentState)
        {
            case GIRLFISH_STATE.SWIM:

                float randSpeed = Random.Range(-speedSwimRandomRange, speedSwimRandomRange);
                speedDefault = speedSwim + randSpeed;
                isMoving = true;
                setSkeletonAnimation("swim", true, swimTimeScalingAnimation);

                // One visible loop of swim: the unscaled duration divided by its time scale.
                swimTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("swim").duration / swimTimeScalingAnimation;
                break;
            case GIRLFISH_STATE.WAVE:
                speedDefault = speedWave;
                isMoving = true;

                setSkeletonAnimation("circle", true, waveTimeScalingAnimation);
                // The unscaled circle duration times coefWaveDistance, so at coefficient 3 and
                // scale 1 the wave spans three loops.
                waveTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("circle").duration * coefWaveDistance;
                break;
        }
    }

    private void doUpdateSwim()
    {
        if (currentState == GIRLFISH_STATE.SWIM)
        {
            swimTimeout -= Time.deltaTime;
            if (swimTimeout <= 0)
            {
                // Near the edges, beyond ±horiRangeToAllowWave in local x, only a new swim can
                // start.
                if (transform.localPosition.x < -horiRangeToAllowWave || transform.localPosition.x > horiRangeToAllowWave)
                {
                    SetState(GIRLFISH_STATE.SWIM);
                    return;
                }
                if (Random.Range(0, 100) > 100 - switchToWaveProbability)
                {
                    SetState(GIRLFISH_STATE.WAVE);
                }
                else
                {
                    SetState(GIRLFISH_STATE.SWIM);
                }
            }
        }
    }


    private void doUpdateWave()
    {
        if (currentState == GIRLFISH_STATE.WAVE)
        {
           waveTimeout -= Time.deltaTime;
            if (waveTimeout <= 0)
            {
                SetState(GIRLFISH_STATE.SWIM);
                
            }
        }
    }
   
    private void startAction()
    {
        Menu level = FindObjectOfType<Menu>();
        if (level != null)
        {
            // The move starts before SetState picks the swim speed and animation.
            moveToRight(gameObject, level.LeftPersonagePosition.transform.position, level.RightPersonagePosition.transform.position);
            SetState(GIRLFISH_STATE.SWIM);
        }
        else
        {
            Debug.LogError("Menu is not found from Girl");
        }
    }

    private void OnDirectionChanged()
    {
        SetState(GIRLFISH_STATE.SWIM);
    }
}
