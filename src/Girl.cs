/*
 * Animates a girl who mostly runs and now and then stops to catch or stand, on top of the
 * inherited move to the right. Start finds the Menu, starts the move between its personage anchors
 * and enters run; Update counts down the current state's timer. Each run lasts one visible loop of
 * run_anim. When it ends, the run repeats with a new random speed, unless the girl is near the
 * centre and a roll passes; then stand or catch is chosen evenly. Both stops clear isMoving, last
 * coef times their animation duration minus defaultMix, and then return to run.
 */
using UnityEngine;

public class Girl : PersonageBase
{

    private enum GIRL_STATE
    {
        CATCH,
        RUN,
        STAND
    }

    [SerializeField]
    private float speedRun = 2f;
    [SerializeField]
    private float speedCatch = 1f;
    [SerializeField]
    private float speedStand = 1f;

    [SerializeField]
    private float switchToCatchStandProbability = 25f;

    /// <summary>
    /// Half-width of the local x band where stops may begin; outside it the girl always keeps
    /// running.
    /// </summary>
    [SerializeField]
    private float horiRangeToAllowCatchStand = 250f;

    /// <summary>
    /// Each run draws its speed uniformly within ± this of speedRun; 0 keeps it fixed.
    /// </summary>
    [SerializeField]
    private float speedRunRandomRange;

    [SerializeField]
    private float catchTimeScalingAnimation = 1f;
    [SerializeField]
    private float runTimeScalingAnimation = 1f;
    [SerializeField]
    private float standTimeScalingAnimation = 1f;
    [SerializeField]
    private float coefRunDistance = 3f;
    [SerializeField]
    private float coefCatchDistance = 3f;
    [SerializeField]
    private float coefStandDistance = 3f;

    private GIRL_STATE currentState = GIRL_STATE.RUN;

    private GIRL_STATE previousState = GIRL_STATE.RUN;

    private float catchTimeout;

    private float runTimeout;

    private float standTimeout;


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
            case GIRL_STATE.RUN:
                doUpdateRun();
                break;
            case GIRL_STATE.CATCH:
                doUpdateCatch();
                break;
            case GIRL_STATE.STAND:
                doUpdateStand();
                break;
        }
    }

    private void SetState(GIRL_STATE newState)
    {
        previousState = currentState;
        currentState = newState;

        switch (currentState)
        {
            case GIRL_STATE.CATCH:
                speedDefault = speedCatch;
                isMoving = false;
                setSkeletonAnimation("catch_anim", true, catchTimeScalingAnimation);
                // Not divided by the time scale: a 1 s clip with coefficient 3 gives 3 s, and
                // doUpdateCatch then cuts defaultMix off that.
                catchTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("catch_anim").duration * coefCatchDistance;
                break;
            case GIRL_STATE.STAND:
                speedDefault = speedStand;
                isMoving = false;
                setSkeletonAnimation("stand_anim", true, standTimeScalingAnimation);
                standTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("stand_anim").duration * coefStandDistance;
                break;
            case GIRL_STATE.RUN:
                float randSpeed = Random.Range(-speedRunRandomRange, speedRunRandomRange);
                speedDefault = speedRun + randSpeed;
                isMoving = true;

                setSkeletonAnimation("run_anim", true, runTimeScalingAnimation);
                // One visible loop of run_anim: a duration of 0.9 s at scale 1.5 gives 0.6 s.
                runTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("run_anim").duration / runTimeScalingAnimation;
                break;
        }
    }

    private void doUpdateCatch()
    {
        if (currentState == GIRL_STATE.CATCH)
        {
            catchTimeout -= Time.deltaTime;
            // Ending defaultMix early lets the blend into run overlap the tail of catch.
            if (catchTimeout - animation.skeletonDataAsset.defaultMix <= 0)
            {
                SetState(GIRL_STATE.RUN);
            }
        }
    }

    private void doUpdateStand()
    {
        if (currentState == GIRL_STATE.STAND)
        {
            standTimeout -= Time.deltaTime;
            if (standTimeout - animation.skeletonDataAsset.defaultMix <= 0)
            {
                SetState(GIRL_STATE.RUN);
            }
        }
    }

    private void doUpdateRun()
    {
        if (currentState == GIRL_STATE.RUN)
        {
            runTimeout -= Time.deltaTime;
            if (runTimeout <= 0)
            {

                if (transform.localPosition.x < -horiRangeToAllowCatchStand || transform.localPosition.x > horiRangeToAllowCatchStand)
                {
                    SetState(GIRL_STATE.RUN);
                    return;
                }

                float rand = Random.Range(0f, 100f);
                // A float roll of 0 to 100 passes about switchToCatchStandProbability percent of
                // the time. At 25 the test is a roll above 75, and the even split below gives
                // stand and catch about 12.5% each.
                if (rand > 100 - switchToCatchStandProbability)
                {
                    float randState = Random.Range(0f, 100f);
                    if (randState < 50)
                    {
                        SetState(GIRL_STATE.STAND);
                    }
                    else
                    {
                        SetState(GIRL_STATE.CATCH);
                    }
                }
                else
                {
                    SetState(GIRL_STATE.RUN);
                }
            }
        }
    }

    private void startAction()
    {
        Menu level = FindObjectOfType<Menu>();
        if (level != null)
        {
            moveToRight(gameObject, level.LeftPersonagePosition.transform.position, level.RightPersonagePosition.transform.position);
            // The move starts before SetState assigns the run speed and animation.
            SetState(GIRL_STATE.RUN);
        }
        else
        {
            Debug.LogError("Menu is not found from Girl");
        }
    }

    /// <summary>
    /// Any OnDestinationComplete event restarts the run and drops a stop in progress.
    /// </summary>
    private void OnDirectionChanged()
    {
        SetState(GIRL_STATE.RUN);
    }
}
