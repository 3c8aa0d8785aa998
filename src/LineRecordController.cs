/*
 * Moves one record marker left as the player's score grows, and destroys it once it passes x -700
 * or a new run starts. Init sets the scale and starting score and moves the photo holder down by
 * photoOffset for each crowding line. Each frame ManagePosition recomputes x from the current
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineRecordController : MonoBehaviour
{
	public RawImage photoImage;
	public GameObject holder;
	public Text scoreText;
	public float photoOffset;
	float speed;
	float distancePerOneScore;

	private RectTransform rt;
	private Vector3 initPosition;
	private int initPlayerScore;
	
	void Awake()
	{
		rt = GetComponent<RectTransform>();
		// The start position is captured before any movement, and every later x is an offset from
		// it.
		initPosition = rt.localPosition;
	}
	
	void OnEnable()
	{
		PlayerController.PickCoinsEvent += PickCoinsHandler;
		GameController.StartGameEvent += DestroyObject;
	}
	
	void OnDisable()
	{
		PlayerController.PickCoinsEvent -= PickCoinsHandler;
		GameController.StartGameEvent -= DestroyObject;
	}

	public void DestroyObject()
	{
		Destroy (gameObject);
	}

	void Update()
	{
		ManagePosition();
		if (rt.localPosition.x < -700)
		{
			DestroyObject();
		}
	}
	
	void ManagePosition()
	{
		// Shifts left by distancePerOneScore for each point gained since Init, adding the time
		// since curTimeScore divided by multiplier as a fractional score. Example: 8 units per
		// point, 10 points gained and 0.5 s at multiplier 1 give start x minus 84.
		Vector3 newPos = new Vector3(initPosition.x - distancePerOneScore * (GameController.instance.score + (Time.time - GameController.instance.curTimeScore) / GameController.instance.multiplier- initPlayerScore), initPosition.y, initPosition.z);
		rt.localPosition = newPos;
	}
	
	public void Init(LeaderboardEntry recordEntry, float distancePerOneScore, int initPlayerScore, int collideLinesCount)
	{
		this.distancePerOneScore = distancePerOneScore;
		this.initPlayerScore = initPlayerScore;
		this.holder.transform.localPosition = new Vector3(this.holder.transform.localPosition.x, this.holder.transform.localPosition.y - this.photoOffset * collideLinesCount, this.holder.transform.localPosition.z);
		speed = distancePerOneScore / GameController.instance.multiplier;
		scoreText.text = recordEntry.score.ToString();
		photoImage.texture = recordEntry.GetPhoto ();
	}
	
	public void PickCoinsHandler(int count)
	{
	}
}
