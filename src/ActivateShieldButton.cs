/*
 * Tapping this timer-bar button activates the player's shield, then hides the button and its help
 * arrow.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ActivateShieldButton : TimerBar, IPointerDownHandler
{
	public GameObject button;
	public GameObject helpArrow;

	PlayerController pc;

	protected override void OnEnable()
	{
		base.OnEnable ();

		pc = FindObjectOfType<PlayerController> ();
		if (pc == null) {
			Debug.LogError ("ActivateShieldButton: player has not found");
		}
	}

	public void OnPointerDown(PointerEventData data)
	{
		Debug.Log("Shield button was pressed!");
		// A hidden button ignores presses, so each showing activates the shield at most once.
		if (!button.activeInHierarchy)
			return;

		pc.ActivateShield ();
		button.SetActive (false);
		helpArrow.SetActive (false);
	}

	public override void Show()
	{
		// The button stays hidden while the player already has a shield bonus.
		if (pc.isShieldBonus == true) {
			button.SetActive (false);
		} else {
			button.SetActive (true);
		}
		base.Show ();
	}
}
