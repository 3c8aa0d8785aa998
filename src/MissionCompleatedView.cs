/*
 * Queues completed missions and shows their descriptions one at a time in the child Text; the
 * object deactivates itself once the queue runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionCompleatedView : MonoBehaviour
{
    Animator anim;
    Text description;
    [HideInInspector]
    public Queue<Mission> queue;

    void Awake()
    {
        anim = GetComponent<Animator>();
        description = GetComponentInChildren<Text>();
        queue = new Queue<Mission>();
    }

    public void AddNotification(Mission mission)
    {
        queue.Enqueue(mission);
    }
    public void UpdateView()
    {
        if(queue.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

            // Dequeuing means each mission is shown once.
            Mission current =  queue.Dequeue();

        description.text = current.description;
    }

    public void DeactivateOrNot()
    {
        // Otherwise the view stays active so the remaining missions can be shown.
        if (queue.Count == 0 || GameController.instance.currentGamePeriod == GameController.GamePeriod.GameOver)
        {
            gameObject.SetActive(false);
            return;
        }
    }

}
