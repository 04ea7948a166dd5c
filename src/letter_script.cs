using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one letter tile. press starts a trace on any tile, or extends it onto a tile that is
/// selectable and not yet pressed; it marks the new tile's neighbours through check_position's
/// raycasts and passes the letter on through register_letter. Update applies targetColor to the
/// image each frame and runs the shake and removal animations, while delete_letters strips the
/// tile's children and collider, floats it upward and fades it out.
/// </summary>
public class letter_script : MonoBehaviour
{
    /// <summary>
    /// Once true, Update fades the image's alpha instead of applying the full targetColor.
    /// </summary>
    public bool ending;
    public int index;
    public string letter;
    public bool pressed;

    private bool shake_animating;
    private bool out_animating;
    private Vector3 starting_pos;
    public float shake_duration;
    public float shake_strength;
    public float out_duration;
    public float out_strength;
    private float s_d;
    private float o_d;
    /// <summary>
    /// Colour applied each frame while not ending: white normally, red while shaking, green once
    /// deleting.
    /// </summary>
    private Color targetColor = new Color(1, 1, 1, 1);

    /// <summary>
    /// Alpha lost per second while ending; at 5, a fully opaque tile fades out in 0.2 seconds.
    /// </summary>
    public float endSpeed = 5f;
    
    RaycastHit2D Hit_up;
    RaycastHit2D Hit_right;
    RaycastHit2D Hit_left;
    RaycastHit2D Hit_down;
    RaycastHit2D Hit_up_r;
    RaycastHit2D Hit_up_l;
    RaycastHit2D Hit_down_r;
    RaycastHit2D Hit_down_l;

    /// <summary>
    /// Ray origins in a fixed order: 0 up, 1 right, 2 left, 3 down. check_position uses the same
    /// indices on neighbouring tiles.
    /// </summary>
    public Transform[] raycasters;
    /// <summary>
    /// Rays stop at the first collider within this distance, so if the adjacent tile's collider is
    /// gone, a farther tile in that line can be hit instead.
    /// </summary>
    public float cast_Distance=10f;

    /// <summary>
    /// Set by a pressed neighbour's check_position; after the first letter, press ignores tiles
    /// without it.
    /// </summary>
    public bool selectable;

    void Start()
    {
        
    }

    Image _tileImage;

    private void OnEnable()
    {
        // shouldDestroy is set by delete_letters, so a removed tile that is disabled and enabled
        // again destroys itself here.
        if (shouldDestroy)
        {
            shouldDestroy = false;
            Destroy(gameObject);
        }
    }

    public void set_letter(string L)
    {
        letter = L;
    }

    public void set_index(int i)
    {
        index = i;
        // index picks the sprite from both unpressed_letters and pressed_letters, so it must be
        // valid in both arrays.
        gameObject.GetComponent<Image>().sprite = Game_Manager.Instance.unpressed_letters[index];
    }

    public void unpress()
    {

        // While an overlay such as the tutorial is open, the tile keeps its state.
        if (GUI_manager.Instance.overlay_Active)
        {
            return;
        }

        pressed = false;
        selectable = false;
        gameObject.GetComponent<Image>().sprite = Game_Manager.Instance.unpressed_letters[index];
    }

    public void press()
    {

        if (GUI_manager.Instance.overlay_Active)
        {
            return;
        }

        // A false first_letter_selected means no trace is active, so any tile may start one;
        // setting the flag makes later presses pass the selectable check.
        if (!Game_Manager.Instance.first_letter_selected)
        {
            check_position();

            Sound_Manager.Instance.play_sfx("select");

            pressed = true;
            Game_Manager.Instance.first_letter_selected = true;
            gameObject.GetComponent<Image>().sprite = Game_Manager.Instance.pressed_letters[index];
            Game_Manager.Instance.IS.register_letter(letter, this);
        }
        else
        {
            // The !pressed check stops a tile from being added twice to the same word.
            if (selectable && !pressed)
            {
                check_position();

                Sound_Manager.Instance.play_sfx("select");

                pressed = true;
                gameObject.GetComponent<Image>().sprite = Game_Manager.Instance.pressed_letters[index];
                Game_Manager.Instance.IS.register_letter(letter, this);
            }
           
        }

    }

    public void animate_out()
    {
        out_animating = true;
    }

    /// <summary>
    /// Remembers the current position so Update can snap the tile back when the shake ends.
    /// </summary>
    public void animate_shake()
    {
        starting_pos = transform.position;
        s_d = shake_duration;
        shake_animating = true;
        targetColor = new Color(1, 0, 0, 1);
    }

    public void reset_position()
    {
        transform.position = starting_pos;
    }

    /// <summary>
    /// Disabling the BoxCollider2D takes the tile out of neighbour raycasts. The upward velocity of
    /// 1 unit per second requires a Rigidbody2D on the object, and the green tint fades in Update
    /// because ending is now true.
    /// </summary>
    public void delete_letters()
    {
        ending = true;
        targetColor = new Color(0, 1, 0, 1);
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
        box.enabled = false;
        Rigidbody2D _rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        _rigidbody2D.velocity = new Vector2(0, 1);
        shouldDestroy = true;
    }

    public void check_position()
    {
        Game_Manager.Instance.reset_selectables();
        // Four rays find the nearest tile on each side. Each hit tagged Letters becomes selectable
        // and then casts from its own raycasters, sideways for up and down hits and vertically for
        // left and right hits, to reach the diagonal tiles.
        Hit_up = Physics2D.Raycast(raycasters[0].position, Vector2.up, cast_Distance);
        Hit_right = Physics2D.Raycast(raycasters[1].position, Vector2.right, cast_Distance);
        Hit_left = Physics2D.Raycast(raycasters[2].position, Vector2.left, cast_Distance);
        Hit_down = Physics2D.Raycast(raycasters[3].position, Vector2.down, cast_Distance);
        if (Hit_up.collider)
        {
            // A hit on anything not tagged Letters ends this branch, so it also blocks the
            // diagonals reached through this side.
            if (Hit_up.collider.gameObject.transform.tag == "Letters")
            {
                Hit_up.collider.gameObject.GetComponent<letter_script>().selectable = true;
                // A diagonal can be reached twice, for example up-right via both the up tile and
                // the right tile; the second pass only sets the same flag again.
                Hit_up_r = Physics2D.Raycast(Hit_up.collider.gameObject.GetComponent<letter_script>().raycasters[1].position, Vector2.right, cast_Distance);
                Hit_up_l = Physics2D.Raycast(Hit_up.collider.gameObject.GetComponent<letter_script>().raycasters[2].position, Vector2.left, cast_Distance);
                if (Hit_up_r.collider)
                {
                    if (Hit_up_r.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_up_r.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
                if (Hit_up_l.collider)
                {
                    if (Hit_up_l.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_up_l.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
            }
        }
        if (Hit_down.collider)
        {
            if (Hit_down.collider.gameObject.transform.tag == "Letters")
            {
                Hit_down.collider.gameObject.GetComponent<letter_script>().selectable = true;
                Hit_down_r = Physics2D.Raycast(Hit_down.collider.gameObject.GetComponent<letter_script>().raycasters[1].position, Vector2.right, cast_Distance);
                Hit_down_l = Physics2D.Raycast(Hit_down.collider.gameObject.GetComponent<letter_script>().raycasters[2].position, Vector2.left, cast_Distance);
                if (Hit_down_r.collider)
                {
                    if (Hit_down_r.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_down_r.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
                if (Hit_down_l.collider)
                {
                    if (Hit_down_l.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_down_l.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
            }
        }
        if (Hit_right.collider)
        {
            if (Hit_right.collider.gameObject.transform.tag == "Letters")
            {
                Hit_right.collider.gameObject.GetComponent<letter_script>().selectable = true;
                Hit_up_r = Physics2D.Raycast(Hit_right.collider.gameObject.GetComponent<letter_script>().raycasters[0].position, Vector2.up, cast_Distance);
                Hit_down_r = Physics2D.Raycast(Hit_right.collider.gameObject.GetComponent<letter_script>().raycasters[3].position, Vector2.down, cast_Distance);
                if (Hit_down_r.collider)
                {
                    if (Hit_down_r.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_down_r.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
                if (Hit_up_r.collider)
                {
                    if (Hit_up_r.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_up_r.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
            }
        }
        if (Hit_left.collider)
        {
            if (Hit_left.collider.gameObject.transform.tag == "Letters")
            {
                Hit_left.collider.gameObject.GetComponent<letter_script>().selectable = true;
                Hit_up_l = Physics2D.Raycast(Hit_left.collider.gameObject.GetComponent<letter_script>().raycasters[0].position, Vector2.up, cast_Distance);
                Hit_down_l = Physics2D.Raycast(Hit_left.collider.gameObject.GetComponent<letter_script>().raycasters[3].position, Vector2.down, cast_Distance);
                if (Hit_down_l.collider)
                {
                    if (Hit_down_l.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_down_l.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
                if (Hit_up_l.collider)
                {
                    if (Hit_up_l.collider.gameObject.transform.tag == "Letters")
                    {
                        Hit_up_l.collider.gameObject.GetComponent<letter_script>().selectable = true;
                    }
                }
            }
        }

    }
    bool shouldDestroy;
    public void move_tile()
    {
        StartCoroutine(Move_routine());
    }

    IEnumerator Move_routine()
    {
        float t = 0f;
        float t1 = 1f;
        while (t < t1)
        {
            yield return null;
            t = t + Time.deltaTime;
        }
        t = 0f; t1 = 1f;



        while (t < t1)
        {
            yield return null;
            t = t + Time.deltaTime;
        }
    }

    
    void Update()
    {
        
        // Moves the tile upward at shake_strength units per second for shake_duration seconds,
        // then snaps back to starting_pos. With a strength of 20 and a duration of 0.25, it shifts
        // about 5 units before the snap.
        if(shake_animating)
        {
            s_d = s_d - Time.deltaTime;
            transform.Translate(0, shake_strength * Time.deltaTime, 0);
            if (s_d <= 0)
            {
                targetColor = new Color(1, 1, 1, 1);
                shake_animating = false;
                reset_position();
                gameObject.GetComponent<Image>().color = Color.white;
            }
        }
        // Once animate_out has been called, delete_letters runs on every following frame.
        if (out_animating)
        {
            delete_letters();
        }




        if(_tileImage == null)
        {
            _tileImage = gameObject.GetComponent<Image>();
        }
        if(!ending)
        _tileImage.color = targetColor;
    	else
        {
            // Alpha drops from the image's current alpha, not from targetColor's, so the fade
            // continues from frame to frame.
            _tileImage.color = new Color(targetColor.r, targetColor.g, targetColor.b, _tileImage.color.a - Time.deltaTime * endSpeed);
        }
    }
    
}
