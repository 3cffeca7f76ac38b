/*
 * Drives one letter's Spine scene on its own, with the same click-to-animate flow as
 * AnimLettersGame in a simpler form. The scene comes from the inspector or from a synchronous
 * load, the intro plays at Start, and objects play their in and out animations at natural speed
 * with a fixed 3 s pause between them. Start must set animPrefix and meshUtils before clicks reach
 * activateObject. BtnHome returns to the menu scene.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class AnimLettersGameTest : MonoBehaviour
{
	public const float HANG_ANIM_TIMEOUT = 15;
	
	[SerializeField]
    private SkeletonAnimation sceneAnimation;
	
	private Camera sceneCamera;

    private SpineMeshUtils meshUtils;
    private string currentLetter = "a";
    private string animPrefix;
    private bool m_IsSequencePlaying;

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
		
		Loader.Instance.HideLoading();

        if (sceneAnimation == null) {
            LoadCurrentLetter();
        } else {
            meshUtils = sceneAnimation.GetComponent<SpineMeshUtils>();
            // For an inspector object named "anim_Bb", this takes the single character after
            // "anim_", which is "B", and rebuilds the prefix as "anim_Bb".
            currentLetter = sceneAnimation.name.Substring( "anim_".Length,1 );
            animPrefix = "anim_" + currentLetter.ToUpper() + currentLetter.ToLower();
        }

        playAnimation(animPrefix + "_intro");
    }

    private void LoadCurrentLetter()
    {
        animPrefix = "anim_" + currentLetter.ToUpper() + currentLetter.ToLower();
        // Resources.Load is synchronous, so Start waits here until the prefab is ready.
        GameObject obj = Resources.Load(animPrefix) as GameObject;
        GameObject loadedObject = GameObject.Instantiate(obj) as GameObject;
        sceneAnimation = loadedObject.GetComponent<SkeletonAnimation>();
        meshUtils = sceneAnimation.GetComponent<SpineMeshUtils>();
    }


    private void Init()
    {
    }

    void Update()
    {
        checkClick();
    }


    private void playAnimation( string name )
    {
        // Only names the animation; no completion handler or sound is attached here.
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
            Ray ray = sceneCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray);
            if (hits == null || hits.Length == 0)
            {
                return;
            }

            foreach (RaycastHit2D hit in hits)
            {
                Debug.Log("HIT: " + hit.collider.name);
                // Only colliders whose name ends in "_bb" are handled. Unlike AnimLettersGame, a
                // click here does not interrupt a running sequence.
                if (hit.collider.name != null && hit.collider.name.EndsWith("_bb"))
                {
                    activateObject(hit.collider.name);
                }
            }
        }
    }

    private void activateObject(string rawColliderName)
    {
        string stringToRemove = "[BoundingBox]";  // remove [BoundingBox]
        rawColliderName = rawColliderName.Substring(stringToRemove.Length);
        // "[BoundingBox]door_bb" becomes "door", whose bone is "obj_door". Clicked bones are not
        // recorded, so nothing in this class turns them back on.
        rawColliderName = rawColliderName.Substring(0, rawColliderName.IndexOf("_bb"));
        Debug.Log("Clicked on: " + rawColliderName);
        meshUtils.SetBoneOverride("obj_" + rawColliderName, false);

        if (!rawColliderName.StartsWith(animPrefix))
        {
            StartCoroutine(playInOutSequence(rawColliderName));
        }
    }


    private IEnumerator playInOutSequence(string objectName)
    {
        // A click during a running sequence is dropped.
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
            if (trackIdx == 0)
            {
                completedIn = true;
            }
            Debug.Log("Finished anim");
        };
        sceneAnimation.state.Complete += animCompleted;

        Debug.Log("Start anim: " + animNameIn);

        sceneAnimation.state.SetAnimation(0, animNameIn, false);
        float hangTimeout = AnimLettersGameTest.HANG_ANIM_TIMEOUT;
        // Waits for track 0 to complete or for HANG_ANIM_TIMEOUT seconds of frame time to pass.
        while (!completedIn)
        {
            hangTimeout -= Time.deltaTime;
            if (hangTimeout <= 0)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        completedIn = false;
        // The timeout is refilled so that the out animation gets its own 15 s.
        hangTimeout = AnimLettersGameTest.HANG_ANIM_TIMEOUT;
        // Fixed pause between the in and out animations.
        yield return new WaitForSeconds(3);

        Debug.Log("Start anim: " + animNameOut);

        // Stop
        sceneAnimation.state.ClearTrack(0);
        sceneAnimation.state.ClearTracks();

        sceneAnimation.state.SetAnimation(0, animNameOut, false);
        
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
        sceneAnimation.state.ClearTracks();
        sceneAnimation.state.SetAnimation(0, animPrefix + "_intro", false);
        Spine.TrackEntry trackEntry = sceneAnimation.state.GetCurrent(0);
        // Sets the intro to its end time and applies it with a zero-time Update, leaving the
        // skeleton on the intro's last pose.
        trackEntry.time = trackEntry.endTime;
        sceneAnimation.Update(0);

        // Removing the listener keeps handlers from piling up across sequences.
        sceneAnimation.state.Complete -= animCompleted;

        m_IsSequencePlaying = false;
    }
    
    
    public void BtnHome(){
	    // The scene change runs in the callback passed to ShowLoading.
	    Loader.Instance.ShowLoading(()=>
	          {
	            Application.LoadLevel("Menu");
	          });
	}
}
