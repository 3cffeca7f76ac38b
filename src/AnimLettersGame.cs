/*
 * Loads a letter's Spine scene from Resources, lets the player click its bounding-box colliders,
 * and plays each clicked object's in and out animations before returning the scene to the intro's
 * final pose. LoadLetter clears any previous scene and then runs LoadCurrentLetter, which sets
 * animPrefix; every later animation and sound name is built from that prefix. Clicks flow from
 * Update through checkClick to activateObject, which switches the object's bone override and
 * starts playInOutSequence, and m_IsSequencePlaying lets only one sequence run at a time. Reset
 * and Clear undo the bone changes recorded in activatedBones and stop running coroutines.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AnimLettersGame : MonoBehaviour
{
    /// <summary>
    /// Seconds that each wait loop in playInOutSequence polls for a Complete event before it gives
    /// up and moves on.
    /// </summary>
    public const float HANG_ANIM_TIMEOUT = 15;

    /// <summary>
    /// Inspector-set target durations, in seconds, for the in animation, the pause between in and
    /// out, and the out animation. MakeSlower lets GetTimeScale stretch animations that are shorter
    /// than the target.
    /// </summary>
    [System.Serializable]
    private class LetterAnimNormalizeData
    {
        [SerializeField]
        private bool _makeSlower;

        [SerializeField]
        private float _timeIn = 3;
        [SerializeField]
        private float _pause = 3;
        [SerializeField]
        private float _timeOut = 3;

        public float TimeIn { get { return _timeIn; } }
        public float Pause { get { return _pause; } }
        public float TimeOut { get { return _timeOut; } }
        public bool MakeSlower { get { return _makeSlower; } }
    }
	
	[SerializeField]
    private SkeletonAnimation sceneAnimation;

    [SerializeField]
    private LetterAnimNormalizeData letterAnimNormalizeData;

    [SerializeField]
    private ParticleSystem particles;

    [SerializeField]
    private float originalAspect = 1.7777778f;

    private Camera sceneCamera;

    private SpineMeshUtils meshUtils;
    private string currentLetter = "a";
    private string animPrefix;
    private bool m_IsSequencePlaying;

    /// <summary>
    /// Bone names whose override was turned off by a click; Reset turns each one back on and
    /// empties the list.
    /// </summary>
    private List<string> activatedBones = new List<string>();

    public bool IsPlayingSequence
    {
        get
        {
            return m_IsSequencePlaying;
        }
    }

    void Start()
    {
        sceneCamera = Camera.main;
    }



    private IEnumerator LoadCurrentLetter()
    {
        // For letter "b" this gives "anim_Bb", which is both the resource path and the prefix of
        // every animation name in the scene.
        animPrefix = "anim_" + currentLetter.ToUpper() + currentLetter.ToLower();
        ResourceRequest req = Resources.LoadAsync<GameObject>(animPrefix);
        // Polls once per frame until the asynchronous load finishes.
        while (!req.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        var obj = req.asset as GameObject;
        GameObject loadedObject = GameObject.Instantiate(obj) as GameObject;

        Camera mActiveCam = Camera.main;

        // Only wider screens are scaled, and uniformly by the ratio of aspects: a 2.0 screen gives
        // 2.0 / 1.7777778 = 1.125. Narrower screens keep the prefab's scale.
        if (mActiveCam.aspect > originalAspect)
        {
            float mult = mActiveCam.aspect / originalAspect;
            loadedObject.transform.localScale = new Vector3(mult,mult,mult);
        }
        sceneAnimation = loadedObject.GetComponent<SkeletonAnimation>();
        meshUtils = sceneAnimation.GetComponent<SpineMeshUtils>();

        // Leaves the skeleton idle until PlayIntroAnimation names an animation.
        sceneAnimation.AnimationName = null;
    }


    private void Init()
    {
    }

    void Update()
    {
        checkClick();

        if (particles.isPlaying)
        {
            // The Vector2 cast drops z, so the particles sit at world z 0 under the cursor.
            particles.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }


    private void playAnimation( string name )
    {
        // The handler removes itself on the first Complete, so the intro sound plays once per
        // playAnimation call rather than on every later completion.
        Spine.AnimationState.CompleteDelegate animCompleted = null;
        animCompleted = (animState, trackIdx, loop) => {
            sceneAnimation.state.Complete -= animCompleted;
            SoundManager.PlayIntroLettersAnim(animPrefix);
        };
        sceneAnimation.state.Complete += animCompleted;

        sceneAnimation.AnimationName = name;
    }

    private void setToIntroLastFrame()
    {
        string introName = animPrefix + "_intro";
    }

    private void checkClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Particles run from press until release.
            particles.Play();
            
            Ray ray = sceneCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray);
            if (hits == null || hits.Length == 0)
            {
                return;
            }

            foreach (RaycastHit2D hit in hits)
            {
                Debug.Log("HIT: " + hit.collider.name);
                // Only colliders whose name ends in "_bb" count. Each one first cuts short any
                // running sequence by snapping to the intro's end, so the new click starts from a
                // settled pose.
                if (hit.collider.name != null && hit.collider.name.EndsWith("_bb"))
                {
                	SeekToIntroEnd();
                    activateObject(hit.collider.name);
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            particles.Stop();
        }
    }

    private void activateObject(string rawColliderName)
    {
        string stringToRemove = "[BoundingBox]";  // remove [BoundingBox]
        // Strips the 13-character prefix and then cuts at "_bb": "[BoundingBox]door_bb" becomes
        // "door", whose bone is "obj_door".
        rawColliderName = rawColliderName.Substring(stringToRemove.Length);
        rawColliderName = rawColliderName.Substring(0, rawColliderName.IndexOf("_bb"));
        Debug.Log("Clicked on: " + rawColliderName);
        
        SoundManager.PlayClickOnAnimObject(rawColliderName);

        string boneName = "obj_" + rawColliderName;

        // The call with false is undone by Reset, which passes true for every name recorded here.
        meshUtils.SetBoneOverride(boneName, false);
        activatedBones.Add(boneName);

        // Objects whose name already starts with the letter prefix get the bone change and the
        // sound, but no in/out sequence.
        if (!rawColliderName.StartsWith(animPrefix))
        {
            StartCoroutine(playInOutSequence(rawColliderName));
        }
    }


    private IEnumerator playInOutSequence(string objectName)
    {
        // A click that arrives while a sequence is running is ignored here.
        if (m_IsSequencePlaying)
        {
            yield break;
        }

        m_IsSequencePlaying = true;

        string animNameIn = animPrefix + "_" + objectName + "_in";
        string animNameOut = animPrefix + "_" + objectName + "_out";

        bool completedIn = false;

        // on COMPLETE listener
        Spine.AnimationState.CompleteDelegate animCompleted = (animState, trackIdx, loop) =>
        {
            // Only completions on track 0, where both animations are set, end a wait.
            if (trackIdx == 0)
            {
                completedIn = true;
            }
            Debug.Log("Finished anim");
        };
        sceneAnimation.state.Complete += animCompleted;

        Debug.Log("Start anim: " + animNameIn);

        sceneAnimation.state.SetAnimation(0, animNameIn, false);
        // Stretches or squeezes the clip toward TimeIn; see GetTimeScale for the numbers.
        sceneAnimation.timeScale = GetTimeScale(sceneAnimation.state.GetCurrent(0).EndTime, letterAnimNormalizeData.TimeIn, letterAnimNormalizeData.MakeSlower);

        float hangTimeout = AnimLettersGame.HANG_ANIM_TIMEOUT;
        // Waits for completion or for HANG_ANIM_TIMEOUT seconds of frame time, whichever comes
        // first, so a missing Complete event cannot hold the sequence forever.
        while (!completedIn)
        {
            hangTimeout -= Time.deltaTime;
            if (hangTimeout <= 0)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        // Both the flag and the timeout are reset so that the out animation gets its own full
        // wait.
        completedIn = false;
        hangTimeout = AnimLettersGame.HANG_ANIM_TIMEOUT;
        yield return new WaitForSeconds(letterAnimNormalizeData.Pause);
        
        Debug.Log("Start anim: " + animNameOut);
        
        // Stop
        sceneAnimation.state.ClearTrack(0);
        // Clears track 0 and then every track so that the out animation starts with no leftover
        // entries.
        sceneAnimation.state.ClearTracks();

        sceneAnimation.state.SetAnimation(0, animNameOut, false);
        sceneAnimation.timeScale = GetTimeScale(sceneAnimation.state.GetCurrent(0).EndTime, letterAnimNormalizeData.TimeOut, letterAnimNormalizeData.MakeSlower);

        while (!completedIn)
        {
            hangTimeout -= Time.deltaTime;
            if (hangTimeout <= 0)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("Seek to last frame of intro: ");
        
        // Seek to last frame of intro animation
        SeekToIntroEnd();

        // Detaches this sequence's listener so that handlers do not pile up across sequences.
        sceneAnimation.state.Complete -= animCompleted;

        m_IsSequencePlaying = false;
    }

    private void SeekToIntroEnd() {
		if (sceneAnimation == null) {
			return;
		}
		// Stops any running sequence, including its waits, and clears the busy flag so a new
		// sequence can start.
		StopAllCoroutines();
		m_IsSequencePlaying = false;
		sceneAnimation.Reset();
        sceneAnimation.state.ClearTracks();
		
		sceneAnimation.state.SetAnimation(0, animPrefix + "_intro", false);
        Spine.TrackEntry trackEntry = sceneAnimation.state.GetCurrent(0);
		
        // Jumps the intro to its end time and applies it with a zero-time Update, so the skeleton
        // shows the intro's last pose at once without playing it.
        trackEntry.time = trackEntry.endTime;
        
        sceneAnimation.Update(0);
	}

    public void Hide()
    {
        if (sceneAnimation != null)
        {
            sceneAnimation.gameObject.SetActive(false);
        }
        // The instantiated scene is its own object, so it is hidden separately from this one.
        gameObject.SetActive(false);
    }

    public void Clear()
    {
        if (sceneAnimation != null)
        {
            // Restores the bones and stops sequences before the scene object is destroyed.
            Reset();
            GameObject.Destroy(sceneAnimation.gameObject);
        }

        // Null marks that no letter is loaded; LoadLetter assigns the next one.
        currentLetter = null;
    }

    public IEnumerator LoadLetter(string letter)
    {
        Clear();
        currentLetter = letter;
        // Callers that yield on LoadLetter resume only after the prefab is instantiated.
        yield return StartCoroutine(LoadCurrentLetter());
    }

    public void PlayIntroAnimation()
    {
        playAnimation(animPrefix + "_intro");
    }

    public void Reset()
    {
        if (sceneAnimation == null)
        {
            return;
        }
        
        sceneAnimation.Reset();
        sceneAnimation.timeScale = 1;
        sceneAnimation.AnimationName = null;

        StopAllCoroutines();
        m_IsSequencePlaying = false;

        // Turns every bone clicked since the last reset back on.
        foreach (string boneName in activatedBones)
        {
            meshUtils.SetBoneOverride(boneName, true);
        }
        activatedBones.Clear();
    }

    /// <summary>
    /// Returns the speed factor that makes a clip of length currentTime last neededTime. A 6 s clip
    /// with a 3 s target gives 2. A 2 s clip with a 3 s target plays at 1, unless makeSlower is
    /// set, which gives 2 / 3 and stretches the clip to 3 s.
    /// </summary>
    private float GetTimeScale(float currentTime, float neededTime, bool makeSlower)
    {
        if (!makeSlower && currentTime <= neededTime)
        {
            return 1;
        }
        return currentTime / neededTime;
    }
}
