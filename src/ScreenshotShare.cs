/*
 * Captures the game-over view from a render texture and lets the player share it through an
 * Android share sheet. Enabling the component turns on a capture camera and canvas and starts
 * MakeScreenshot. That coroutine copies the texture into screenshotTexture, then plays the photo,
 * the sound and the button animations. ShareWithFriends waits for the capture through
 * isScreenshotProcessing, writes a PNG under the persistent data path and opens a chooser.
 * Meanwhile isSharingProcessing blocks a second share until focus returns. Disabling the component
 * turns the camera and canvas off again and removes the event subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotShare : MonoBehaviour {

    public RenderTexture rendTexture;
    public string imgName;
    public GameObject photo;
    public Text scoreText;
    public AudioSource shotAudio;
    public GameObject cameraObj, canvasObj;

    private string destination;
    private bool isSharingProcessing, isScreenshotProcessing, isFocus;
    private Animator photoanim, buttonanim;
    private Texture2D screenshotTexture;

    private void Awake()
    {
        // The file path is fixed, so each share overwrites the previous image.
        destination = System.IO.Path.Combine(Application.persistentDataPath, imgName);
        photoanim = photo.GetComponent<Animator>();
        buttonanim = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        cameraObj.SetActive(true);
        canvasObj.SetActive(true);
        StartCoroutine(MakeScreenshot());
        scoreText.text = GameController.instance.score.ToString();

        // These subscriptions are paired with the removals in OnDisable, so repeated enable and
        // disable cycles do not stack handlers.
        GameController.MainMenuEvent += HidePhoto;
        GameController.StartGameEvent += HidePhoto;
    }

    private void OnDisable()
    {
        cameraObj.SetActive(false);
        canvasObj.SetActive(false);
        // Resets the flags because a capture or share coroutine stopped by disabling never reaches
        // its own reset, and a later share would otherwise wait forever or be ignored.
        isScreenshotProcessing = false;
        isSharingProcessing = false;

        GameController.MainMenuEvent -= HidePhoto;
        GameController.StartGameEvent -= HidePhoto;
    }

    private void HidePhoto()
    {
        photoanim.Play("PhotoHide");
    }

    private IEnumerator MakeScreenshot()
    {
        isScreenshotProcessing = true;
        // This is a realtime wait, so the delay still passes when Time.timeScale is 0. If the game
        // has left the game-over state by then, the capture is dropped.
        yield return new WaitForSecondsRealtime(0.4f);
        if (GameController.instance.currentGamePeriod != GameController.GamePeriod.GameOver)
        {
            cameraObj.SetActive(false);
            canvasObj.SetActive(false);
            yield break;
        }

        Debug.Log("ScreenshotShare: start");
        RenderTexture currentActiveRT = RenderTexture.active;
        // ReadPixels reads from RenderTexture.active, so the capture texture is made active for
        // the copy and the previous one is restored right after.
        RenderTexture.active = rendTexture;
        // The previous round's capture is released before a new one is made.
        if (screenshotTexture != null)
        {
            Destroy(screenshotTexture);
        }
        screenshotTexture = new Texture2D(rendTexture.width, rendTexture.height);
        // Copies the whole render texture, starting at the bottom-left corner, into the new
        // texture, which has the same size.
        screenshotTexture.ReadPixels(new Rect(0, 0, screenshotTexture.width, screenshotTexture.height), 0, 0);
        RenderTexture.active = currentActiveRT;
        cameraObj.SetActive(false);
        canvasObj.SetActive(false);

        // The capture is finished, so a ShareWithFriends that is waiting may go on from here.
        isScreenshotProcessing = false;
        photo.SetActive(true);
        shotAudio.Play();
        // Timed sequence: the photo appears with a shutter sound, 1.2 s later it moves toward the
        // share button, and 0.4 s after that the button starts pulsing.
        yield return new WaitForSecondsRealtime(1.2f);
        photoanim.Play("PhotoToButton");
        yield return new WaitForSecondsRealtime(0.4f);
        buttonanim.Play("ShareButtonPulse");
    }

    private IEnumerator ShareWithFriends()
    {
        isSharingProcessing = true;
        Debug.Log("ScreenshotShare: StartSharing");
        // A share pressed before the capture finishes waits here instead of encoding a stale or
        // missing texture.
        yield return new WaitUntil(() => !isScreenshotProcessing);
        byte[] bytes = screenshotTexture.EncodeToPNG();
        System.IO.File.WriteAllBytes(destination, bytes);

        yield return new WaitForSecondsRealtime(0.1f);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        // The image reaches the target app as a plain file URI that points at the saved PNG.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Try \"Crazy Air Travel\" for free now! https://apps.example/airtravel");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // The chooser lets the player pick the target app; the intent carries both the image and a
        // text message.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your new score");
        currentActivity.Call("startActivity", chooser);

        // The chooser sends the app out of focus, but only after this call returns, so focus counts
        // as lost from here. isSharingProcessing stays set until focus comes back, which blocks a
        // second share from starting meanwhile.
        isFocus = false;
        yield return new WaitUntil(() => isFocus);
        isSharingProcessing = false;
    }

    private void OnApplicationFocus(bool focus)
    {
        // ShareWithFriends reads this flag to wait for focus to come back after the chooser.
        isFocus = focus;
    }

    public void OnShareWithFriends()
    {
        // Presses are ignored while a share is still running.
        if (!isSharingProcessing)
        {
            StartCoroutine(ShareWithFriends());
        }
    }

    /// <summary>
    /// Jumps straight to the end state of the capture sequence and skips its delays.
    /// </summary>
    public void StartButtonAnimation()
    {
        photoanim.Play("PhotoToButton");
        buttonanim.Play("ShareButtonPulse");
    }

}
