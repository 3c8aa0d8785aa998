/*
 * Shows the current mission set number, the rank name and the rank medal, and redraws on enable,
 * after a cloud load and when UpdateMissionsEvent fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionIDText : MonoBehaviour 
{
    public Text rankNameText;
    public Image rankImage;
	public Text missionIDText;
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
        RankMedal rankMedal = MissionsController.instance.GetRankMedal();
        // missionID is zero-based, so the first set is shown as 1.
        missionIDText.text = (MissionsController.instance.missionID + 1).ToString();

        missionIDText.color = rankMedal.textColor;
        rankImage.sprite = rankMedal.image;
        rankNameText.text = MissionsController.instance.GetRankName();
    }
	
}
