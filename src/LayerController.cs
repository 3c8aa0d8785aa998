/*
 * Scrolls all children of this object left each frame, destroys those past endPointX and, when
 * instantable is set, appends prefabs from the current location's list in turn, each placed one
 * sprite width after the last. Game events clear the strip. Level-change events reset the prefab
 * cycle and scale the speed, which is restored when changing stops. Event subscriptions exist only
 * while the component is enabled.
 */
using UnityEngine;

public class LayerController : MonoBehaviour
{
    public float speed;                                                 //Скорость объекта
    public float endPointX;                                             //Конечная точка после которой обьект деструктитца
    public bool destroyChildSG;                                         //Сбрасывать ли всех ребенков при перезагрузке
    public bool instantable;                                            //Инстантировать все эти объектр
    public LocationGO[] levelGO;                                        //Массив объектов разных локаций
    public Vector3 startPoint;                                          //Точка, где они будут инстантированны
    private GameController GM;                                          //Объект GameController
    public float multiplicateChangeLevel;                               //Множитель изменения уровня
    private float startSpeed;                                           //Старт. скорость

    private int currentGOIndex;                                         //Текущие создаваемые объект


    private void Start()
    {
        GM = GameController.instance;
        startSpeed = speed;
        currentGOIndex = 0;
    }

    private void Update()
    {
        MoveObject();

        if (instantable)
        {
            // Spawn when the strip is empty or its newest child has scrolled to startPoint.x or
            // further; at most one piece is added per frame.
            if (transform.childCount == 0 || transform.GetChild(transform.childCount - 1).position.x <= startPoint.x)
            {
                // Indexed by the location enum's integer value, so levelGO needs one entry for
                // every location value.
                LocationGO locationGameObjects = levelGO[(int)GM.currentLocation];
     
                if (locationGameObjects.gameObjects.Length == 0)
                    return;

                // Wraps the cycle: with three prefabs the order is 0, 1, 2, 0 and so on.
                if (currentGOIndex >= locationGameObjects.gameObjects.Length)
                    currentGOIndex = 0;

                GameObject go = locationGameObjects.gameObjects[currentGOIndex++];

                if (transform.childCount > 0)
                { 
                    Vector3 lastItemInLocalPosition = transform.GetChild(transform.childCount - 1).localPosition;
                    // Butts the new piece against the last one. A last local x of 10 and a prefab
                    // sprite 4 wide give x 14, keeping y and z.
                    Vector3 newItemPostion = new Vector3(lastItemInLocalPosition.x + go.GetComponent<SpriteRenderer>().bounds.size.x, lastItemInLocalPosition.y, lastItemInLocalPosition.z);

                    GameObject goInstance = Instantiate(go, transform, false) as GameObject;
                    goInstance.transform.localPosition = newItemPostion;
                }
                else
                {
                    GameObject goInstance = Instantiate(go, transform, false) as GameObject;
                    goInstance.transform.localPosition = startPoint;
                }
            }
        }
    }

    //Подкласс для обозначения каждой локации в игре


    [System.Serializable]
    public struct LocationGO
    {
        [SerializeField] public GameObject[] gameObjects; //Массив объектов на локации

    }


    private void OnEnable()
    {
        GameController.StartGameEvent += DestroyChilds;
        GameController.MainMenuEvent += DestroyChilds;
        SelectLevel.ChangeLevelEvent += ChangeLevelEventHandler;
        SelectLevel.StopChangeLevelEvent += StopChangeLevelEventHandler;
    }

    //Двигатель объекта
    void MoveObject()
    {
        foreach (Transform child in transform)
        {
            // Example: speed 2, layerMovementSpeed 1.5 and a 0.02 s frame move a child 0.06 units
            // left.
            if (child.position.x < endPointX)
                Destroy(child.gameObject);
            else child.Translate(Vector2.left * Time.deltaTime * speed * GM.layerMovementSpeed);
        }
    }

    //Метод сбрасывания всех детей
    private void DestroyChilds()
    {
        // Only layers flagged destroyChildSG are cleared on game start and on return to the main
        // menu; other layers keep their pieces.
        if (destroyChildSG)
        {
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    //Обработчить ивента смены локации
    private void ChangeLevelEventHandler()
    {
        currentGOIndex = 0;
        // Speed is multiplied on each change event, so 2 with factor 3 becomes 6, then 18, until
        // the stop event restores the speed saved in Start.
        speed *= multiplicateChangeLevel;
    }

    //Обработчик ивента остоновки смены локации
    private void StopChangeLevelEventHandler()
    {
        speed = startSpeed;
    }
    private void OnDisable()
    {
        // The events are static and would otherwise keep calling into a disabled or destroyed
        // layer.
        GameController.StartGameEvent -= DestroyChilds;
        GameController.MainMenuEvent -= DestroyChilds;
        SelectLevel.ChangeLevelEvent -= ChangeLevelEventHandler;
        SelectLevel.StopChangeLevelEvent -= StopChangeLevelEventHandler;
    }

}
