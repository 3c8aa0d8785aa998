/*
 * Pulls the coin toward the player while the magnet bonus is on. PlayerController's events toggle
 * this, and Awake copies the state that holds when the coin is created. After the magnet ends, the
 * coin keeps drifting in its last direction while its speed drops by stopsSpeed each frame.
 * Movement only happens during Play.
 */
using UnityEngine;

public class CoinController : MonoBehaviour
{
    public int value = 1;

    [SerializeField]
    private static float speed = 2.0f;
    [SerializeField]
    private static float minDistance = 8.0f;
    [SerializeField]
    private static float stopsSpeed = 0.01f;
    bool isMagnetActive;
    PlayerController pc;
    GameObject pl;
    Vector3 curDirection;
    float curSpeed;

    void Awake()
    {
        pc = PlayerController.instance;

        if (!pc) return;

        pl = pc.gameObject;
        isMagnetActive = pc.isMagnetBonus;
    }

    void OnEnable()
    {
        PlayerController.GetMagnetEvent += ActivateMagnitizm;
        PlayerController.EndMagnetEvent += DisactivateMagnitizm;
    }

    void OnDisable()
    {
        PlayerController.GetMagnetEvent -= ActivateMagnitizm;
        PlayerController.EndMagnetEvent -= DisactivateMagnitizm;
    }

    void Update()
    {
        // If the player is gone, the magnet is off and no distance is read from a missing object.
        if (pl == null)
            isMagnetActive = false;

        if (GameController.instance.currentGamePeriod == GameController.GamePeriod.Play)
        {
            if (isMagnetActive)
            {
                float dist = (Vector3.Distance(pl.transform.position, this.transform.position));
                if (dist > CoinController.minDistance) return;
                // Speed is (dist - 7.6)^2 / 6 + 0.1, which rises as the coin gets closer. Distance
                // 8 gives about 0.127, while distance 1.6 gives 6.1.
                curSpeed = Mathf.Pow(dist - 7.6f, 2) * 1f / 6f + 0.1f;
                curDirection = pl.transform.position - this.transform.position;
                // The direction is not normalized, so the step also grows with the remaining
                // distance.
                transform.Translate(curDirection * Time.deltaTime * curSpeed);
            }
            else if (!isMagnetActive && curSpeed > 0)
            {
                curSpeed -= CoinController.stopsSpeed;
                this.transform.Translate(curDirection * Time.deltaTime * curSpeed);
            }
        }
    }

    void ActivateMagnitizm()
    {
        isMagnetActive = true;
    }

    void DisactivateMagnitizm()
    {
        isMagnetActive = false;
    }
}
