/*
 * When this arrow is disabled, GameController lifts the shield help pause and time resumes.
 */
using UnityEngine;

public class HelpArrow : MonoBehaviour
{
    void OnDisable()
    {
        GameController.instance.HideShieldHelp();
    }
}
