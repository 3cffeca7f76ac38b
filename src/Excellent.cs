/*
 * Plays a praise animation. StartAnimation halves the object's scale and runs a coroutine that
 * grows it back. The coroutine then pulses each listed transform up to 1.3 and back down, one item
 * after another, and does this twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Excellent : MonoBehaviour 
{

    public List<Transform> lt;

    public float scaleTime = 0.3f;
    public float delayTime = 0.3f;
    public float secondScaleTime = 0.05f;

	void Start () 
    {
        
	}
	


    public void StartAnimation()
    {
        transform.localScale = Vector3.one * 0.5f;
        StartCoroutine(ScaleWord());
    }

    IEnumerator ScaleWord()
    {
        for (float tt = 0; tt < scaleTime; tt += Time.deltaTime )
        {
           // The scale grows from 0.5 toward 1, so with scaleTime 0.3 a tt of 0.15 gives 0.75. The
           // loop stops short of 1, which is why the next line sets the scale exactly.
           transform.localScale = Vector3.one * 0.5f * (1+ tt/scaleTime);
           yield return new WaitForEndOfFrame();
        }
        transform.localScale = Vector3.one;


        yield return new WaitForSeconds(delayTime);
        // Each pass waits delayTime and then steps through lt with secondScaleTime between items.
        // One pass therefore lasts delayTime plus lt.Count times secondScaleTime.
        for (int i = 0; i < lt.Count; i++)
        {
           yield return new WaitForSeconds(secondScaleTime);
           lt[i].transform.localScale = Vector3.one * 1.3f; 
        }
        
        yield return new WaitForSeconds(delayTime);
        for (int i = 0; i < lt.Count; i++)
        {
            yield return new WaitForSeconds(secondScaleTime);
            lt[i].transform.localScale = Vector3.one; 
        }
        
        yield return new WaitForSeconds(delayTime);
        for (int i = 0; i < lt.Count; i++)
        {
            yield return new WaitForSeconds(secondScaleTime);
            lt[i].transform.localScale = Vector3.one * 1.3f; 
        }
        
        yield return new WaitForSeconds(delayTime);
        for (int i = 0; i < lt.Count; i++)
        {
            yield return new WaitForSeconds(secondScaleTime);
            lt[i].transform.localScale = Vector3.one; 
        }

    }

	
}
