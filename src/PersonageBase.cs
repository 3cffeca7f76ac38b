/*
 * Drives a character back and forth between two points without end. Each leg picks a fresh symbol
 * from the scene's Menu, turns the character 180 degrees around y and slides it along x at
 * speedDefault units per second. When it arrives it fires OnDestinationComplete and starts the
 * opposite leg with the endpoints swapped. Menu is looked up in Start, so no leg may begin before
 * Start has run. Symbol choice remembers the last type and its run length, which limits runs of
 * one type to maxMatchSymbol legs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class PersonageBase : MonoBehaviour
{

	[SerializeField]
	protected float speedDefault = 2f;
	[SerializeField]
	protected SkeletonAnimation animation;
	[SerializeField]
	protected int maxMatchSymbol = 2;
	
	public enum PERSONAGE_DIRECTION
	{
		RIGHT,
		LEFT
	}

	protected PERSONAGE_DIRECTION personageDirection = PERSONAGE_DIRECTION.LEFT;
	private readonly UnityEvent _onDestinationComplete = new UnityEvent();

	/// <summary>
	/// Cleared only at the end of a leg here; if a subclass clears it mid-leg, the loop keeps
	/// waiting frames without advancing, which pauses the character.
	/// </summary>
	protected bool isMoving;

	protected Menu menu;

	/// <summary>
	/// Type of the last accepted symbol and how many accepted picks in a row have had that type.
	/// </summary>
	private AnimSymbolBase.TYPE_SYMBOL curTypeSymbol;
	private int countMatchSymbol;

	public UnityEvent OnDestinationComplete {
		get {
			return _onDestinationComplete;
		}
	}

	public PERSONAGE_DIRECTION PersonageDirection {
		get {
			return personageDirection;
		}
	}

	public bool IsMoving {
		get {
			return isMoving;
		}
	}

	public void Start ()
	{
		this.menu = FindObjectOfType<Menu> ();
	}

	public void Update ()
	{
		
	}

	protected void setSkeletonAnimation (string name, bool loop, float timeScale = 1f)
	{
		this.animation.timeScale = timeScale;
		this.animation.loop = loop;
		this.animation.AnimationName = name;
		this.animation.Update ();
	}

	protected float getLengthAnimationClip (string animationClipName)
	{
		// Falls back to 0 when no clip in the controller has the requested name; the first
		// matching clip wins.
		float lenghtAnimation = 0;

		foreach (AnimationClip clip in this.animation.skeletonDataAsset.controller.animationClips) {
			if (clip.name == animationClipName) {
				lenghtAnimation = clip.length;
				break;
			}
		}

		return lenghtAnimation;
	}

	protected void cangeRotation ()
	{
		// Adds 180 degrees around y, so two calls restore the original facing; every leg calls it
		// once, keeping the facing in step with the direction.
		Vector3 newRotation = this.transform.eulerAngles;
		newRotation.y = this.transform.eulerAngles.y + 180;
		this.transform.eulerAngles = newRotation;
	}

	protected void moveToRight (GameObject personage, Vector3 startPos, Vector3 endPos)
	{
		StartCoroutine (MoveToRight (personage, startPos, endPos));
	}

	protected void moveToLeft (GameObject personage, Vector3 startPos, Vector3 endPos)
	{
		StartCoroutine (MoveToLeft (personage, startPos, endPos));
	}

	private AnimSymbolBase getRandomSymbol ()
	{	
		bool flagFind = false;
		AnimSymbolBase temSymbol = null;
		// Redraws until the pick stays within the run limit. Example with maxMatchSymbol 2: after
		// A, A, a third A makes the counter 3 and is rejected; the counter stays at 3, so further
		// A draws stay rejected, and any other type resets it to 1 and is accepted.
		while (!flagFind) {
			GameObject tempGameObject = this.menu.ListSymbols.Random ();
			// Every drawn object is activated, rejected ones included; the loop below deactivates
			// all but the chosen one.
			tempGameObject.SetActive (true);
			temSymbol = tempGameObject.GetComponentInChildren<AnimSymbolBase> ();

			if (this.curTypeSymbol == temSymbol.type) {
				this.countMatchSymbol++;
			} else {
				this.countMatchSymbol = 1;
			}

			if (this.countMatchSymbol <= this.maxMatchSymbol) {
				flagFind = true;
				this.curTypeSymbol = temSymbol.type;
				break;
			} else {
				if (this.curTypeSymbol != temSymbol.type) {
					this.countMatchSymbol = 1;
					this.curTypeSymbol = temSymbol.type;
					flagFind = true;
					break;
				}
			}
		}

		// Keeps only the chosen symbol's parent active, which relies on each ListSymbols entry
		// being the parent of its AnimSymbolBase.
		foreach (GameObject item in this.menu.ListSymbols) {
			if(item == temSymbol.transform.parent.gameObject) {
				temSymbol.transform.parent.gameObject.SetActive(true);
			} else {
				item.SetActive(false);
			}
		}

		return temSymbol;
	}

	IEnumerator MoveToRight (GameObject personage, Vector3 startPos, Vector3 endPos)
	{
		this.getRandomSymbol ().moveToRight ();
		this.isMoving = true;
		this.personageDirection = PERSONAGE_DIRECTION.RIGHT;
		this.cangeRotation ();

		personage.transform.position = startPos;

		// Stepping by deltaTime overshoots endPos on the last frame, so the position is snapped to
		// endPos after the loop.
		while (personage.transform.position.x < endPos.x) {
			if (this.isMoving) {
				Vector3 curPos = personage.transform.position;

				Vector3 newPos = new Vector3 (curPos.x + Time.deltaTime * speedDefault, personage.transform.position.y, personage.transform.position.z);
				personage.transform.position = newPos;
			}
			yield return new WaitForEndOfFrame ();
		}
		personage.transform.position = endPos;
		this.isMoving = false;
		this.OnDestinationComplete.Invoke ();
		// Starting the reverse leg here makes the motion endless; the swapped endpoints make the
		// next leg begin where this one ended.
		StartCoroutine (MoveToLeft (personage, endPos, startPos));
	}

	IEnumerator MoveToLeft (GameObject personage, Vector3 startPos, Vector3 endPos)
	{
		this.getRandomSymbol ().moveToLeft ();
		this.isMoving = true;
		this.personageDirection = PERSONAGE_DIRECTION.LEFT;
		this.cangeRotation ();

		personage.transform.position = startPos;

		// Mirror of MoveToRight: x decreases until it is no longer greater than endPos.x.
		while (personage.transform.position.x > endPos.x) {
			if (this.isMoving) {
				Vector3 curPos = personage.transform.position;
				Vector3 newPos = new Vector3 (curPos.x - Time.deltaTime * speedDefault, personage.transform.position.y, personage.transform.position.z);
				personage.transform.position = newPos;
			}
			yield return new WaitForEndOfFrame ();
		}

		personage.transform.position = endPos;
		this.isMoving = false;
		this.OnDestinationComplete.Invoke ();
		StartCoroutine (MoveToRight (personage, endPos, startPos));
	}
}
