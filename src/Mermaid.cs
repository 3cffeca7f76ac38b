/*
 * Animates a mermaid that swims and sometimes turns a wheel, on top of the inherited move to the
 * right. Start finds the Menu, begins the move between its personage anchors, shifts the mermaid a
 * tiny step left and enters swim; Update ticks the current state's timer. A finished swim repeats
 * with a new random speed. If the mermaid is inside the central band and the roll passes, it
 * instead becomes a wheel lasting coefWaveDistance wheel_anim durations, which then returns to
 * swim. An OnDestinationComplete event restarts swim at any time.
 */
using UnityEngine;

public class Mermaid : PersonageBase
{
    private enum MERMAID_STATE
    {
        SWIM,
        WAVE
    }

    [SerializeField]
    private float speedSwimRandomRange;
    [SerializeField]
    private float speedSwim = 2f;
    [SerializeField]
    private float speedWave = 2f;

    /// <summary>
    /// An integer roll of 0 to 99 must be above 100 − value, so the default 100 starts a wheel on
    /// 99 rolls in 100.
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

    private MERMAID_STATE currentState;

    private MERMAID_STATE previousState;

    private float swimTimeout;

    private float waveTimeout;

    private float swimTime;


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
            case MERMAID_STATE.SWIM:
                doUpdateSwim();
                break;
            case MERMAID_STATE.WAVE:
                doUpdateWave();
                break;
        }
    }

    private void SetState(MERMAID_STATE newState)
    {
        previousState = currentState;
        currentState = newState;

        switch (currentState)
        {
            case MERMAID_STATE.SWIM:

                float randSpeed = Random.Range(-speedSwimRandomRange, speedSwimRandomRange);
                speedDefault = speedSwim + randSpeed;
                isMoving = true;
                setSkeletonAnimation("swim_anim", true, swimTimeScalingAnimation);

                // Divided by the time scale, so one swim is one visible loop: 2 s at scale 2 lasts
                // 1 s.
                swimTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("swim_anim").duration / swimTimeScalingAnimation;
                break;
            case MERMAID_STATE.WAVE:
                speedDefault = speedWave;
                isMoving = true;

                setSkeletonAnimation("wheel_anim", true, waveTimeScalingAnimation);
                // Multiplied, not divided: a 1 s wheel_anim with coefficient 3 lasts 3 s whatever
                // its time scale.
                waveTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("wheel_anim").duration * coefWaveDistance;
                break;
        }
    }

    private void doUpdateSwim()
    {
        if (currentState == MERMAID_STATE.SWIM)
        {
            swimTimeout -= Time.deltaTime;
            if (swimTimeout <= 0)
            {
                // Beyond ±horiRangeToAllowWave in local x, the swim just restarts with a fresh
                // speed.
                if (transform.localPosition.x < -horiRangeToAllowWave || transform.localPosition.x > horiRangeToAllowWave)
                {
                    SetState(MERMAID_STATE.SWIM);
                    return;
                }
                if (Random.Range(0, 100) > 100 - switchToWaveProbability)
                {
                    SetState(MERMAID_STATE.WAVE);

                }
                else
                {
                    SetState(MERMAID_STATE.SWIM);
                }
            }
        }
    }


    private void doUpdateWave()
    {
        if (currentState == MERMAID_STATE.WAVE)
        {
            waveTimeout -= Time.deltaTime;
            if (waveTimeout <= 0)
            {
                SetState(MERMAID_STATE.SWIM);

            }
        }
    }

    /// <summary>
    /// Moves the object one millionth of a unit left in world x, keeping y and z.
    /// </summary>
    private void cheat()
    {
        Vector3 newPos = new Vector3(gameObject.transform.position.x - 0.000001f, gameObject.transform.position.y, gameObject.transform.position.z);
        gameObject.transform.position = newPos;
    }

    private void startAction()
    {
        Menu level = FindObjectOfType<Menu>();
        if (level != null)
        {
            moveToRight(gameObject, level.LeftPersonagePosition.transform.position, level.RightPersonagePosition.transform.position);
            // Shifts whatever position the move call just above left in place, before the swim
            // state begins.
            cheat();
            SetState(MERMAID_STATE.SWIM);

        }
        else
        {
            Debug.LogError("Menu is not found from Mermaid");
        }
    }

    /// <summary>
    /// Restarts swim, and with it a new speed and timer, whenever OnDestinationComplete fires.
    /// </summary>
    private void OnDirectionChanged()
    {
        SetState(MERMAID_STATE.SWIM);
    }
}
