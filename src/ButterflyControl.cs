/*
 * Controls one butterfly's look: it triggers the fly and idle animations, sets alpha or sorting on
 * all its sprite renderers including inactive children, and colors the body and wings either
 * explicitly or from palettes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButterflyControl : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer body;
	[SerializeField]
	private SpriteRenderer leftWing;
	[SerializeField]
	private SpriteRenderer rightWing;
	[SerializeField]
	private Animator animator;
	
	[SerializeField]
	private Color[] bodiesPalette;

	[SerializeField]
	private Color[] wingsPalette;


	private static int animHashFly = Animator.StringToHash("fly");
	private static int animHashIdle = Animator.StringToHash("stop");

	private List<SpriteRenderer> _allRenderers;
	/// <summary>
	/// Static, so wing colors cycle through wingsPalette in order across all butterflies; with 3
	/// colors, the fifth paint uses index 4 % 3 = 1.
	/// </summary>
	private static int colorWingsIndex = 0;

	void Awake()
	{
		_allRenderers = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>(true));
	}

	void Start()
	{

	}

	public void DoFly(){
		animator.SetTrigger(animHashFly);
	}

	public void DoIdle()
	{
		animator.SetTrigger(animHashIdle);
	}

	public void SetAlpha(float a){
		Color c;
		foreach (var r in _allRenderers) {
			c = r.color;
			c.a = a;
			r.color = c;
		}
	}

	public void SetSorting(string sortingLayerName, int sortingOrder){
		foreach (var r in _allRenderers) {
			r.sortingLayerName = sortingLayerName;
			r.sortingOrder = sortingOrder;
		}
	}

	public void Paint(Color bodyColor, Color wingsColor){
		body.color = bodyColor;
		leftWing.color = wingsColor;
		rightWing.color = wingsColor;
	}

	public void PaintToRandomColor(){
		// The body color is random; the int overload of Random.Range excludes its upper bound, so
		// every palette entry can be chosen.
		Color bodyColor = bodiesPalette[Random.Range(0, bodiesPalette.Length)];
		Color wingsColor = wingsPalette[colorWingsIndex++ % wingsPalette.Length];
		body.color = bodyColor;
		leftWing.color = wingsColor;
		rightWing.color = wingsColor;
	}
}
