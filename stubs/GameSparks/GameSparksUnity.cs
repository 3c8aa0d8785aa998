// Stand-in for the GameSparks SDK's scene component: placed in a scene, it starts the SDK.
using UnityEngine;

public class GameSparksUnity : MonoBehaviour
{
    void Awake()
    {
        GameSparks.Core.GS.Start();
    }
}
