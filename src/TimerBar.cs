/*
 * A UI bar that fills with the remaining share of a value and slides in or out through animator
 * states; it also hides on death.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerBar : MonoBehaviour 
{
	public Image bar;
	public float maxValue;
	
	private Animator anim;
	private RectTransform rectTransform;
	private int showAnimId;
	private int hideAnimId;
	
	void Awake()
	{
		anim = GetComponent<Animator>();
		rectTransform = GetComponent<RectTransform>();
		showAnimId = Animator.StringToHash("ShowTimerBar");
		hideAnimId = Animator.StringToHash("HideTimerBar");
	}
	
	protected virtual void OnEnable()
	{
		GameController.DeathEvent += Hide;
	}
	
	void OnDisable()
	{
		GameController.DeathEvent -= Hide;
	}
	
	void Update () 
	{
		
	}
	public void ValueChange(float v)
	{
		// Fills inversely: with maxValue 10, a v of 2.5 gives 0.75 and a v at maxValue empties the
		// bar.
		float amount = 1 - v/maxValue;
		bar.fillAmount = amount;
	}
	public virtual void Show()
	{
		// World x of -12 separates the hidden and shown positions, so each animation only plays
		// from the opposite state.
		if (rectTransform.position.x < -12)
		{
			anim.Play("ShowTimerBar");
		}
	}
	
	public void Hide()
	{
		if (rectTransform.position.x > -12)
		{
			anim.Play("HideTimerBar");
		}
	}
}
