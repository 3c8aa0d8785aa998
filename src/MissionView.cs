/*
 * Displays one mission of the current set, picked by this object's sibling index, with its
 * description, a progress bar and an on or off star. It redraws on enable, after a cloud load and
 * on UpdateMissionsEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionView : MonoBehaviour 
{
	public Text missionText;
	public GameObject progressPanel;
	public Image progressFill;
    public Image star;
    Animator anim;

    void Awake()
    {
       anim = GetComponent<Animator>();
    }
    void OnEnable()
    {
        Sync.LoadFromCloudDoneEvent += UpdateMissionView;
        MissionContainer.UpdateMissionsEvent += UpdateMissionView;
        UpdateMissionView();
    }
    void OnDisable()
    {
        Sync.LoadFromCloudDoneEvent -= UpdateMissionView;
        MissionContainer.UpdateMissionsEvent -= UpdateMissionView;
    }
    public void UpdateMissionView()
    {
        // Once all sets are done, the view keeps whatever it last showed.
        if (MissionsController.instance.CheckCompleatedAllSets())
        {
            return;
        }

        MissionSet curSet = MissionsController.instance.GetMissionSet();
        Mission curMission = curSet.mission[transform.GetSiblingIndex()];

        missionText.text = curMission.description;

        // The shown missionID trails the saved one while a reward plays. When they differ, the
        // shown set is already finished, so every mission is drawn full and starred.
        if (MissionsController.instance.missionID == SaveLoadData.instance.data.missionID)
        {
            int prog = SaveLoadData.instance.data.missionProgress[transform.GetSiblingIndex()];
            if (prog >= curMission.goal)
            {
                progressPanel.SetActive(false);
                star.sprite = MissionsController.instance.starOn;
            }
            else
            {
                progressPanel.SetActive(true);
                // Example: progress 3 toward a goal of 4 fills 0.75; the cast keeps the division
                // from truncating to 0.
                progressFill.fillAmount = (float)prog / curMission.goal;

                star.sprite = MissionsController.instance.starOff;
            }
        }
        else
        {
            progressPanel.SetActive(true);
            progressFill.fillAmount = 1;

            star.sprite = MissionsController.instance.starOn;
        }
    }
   
}
