/*
 * Gives an object a looping squash-and-stretch. The scale eases from wide-and-short to
 * narrow-and-tall and back, with one half cycle for each run of Coef from 0 to 1. A random
 * starting Coef staggers objects, while a child with its own component copies the parent's current
 * Coef and Variation.
 */
using UnityEngine;

public class ControlAnimation : MonoBehaviour {

    private bool mouseOver = false;

    public float Coef;
    public float Variation = 0.05f;

    private Vector3 initScale;
    private Vector3 startScale;
    private Vector3 endScale;

    private bool increase = true;

    void Start()
    {
        Transform parent = gameObject.transform.parent;
        // A random int from 0 to 99 divided by 100 gives a starting phase from 0 to 0.99.
        Coef = Random.Range(0, 100) / 100.0f;

        if (parent != null)
        {
            ControlAnimation parentControlAnim = parent.gameObject.GetComponent<ControlAnimation>();
            if (parentControlAnim != null)
            {
                Coef = parentControlAnim.Coef;
                Variation = parentControlAnim.Variation;
            }
        }
        
        initScale = transform.localScale;

        // With Variation 0.05 the start scale is 1.05 in x and 0.95 in y of the initial scale, and
        // the end scale is the reverse.
        startScale = new Vector3(initScale.x * (1 + Variation), initScale.y * (1 - Variation), initScale.z);
        endScale = new Vector3(initScale.x * (1 - Variation), initScale.y * (1 + Variation), initScale.z);

        transform.localScale = startScale;
    }
    
    void Update()
    {
        PerformAnimationStep();
    }

    void PerformAnimationStep()
    {
        if (increase && Coef < 1)
        {
            // At 1.5 per second, a half cycle that starts from 0 takes about 0.67 s.
            Coef += Time.deltaTime * 1.5f;
            if (Coef >= 1)
            {
                Coef = 1;
            }

            transform.localScale = Vector3.Lerp(startScale, endScale, Coef);

            if (Coef == 1)
            {
                increase = false;
                Coef = 0f;
            }
        }
        else if (!increase && Coef < 1)
        {
            Coef += Time.deltaTime * 1.5f;
            if (Coef >= 1)
            {
                Coef = 1;
            }

            transform.localScale = Vector3.Lerp(endScale, startScale, Coef);

            if(Coef == 1)
            {
                increase = true;
                Coef = 0f;
            }
        }
    }

    void OnDestroy()
    {
        // Puts back the scale recorded in Start.
        gameObject.transform.localScale = initScale;
    }
}
