/*
 * Keeps the camera tracking the player's height, scaled by coeficient and clamped between limits
 * that Start derives from the view size and the map extents. Start also sizes the orthographic
 * view from fixedWidth and saves the starting position. GameController events find the player when
 * a round starts and put the camera back at that position on the main menu. Shake moves and tilts
 * the camera at random by an amount that falls off with distance.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
    public static CameraMover instance = null;

    public Transform player;
    public float coeficient;
    public AudioListener audioListener;
    public float fixedWidth;
    private Vector3 originPosition;
    public Vector3 startPosition;
    private Quaternion originRotation;

    public float shakePower;
    public float shake_intensity;
    public float shakeCoef;
    public float mapYmin = 100;
    public float mapYmax = 100;
    private float minY;
    private float maxY;

    void Start()
    {
        if (instance == null)
            instance = this; // Need for GameController 
        audioListener = GetComponent<AudioListener>();
	    
        // Orthographic size is half the view height, so the visible width is 2 * size * width /
        // height = 2 * fixedWidth. With fixedWidth 10 on a 1080x1920 screen the size is about
        // 17.78.
        Camera.main.orthographicSize = fixedWidth / Camera.main.pixelWidth * Camera.main.pixelHeight;
        // With size 5 and mapYmin 100, minY is -45, so the view's lower edge (minY - size) sits at
        // -50, which is -mapYmin/2. maxY does the same for the top edge.
        minY = Camera.main.orthographicSize - mapYmin / 2;  // Высчитывание минимального и максимального положения камеры
        maxY = (mapYmax / 2) - Camera.main.orthographicSize;
        Debug.Log("CameraMover: minY " + minY + ", maxY " + maxY);

        // The camera starts at the lowest allowed height, and MainMenuHandler returns it to this
        // saved start.
        transform.position = new Vector3(transform.position.x, minY, transform.position.z);
        startPosition = transform.position;
    }

    void Update()
    {
        // Each frame the camera is placed at x 0 and z -10, which replaces any Shake offset. When
        // there is no player during Play, it searches by tag each frame until one is found.
        if(player != null)
            transform.position = new Vector3(0, Mathf.Clamp(player.position.y * coeficient, minY, maxY), -10);
        else if(player == null && GameController.instance.currentGamePeriod == GameController.GamePeriod.Play)
        {
            GameObject playerGo = GameObject.FindGameObjectWithTag("Player");
            if (playerGo)
                player = playerGo.transform;
        }
    }

    /// <summary>
    /// Intensity is (27 - dist * shakeCoef) * shakePower, floored at 0. For example, dist 5 and
    /// shakeCoef 2 give 17 * shakePower, and any dist above 27 / shakeCoef gives no shake.
    /// </summary>
    public void Shake(float dist)
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        if (27 - dist * shakeCoef >= 0)
            shake_intensity = (27 - dist * shakeCoef) * shakePower;
        else shake_intensity = 0;

        transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
        transform.rotation = Quaternion.Euler(originRotation.x + Random.Range(-shake_intensity, shake_intensity),
            originRotation.y, originRotation.z + Random.Range(-shake_intensity, shake_intensity));
    }

    /// <summary>
    /// Applies the same placement as Update straight away, so player must already be assigned.
    /// </summary>
    public void Align()
    {
        transform.position = new Vector3(0, Mathf.Clamp(player.position.y * coeficient, minY, maxY), -10);
    }

    void OnEnable()
    {
        GameController.StartGameEvent += StartGameHandler;
        GameController.MainMenuEvent += MainMenuHandler;
        GameController.DeathEvent += DeathHandler;
        GameController.PauseEvent += PauseHandler;
        GameController.ResumeEvent += ResumeHandler;
    }

    void StartGameHandler()
    {
        // The listener is turned off during play and turned back on by MainMenuHandler.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        audioListener.enabled = false;
    }

    void MainMenuHandler()
    {
        audioListener.enabled = true;
        this.transform.position = startPosition;
    }

    void DeathHandler()
    {

    }

    void PauseHandler()
    {

    }

    void ResumeHandler()
    {

    }

    void OnDisable()
    {
        GameController.StartGameEvent -= StartGameHandler;
        GameController.MainMenuEvent -= MainMenuHandler;
        GameController.DeathEvent -= DeathHandler;
        GameController.PauseEvent -= PauseHandler;
        GameController.ResumeEvent -= ResumeHandler;
    }

    /// <summary>
    /// Returns the height above the lowest camera position, so it is 0 at the start. For example, y
    /// -40 with minY -45 gives 5.
    /// </summary>
    public float GetCameraPosition()
    {
        return transform.position.y - minY;
    }
}
