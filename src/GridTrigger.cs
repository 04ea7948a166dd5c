/*
 * Tracks which letter_script currently overlaps this trigger, checking the collider's own object
 * first and then its parent; an exit clears the reference.
 */
using UnityEngine;

public class GridTrigger : MonoBehaviour
{
    public int x_Loc;
    public int y_Loc;
    public BoxCollider2D collider;
    public letter_script letterTarget;

    public void DeleteThis()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("entered");
        letterTarget = other.GetComponent<letter_script>();
        if(letterTarget == null)
            letterTarget = other.transform.parent.GetComponent<letter_script>();
    }
    void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("Exit");
        letterTarget = null;
    }

    /// <summary>
    /// Re-reading on every stay frame restores letterTarget when one collider exits while another
    /// still overlaps.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        letterTarget = other.GetComponent<letter_script>();
        if (letterTarget == null)
            letterTarget = other.transform.parent.GetComponent<letter_script>();
       
    }

}
