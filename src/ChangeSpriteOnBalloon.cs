/*
 * On every enable, it shows the sprite for the saved current balloon. It logs an error and keeps
 * the old sprite if the array length differs from the balloon count set in GameController's Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteOnBalloon : MonoBehaviour
{
    public Sprite[] balloonsSprites;
    private Image img;

    void OnEnable()
    {
        if(balloonsSprites.Length != GameController.instance.balloonsCount)
        {
            Debug.LogError("ChangeSpriteOnBalloon: amount of sprites doesn't match");
            return;
        }

        if (!img)
            img = GetComponent<Image>();

        img.sprite = balloonsSprites[(int)SaveLoadData.instance.data.currentBalloon];
    }
}
