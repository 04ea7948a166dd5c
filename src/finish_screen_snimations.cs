using UnityEngine;

/// <summary>
/// The finish screen's animations; Game_Manager.FS holds it.
/// </summary>
public class finish_screen_snimations : MonoBehaviour
{
}
