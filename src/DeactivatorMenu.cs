/*
 * Public methods that hide this object, freeze game time (scale 0) or restore it (scale 1).
 */
using UnityEngine;

public class DeactivatorMenu : MonoBehaviour
{
	public void Deactivator()
	{
		gameObject.SetActive(false);
	}

	public void StopTime()
	{
		Time.timeScale = 0;
	}

	public void ResumeTime()
	{
		Time.timeScale = 1;
	}

    void OnEnable () {
        
    }
}
