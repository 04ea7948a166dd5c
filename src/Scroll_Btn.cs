/*
 * TempTouchContainer pairs a touch with its start position. Scroll_Btn walks Input.touches on each
 * OnGUI pass and skips touches in the Began phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class TempTouchContainer
{
    public Touch _touch;
    public Vector2 _startLoc;
}

public class Scroll_Btn : MonoBehaviour {

    public List<TempTouchContainer> touches = new List<TempTouchContainer>();

    void OnGUI() {
        
        for (int i = 0; i < Input.touches.Length; i++)
        {
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                continue;
            }

            if (Input.touches[i].phase == TouchPhase.Ended)
            {
                
            }
        }
    }
}
