using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loops a demo of tracing letters. Each frame the pointer rectObj moves between consecutive
/// lerpPossitions while the tile for the current step shows its pressed sprite; after the final leg
/// every tile returns to unpressed and the loop restarts.
/// </summary>
public class TutorialAnimation : MonoBehaviour
{
    public Vector2[] lerpPossitions;
    public Image[] imageTiles;
    public int[] tileIDs;
    public RectTransform rectObj;

    int lerpPossition=0;
    float lerpProgress=0;
    public float lerpSpeed=1f;


    public void close_tutorial()
    {
        gameObject.SetActive(false);
        GUI_manager.Instance.overlay_Active = false;
    }

    private void Update()
    {
        if(imageTiles!= null)
        if(lerpPossition< imageTiles.Length)
        imageTiles[lerpPossition].sprite = Game_Manager.Instance.pressed_letters[tileIDs[lerpPossition]];





        // At a lerpSpeed of 1 each leg takes one second.
        lerpProgress=Mathf.Clamp(lerpProgress + (Time.deltaTime * lerpSpeed),0,1);
        rectObj.localPosition = Vector3.Lerp(lerpPossitions[lerpPossition], lerpPossitions[lerpPossition + 1], lerpProgress);
        if(lerpProgress>=1)
        {
            lerpProgress = 0;
            lerpPossition++;
            // With 4 positions there are 3 legs; once lerpPossition reaches 3, 3+1 >= 4 wraps it
            // back to 0.
            if(lerpPossition+1>=lerpPossitions.Length)
            {
                lerpPossition = 0;
                for (int i = 0; i < imageTiles.Length; i++)
                {
                    imageTiles[i].sprite = Game_Manager.Instance.unpressed_letters[tileIDs[i]];
                }
            }
        }
        
    }

}
