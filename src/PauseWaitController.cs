/*
 * Counts 3, 2, 1, "Go!" in its Text, then raises the game's resume event and switches itself off.
 * A pause during the countdown deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseWaitController : MonoBehaviour 
{
    Text text;
    int count;

    void Awake()
    {
        text = GetComponent<Text>();
    }
    void OnEnable()
    {
        GameController.PauseEvent += Disable;
        // Each enable restarts the count from 3.
        count = 3;
        text.text = count.ToString();
    }
    void OnDisable()
    {
        GameController.PauseEvent -= Disable;
    }
    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void Decrease()
    {
        count--;
        if (count != 0)
        {
            text.text = count.ToString();
        }
        else
        {
            // The third call to Decrease reaches zero.
            text.text = "Go!";
        }
    }
    public void AnimationEnd()
    {
        // Resume is raised only here, after the countdown ends.
        GameController.instance.CallResumeEvent();
        gameObject.SetActive(false);
    }
}
