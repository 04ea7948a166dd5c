/*
 * Animates a rank progress bar. The rank number is catReached + 1, capped at 30, and the bar fills
 * in tenths as lvlReached goes from 0 to 10. InitialSetup draws the saved state; NewLevelComplete
 * calls SetProgress with the previous and current level, and Update then lerps the fill, the
 * sparkle position and the score text from lerpStart to lerpEnd. A rank-up, signalled by the level
 * dropping to 0, runs the bar to full under the lower rank number and then resets it to empty
 * under the new one. currRankBarState decides which of these Update animates.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankScript : MonoBehaviour {

    public Text rank_txt;
    public Text rank_stxt;
    public Text scorebreakdown;
    public Image progressBar;
    public Image progressSparkle;
    public ParticleSystem progressSparkleParticlay;
    public AnimationCurve animationCurve;
    /// <summary>
    /// Start, target and full values of the animation, in levels; the fill fraction is value
    /// divided by lerpMax.
    /// </summary>
    float lerpStart;
    float lerpEnd = 1.0f;
    float lerpMax = 1.0f;
    /// <summary>
    /// Animation progress from 0 to 1, advanced by progressSpeed per second, so each fill lasts 0.5
    /// seconds.
    /// </summary>
    float lerpVal = 0.0f;

    /// <summary>
    /// lvlReached as it was at the last update; NewLevelComplete animates from this value to the
    /// new one.
    /// </summary>
    int expectedLevel;

    float progressSpeed = 2f;

    public RankBarState currRankBarState;

    public enum RankBarState
    {
        ready,
        activeNormal,
        activeRankUp,
        done
    };

    /// <summary>
    /// Values are in levels, and the score text multiplies them by a per-level score. Equal start
    /// and end values mean no animation. A current value of 0 with a different start is treated as
    /// a rank-up: the label shows catReached, one lower than usual, and the bar runs to lerpMax.
    /// For example, prev 9, cur 0 and max 10 animate from 90% to full.
    /// </summary>
    public void SetProgress(float prevScore, float curScore, float maxScore)
    {       
        lerpStart = prevScore;
        lerpEnd = curScore;
        lerpMax = maxScore;

        rank_txt.text = string.Empty + (user_data.Instance.catReached + 1).ToString();
        rank_stxt.text = string.Empty + (user_data.Instance.catReached + 1).ToString();
        scorebreakdown.text = string.Empty + prevScore + "/" + maxScore;

        if (lerpStart == lerpEnd)
        {
            currRankBarState = RankBarState.ready;
            lerpVal = 1.0f;
        }
        else
        {
            if (progressSparkleParticlay != null)
            {
                var emissionModule = progressSparkleParticlay.emission;
                emissionModule.rateOverTime = 20;
            }

            if (lerpEnd == 0)
            {
                // From 30 upward the label stays at 30.
                if (user_data.Instance.catReached < 30)
                {
                    rank_txt.text = string.Empty + (user_data.Instance.catReached).ToString();
                    rank_stxt.text = string.Empty + (user_data.Instance.catReached).ToString();
                    lerpEnd = lerpMax;
                    currRankBarState = RankBarState.activeRankUp;
                }
                else
                {
                    rank_txt.text = "30";
                    rank_stxt.text = "30";
                    lerpEnd = lerpMax;
                    currRankBarState = RankBarState.activeRankUp;
                }
            }
            else
                currRankBarState = RankBarState.activeNormal;
            // Restarts the shared animation clock for both active states.
            lerpVal = 0.0f;
        }
    }

    /// <summary>
    /// Draws the saved progress without animation. The fill is lvlReached/10, so 4 gives 0.4, and
    /// the score reads lvlReached times GetScore out of 10 times GetScore. A reached category of 30
    /// or more shows the completed state instead.
    /// </summary>
    public void InitialSetup()
    {
        if (user_data.Instance.catReached >= 30)
        {
            CompletedGameSetup();
            return;
        }

        expectedLevel = user_data.Instance.lvlReached;

        if (progressBar != null)
            progressBar.fillAmount = user_data.Instance.lvlReached / 10f;
        rank_txt.text = string.Empty + (user_data.Instance.catReached + 1).ToString();
        rank_stxt.text = string.Empty + (user_data.Instance.catReached + 1).ToString();
        scorebreakdown.text = string.Empty + ((float)user_data.Instance.lvlReached * (float)user_data.Instance.GetScore()).ToString("N0") + "/" + (10 * user_data.Instance.GetScore());

        if (progressSparkleParticlay != null)
        {
            var emissionModule = progressSparkleParticlay.emission;
            emissionModule.rateOverTime = 0f;
        }
    }

    public void CompletedGameSetup()
    {
        // Image clamps fillAmount to the 0..1 range, so 10 shows a full bar.
        if (progressBar != null)
            progressBar.fillAmount = 10f;
        rank_txt.text = "30";
        rank_stxt.text = "30";
        scorebreakdown.text = "MAX";

        if (progressSparkleParticlay != null)
        {
            var emissionModule = progressSparkleParticlay.emission;
            emissionModule.rateOverTime = 0f;
        }
    }

    /// <summary>
    /// Must be called after lvlReached changes. expectedLevel is updated afterwards so the next
    /// call animates from this level.
    /// </summary>
    public void NewLevelComplete()
    {
        SetProgress(expectedLevel, user_data.Instance.lvlReached, 10f);
        expectedLevel = user_data.Instance.lvlReached;
    }

	// Update is called once per frame
	void Update () {
        // lerpVal advances every frame in every state. Clamp makes it land on exactly 1, which is
        // the value the checks below use to end an animation.
        lerpVal = Mathf.Clamp(lerpVal + (progressSpeed* Time.deltaTime), 0, 1);
        if (currRankBarState == RankBarState.activeNormal)
        {            
            if (progressBar != null)
                progressBar.fillAmount = Mathf.Lerp(lerpStart / lerpMax, lerpEnd / lerpMax, lerpVal);
            MoveSparkly(Mathf.Lerp(lerpStart / lerpMax, lerpEnd / lerpMax, lerpVal));
            // Score text is the interpolated level times the per-level score. For example, halfway
            // from 3 to 4 with a score of 100 reads 350/1000.
            scorebreakdown.text = string.Empty + (Mathf.Lerp(lerpStart, lerpEnd, lerpVal) * user_data.Instance.GetScore()).ToString("N0") + "/" + (lerpMax * user_data.Instance.GetScore());
            if (lerpVal == 1.0f)
            {
                currRankBarState = RankBarState.ready;
                if (progressSparkleParticlay != null)
                {
                    var emissionModule = progressSparkleParticlay.emission;
                    emissionModule.rateOverTime = 0f;
                }
            }
        }
        if (currRankBarState == RankBarState.activeRankUp)
        {
            if (user_data.Instance.catReached < 30)
            {
                // During a rank-up the count uses GetPreviousScore instead of GetScore.
                scorebreakdown.text = string.Empty + (Mathf.Lerp(lerpStart, lerpEnd, lerpVal) * user_data.Instance.GetPreviousScore()).ToString("N0") + "/" + (lerpMax * user_data.Instance.GetPreviousScore());
            }
            else
            {
                scorebreakdown.text = "MAX";
            }

            if(progressBar != null)
                progressBar.fillAmount = Mathf.Lerp(lerpStart / lerpMax, lerpEnd / lerpMax, lerpVal);
            MoveSparkly(Mathf.Lerp(lerpStart / lerpMax, lerpEnd / lerpMax, lerpVal));


            // At the end the bar resets to empty and the labels show the next rank with 0 points,
            // or the capped MAX and 30 display once catReached reaches 30.
            if (lerpVal == 1.0f)
            {
                Debug.Log(user_data.Instance.GetScore());
                scorebreakdown.text = "0/" + (lerpMax * user_data.Instance.GetScore());
                rank_txt.text = string.Empty + (user_data.Instance.catReached + 1).ToString();
                rank_stxt.text = string.Empty + (user_data.Instance.catReached + 1).ToString();
                currRankBarState = RankBarState.ready;
                if (progressSparkleParticlay != null)
                {
                    var emissionModule = progressSparkleParticlay.emission;
                    emissionModule.rateOverTime = 0f;
                }
                if (user_data.Instance.catReached < 30)
                {
                    if (progressBar != null)
                        progressBar.fillAmount = 0f;
                }
                else
                {
                    scorebreakdown.text = "MAX";
                    rank_txt.text = "30";
                    rank_stxt.text = "30";
                }
            }
        }
    }

    /// <summary>
    /// Places the sparkle horizontally between the bar's left and right offsets; a fraction of 0.5
    /// puts it midway. progressBar must be assigned whenever progressSparkle is, because its
    /// rectTransform is read here.
    /// </summary>
    private void MoveSparkly(float lerpVal)
    {
        if (progressSparkle == null)
            return;
        float xStart = progressBar.rectTransform.offsetMin.x;
        float xEnd = progressBar.rectTransform.offsetMax.x;
        float newPosX = Mathf.Lerp(xStart, xEnd, lerpVal);
        progressSparkle.rectTransform.localPosition = new Vector3(newPosX, progressSparkle.rectTransform.localPosition.y);
    }
}
