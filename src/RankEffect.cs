/*
 * Plays a pulse when the player's reached category changes. Update compares user_data.catReached
 * with the last value seen; on a change it starts the particles and replays a scale curve that
 * grows the object from startScale by scaleOffset.
 */
using UnityEngine;

public class RankEffect : MonoBehaviour {
    

	// Use this for initialization
    int expectedVal = 0;
    public Vector3 startScale;
    public Vector3 scaleOffset;
    public ParticleSystem particles;
    public AnimationCurve aniamtion;
    public int emitionRate = 30;
    public float lerpSpeed = 1.0f;
    public float lerpVal = 1.0f;
	void Start () {
        startScale = transform.localScale;
        // Reading the current value here means only changes that happen after Start trigger the
        // effect.
        expectedVal = user_data.Instance.catReached;
        particles.emissionRate = 0f;
        particles.Stop();
	}
	
	// Update is called once per frame
	void Update () {
        if (expectedVal != user_data.Instance.catReached)
        {
            particles.emissionRate = emitionRate;
            particles.Play();
            lerpVal = 0.0f;
            expectedVal = user_data.Instance.catReached;
        }

        // lerpVal starts at 1, so nothing animates until a change resets it to 0. It then rises by
        // lerpSpeed per second (one second at lerpSpeed 1), and each axis is set to startScale
        // plus curve(lerpVal) times scaleOffset.
        if (lerpVal != 1f)
        {
            lerpVal = Mathf.Clamp(lerpVal += Time.deltaTime * lerpSpeed, 0, 1);
            transform.localScale = new Vector3(startScale.x + aniamtion.Evaluate(lerpVal) * scaleOffset.x, startScale.y + aniamtion.Evaluate(lerpVal) * scaleOffset.y, startScale.z + aniamtion.Evaluate(lerpVal) * scaleOffset.z);
        }
	}
}
