/*
 * Its parameterless Destroy removes this component's own GameObject when something calls it.
 */
using UnityEngine;

public class DestroyAfterAnimation : MonoBehaviour
{
    void Destroy()
    {
        Destroy(gameObject);
    }
}
