/*
 * On each enable, it asks AdsController whether the coin reward is available and sets the button
 * and text to match. When the button is disabled, its animation stops, its rotation resets and the
 * text drops to 0.7 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsRewardAdsButton : MonoBehaviour
{
    public Text text;
    private Button button;
    private Animator anim;

    void Awake()
    {
        button = GetComponent<Button>();
        anim = GetComponent<Animator>();
    }

    void OnEnable()
    {
        SetInteractable(AdsController.instance.ShowCoinsRewardButton());
        UpdateText();
    }

    public void SetInteractable(bool interactable)
    {
        if (interactable)
        {
            button.interactable = true;
            text.color = Color.white;
        }
        else
        {
            anim.Stop();
            button.transform.localRotation = Quaternion.identity;
            button.interactable = false;
            text.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.7f);
        }
    }

    public void UpdateText()
    {
        text.text = "Watch the ads and get " + AdsController.instance.GetCoinsNumToReward() + " coins!";
    }
}
