/*
 * Runs a swimming character as a two-state machine, swim and wave, on top of the inherited move to
 * the right. Start finds the Menu, starts the move between its personage anchors and enters swim;
 * Update then counts down the timer of the current state. A swim lasts one visible loop of its
 * animation. When it ends, the character either swims again with a new random speed or, if near
 * the centre and the roll passes, waves for coefWaveDistance circle durations and then swims
 * again. An OnDestinationComplete event also restarts swim.
 */
using UnityEngine;

public class Boyfish : PersonageBase
{

    private enum GIRLFISH_STATE
    {
        SWIM,
        WAVE
    }

    [SerializeField]
    private float speedSwim = 2f;
    [SerializeField]
    private float speedWave = 2f;

    /// <summary>
    /// Compared with an integer roll of 0 to 99: a wave starts when the roll is above 100 − value.
    /// So 25 passes on 76..99, which is 24 rolls in 100, and the default 100 passes on every roll
    /// but 0.
    /// </summary>
    [SerializeField]
    private float switchToWaveProbability = 100f;

    [SerializeField]
    private float horiRangeToAllowWave = 250f;

    /// <summary>
    /// Each swim draws its speed uniformly within ± this of speedSwim; 0 keeps it fixed.
    /// </summary>
    [SerializeField]
    private float speedSwimRandomRange;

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

                // Dividing by the time scale gives one visible loop: a duration of 1.5 s at scale
                // 1.5 lasts 1 s.
                swimTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("swim").duration / swimTimeScalingAnimation;
                break;
            case GIRLFISH_STATE.WAVE:
                speedDefault = speedWave;
                isMoving = true;

                setSkeletonAnimation("circle", true, waveTimeScalingAnimation);
                // Not divided by the time scale, so a 1 s circle with coefficient 3 waves for 3 s.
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
                // Beyond ±horiRangeToAllowWave in local x only swimming is allowed, and the swim
                // restarts at once.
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
            // The move starts before SetState assigns the swim speed and animation.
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
