/*
 * Animates a word. StartAnimation halves its scale, then ScaleWord grows it back to full size and
 * starts a jump on each transform in lt, half a moveTime apart. Each jump raises a letter moveDist
 * world units over moveTime, lowers it over the same time, then restores its start position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NiceWork : MonoBehaviour
{
	public List<Transform> lt;
	public float scaleTime = 0.3f;
	public float moveTime = 0.3f;
	public float moveDist = 10f;

	void Start()
	{
	}

	public void StartAnimation()
	{
		transform.localScale = Vector3.one * 0.5f;
		StartCoroutine(ScaleWord());
	}
	IEnumerator ScaleWord()
	{
		for (float tt = 0; tt < scaleTime; tt += Time.deltaTime)
		{
			// For example, at tt = 0.15 with scaleTime 0.3, the scale is 0.5 × 1.5 = 0.75.
			transform.localScale = Vector3.one * 0.5f * (1+ tt/scaleTime);
			yield return new WaitForEndOfFrame();
		}
		transform.localScale = Vector3.one;
		for (int i = 0; i < lt.Count; i++)
		{
			yield return new WaitForSeconds(moveTime/2f);
			StartCoroutine(JampLetter(lt[i]));
		}

	}

	IEnumerator JampLetter(Transform letter)
	{
		Vector3 start = letter.position;
		for (float tt = 0; tt < moveTime; tt+= Time.deltaTime)
		{
			letter.transform.position = start + Vector3.up * moveDist * tt / moveTime;
			yield return new WaitForEndOfFrame();
		}
		for (float tt = 0; tt < moveTime; tt+= Time.deltaTime)
		{
			letter.transform.position = start + Vector3.up * moveDist * (1 -  tt / moveTime);
			yield return new WaitForEndOfFrame();
		}
		letter.position = start;
	}
}
