/*
 * Holds a settable candy position, and StartAmination makes the ButterflyControl found on this
 * object or its children in Awake fly.
 */
using UnityEngine;

public class ThankCandyPosition : MonoBehaviour
{
	private ButterflyControl bc;

	public Vector3 CandyPosition {
		get {
			return position;
		}
		set {
			position = value;
		}
	}
	private Vector3 position = Vector3.zero;

	void Awake()
	{
		bc = GetComponentInChildren<ButterflyControl>();
	}
	
	/// <summary>
	/// Starts the amination.
	/// </summary>
	public void StartAmination()
	{
		bc.DoFly();
	}
}
