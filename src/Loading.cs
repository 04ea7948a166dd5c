/*
 * Fades a loading overlay. InitLoad shows loadingObj and resets progress to 0, and Update then
 * sets the overlay image's black alpha from animationCurve until progress reaches 1, at which
 * point it hides the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public float loadingProgress = 1.0f;
    public GameObject loadingObj;
    public AnimationCurve animationCurve;
    public float loadingSpeed = 0.3f;
    public Image image;

	// Use this for initialization
	public void InitLoad () {
        loadingProgress = 0.0f;
        loadingObj.SetActive(true);
	}

    void Update()
    {
        // 999 marks a finished fade, so Update does nothing until InitLoad resets progress.
        // Because progress starts at 1, the first frame hides loadingObj unless InitLoad has run.
        // At loadingSpeed 0.3 a fade lasts about 3.3 seconds.
        if (loadingProgress == 999)
            return;
        
        loadingProgress = Mathf.Clamp(loadingProgress += Time.deltaTime * loadingSpeed, 0, 1);
        image.color = new Color(0, 0, 0, animationCurve.Evaluate(loadingProgress));

        if (loadingProgress == 1.0f)
        {
            loadingObj.SetActive(false);
            loadingProgress = 999;
        }
    }
}
