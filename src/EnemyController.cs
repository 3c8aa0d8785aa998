/*
 * Moves left at baseSpeed times the global layer speed, so it stops when that speed is zero on
 * pause or death. It destroys itself once past endPointX, or when a round starts or the game
 * returns to the menu.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float baseSpeed;
    public float endPointX;
    public Vector2 rangePositionY;

    void Update()
    {
        if (transform.position.x < endPointX)
        {
            Destroy(gameObject);
            return;
        }
        transform.Translate(Vector2.left * Time.deltaTime * baseSpeed * GameController.instance.layerMovementSpeed);
    }

    void OnEnable()
    {
        GameController.StartGameEvent += StartGameHandler;
        GameController.MainMenuEvent += MainMenuHandler;
    }

    void StartGameHandler()
    {
        Destroy(gameObject);
    }

    void MainMenuHandler()
    {
        Destroy(gameObject);
    }

    void OnDisable()
    {
        GameController.StartGameEvent -= StartGameHandler;
        GameController.MainMenuEvent -= MainMenuHandler;
    }
}
