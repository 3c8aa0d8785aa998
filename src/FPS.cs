/*
 * Every half second, it writes the whole-number rate for the current frame into the Text. For
 * example, a deltaTime of 0.0167 shows 59. The figure comes from a single frame, not an average.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    Text fpsText;

    void Start()
    {
        fpsText = this.gameObject.GetComponent<Text>();
        StartCoroutine(FrameNumerator());
    }

    void Update()
    {
    }

    System.Collections.IEnumerator FrameNumerator()
    {
        yield return new WaitForSeconds(0.5f);
        while(true)
        {
            float fps = 1 / Time.deltaTime;
            fps = (int)fps;
            fpsText.text = fps.ToString();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
