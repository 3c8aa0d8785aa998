/*
 * Flies the player's plane. FixedUpdate turns touch, mouse or arrow-key input into up or down
 * forces and spends fuel. Update runs the bonus timers and fades the engine sound, and the
 * collision and trigger callbacks handle crashes and pickups. Start reads upgrade levels from
 * SaveLoadData to size the forces, the fuel and the bonus durations, and it finds the UI bars and
 * particle systems by name or tag. GameController events switch the body between kinematic and
 * dynamic for start, menu, pause, resume and death. Pause time is added to the bonus start times,
 * so the timers carry on from where they stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Set in Start, so the last controller to start is the one kept here.
	/// </summary>
	public static PlayerController instance;

	public float baseForceUp;
	public float baseForceDown;
	/// <summary>
	/// Per-upgrade increments: each final value is its base plus the upgrade level times its
	/// multiplier, computed in Start.
	/// </summary>
	public float forceUpMultiplicate;
	public float forceDownMultiplicate;
	public float baseStartFuel;
	public float startFuelMultiplicate;

	public float baseFuelPerFrame;
	public float fuelPerFrameMultiplicate;
	[Range(0, 1)]
	public float fuelFromJerrican;

	public GameObject fire;
	public GameObject boomObject;

	//максимальная высота, с которой возможно управлять полётом
	public float decreasePowerWithHeight;
	/// <summary>
	/// Height span above decreasePowerWithHeight over which thrust falls from full to zero.
	/// </summary>
	public float decreasePowerWithHeightPower;

	public AudioSource coinSound;
	public AudioSource fireSound;
	public AudioSource bonusSound;
	public AudioSource fuelSound;

	public float audioFadeOutTime;
	public float audioFadeInTime;
	/// <summary>
	/// Declared and never read.
	/// </summary>
	private float _tempAudioFadeTime;
	/// <summary>
	/// Written every physics step by FixedUpdate and read each frame by AudioFadeOutWithTime to
	/// fade the engine sound in or out.
	/// </summary>
	private bool isAudioFadeIn;

	/// <summary>
	/// Volume the fire sound had in Start; fading in stops once this level is reached.
	/// </summary>
	private float startAudioVolume;

	/// <summary>
	/// Fraction of screen height, measured from the bottom, in which touches and clicks steer;
	/// input above it is ignored.
	/// </summary>
	public float percentInterectableScreen;

	private Slider fuelSlider;

	private ParticleSystem particle1;
	private ParticleSystem particle2;
	private ParticleSystem particle3;

	private float fuel;
	private Vector3 startPos;
	private Rigidbody2D rb;

	private Vector2 velocity;
	private float forceUp;
	private float forceDown;
	private float startFuel;
	private float fuelPerFrame;
	private SpriteRenderer sr;
	private SpriteRenderer fireSR;
	private PolygonCollider2D pc;
	/// <summary>
	/// Counts layer-10 contacts taken while the shield is running.
	/// </summary>
	private int countCollideObject = 0;
	public delegate void PickCoinsHandler(int count);
	public static event PickCoinsHandler PickCoinsEvent;
	public delegate void GetMagnetEventHandler();
	public static event GetMagnetEventHandler GetMagnetEvent;
	/// <summary>
	/// Cleared on a crash; after that FixedUpdate only keeps the particles stopped.
	/// </summary>
	private bool isAlive = true;
	public delegate void EndMagnetEventHandler();
	public static event EndMagnetEventHandler EndMagnetEvent;

	//BonusStats
	public bool haveShieldBonus;
	public bool isShieldBonus;
	public bool isMagnetBonus;
	public bool isCoinsX2Bonus;
	public float baseShieldTime;
	public float baseMagnetTime;
	public float baseCoinsX2Time;
	public float shieldTimeMultiplicate;
	public float magnetTimeMultiplicate;
	public float coinsX2TimeMultiplicate;
	/// <summary>
	/// Time.time values; ResumeHandler shifts them forward by the length of a pause.
	/// </summary>
	private float shieldStartTime;
	private float magnetStartTime;
	private float coinsX2StartTime;
	private float shieldDurationTime;
	private float magnetDurationTime;
	private float coinsX2DurationTime;
	private DistanceBonusDetect distanceBonusDetect;
	private float timePauseStarted;
	public TimerBar magnetBar;
	public ActivateShieldButton shieldBar;
	public CoinsAndBonusSpawner bonusSpawn;
	public TimerBar coinsBar;
	/// <summary>
	/// OnEnable runs before Start, so these handlers can be reached before Start has cached the
	/// components.
	/// </summary>
	void OnEnable()
	{
		GameController.StartGameEvent += StartGameHandler;
		GameController.MainMenuEvent += MainMenuHandler;
		GameController.DeathEvent += DeathHandler;
		GameController.PauseEvent += PauseHandler;
		GameController.ResumeEvent += ResumeHandler;
		GetMagnetEvent += GetMagnetHandler;
		EndMagnetEvent += EndMagnetHandler;
	}

	void Start () {
		//Инициализация всех полей
		instance = this;
		// Physics2D layer settings are global, so this clears any layer 0/10 ignore left over from
		// a shield.
		Physics2D.IgnoreLayerCollision(0, 10, false);
		distanceBonusDetect = GetComponentInChildren<DistanceBonusDetect>();
		fireSR = fire.GetComponent<SpriteRenderer>();
		rb = GetComponent<Rigidbody2D>();
		sr = GetComponent<SpriteRenderer>();
		pc = GetComponent<PolygonCollider2D>();
		fuelSlider = GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>();
		particle1 = GameObject.Find("Particle1").GetComponent<ParticleSystem>();
		particle2 = GameObject.Find("Particle2").GetComponent<ParticleSystem>();
		particle3 = GameObject.Find("Particle3").GetComponent<ParticleSystem>();

		particle1.Stop();
		particle2.Stop();
		particle3.Stop();

		// Example: baseForceUp 10, Power level 3 and forceUpMultiplicate 2 give forceUp 16; the
		// Power level also scales forceDown and fuel use.
		forceUp = baseForceUp + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.Power] * forceUpMultiplicate;
		forceDown = baseForceDown + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.Power] * forceDownMultiplicate;
		fuelPerFrame = baseFuelPerFrame + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.Power] * fuelPerFrameMultiplicate; 

		startPos = transform.position;

		// The engine sound plays from here on; thrust changes only its volume, through
		// AudioFadeOutWithTime.
		fireSound.Play();
		startAudioVolume = fireSound.volume;

		rb.isKinematic = false;

		startFuel = baseStartFuel + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.Fuel] * startFuelMultiplicate;
		fuel = startFuel;
		// The slider's maximum is the full tank, so its value maps directly onto fuel.
		fuelSlider.maxValue = fuel;
		fuelSlider.value = fuelSlider.maxValue;

		// Bonus durations in seconds, each taken from its own upgrade level.
		shieldDurationTime = baseShieldTime + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.Shield] * shieldTimeMultiplicate;
		magnetDurationTime = baseMagnetTime + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.Magnet] * magnetTimeMultiplicate;
		coinsX2DurationTime = baseCoinsX2Time + SaveLoadData.instance.data.currentUpgrades[SaveLoadData.Upgrade.CoinsX2] * coinsX2TimeMultiplicate;

		haveShieldBonus = false;
		isShieldBonus = false;
		isMagnetBonus = false;
		isCoinsX2Bonus = false;

		coinsBar = GameObject.Find("CoinsTimerBar").GetComponent<TimerBar>();
		magnetBar = GameObject.Find("MagnetTimerBar").GetComponent<TimerBar>();
		shieldBar = GameObject.Find("ShieldTimerBar").GetComponent<ActivateShieldButton>();
		bonusSpawn = FindObjectOfType<CoinsAndBonusSpawner>();
		// CoinsAndBonusSpawner may be absent from the scene; the shield handlers below use it without
		// this check.
		if(bonusSpawn)
		{
			bonusSpawn.skipBonus = false;
		}
		// In cheat mode there is no gravity and no collider, so the plane neither falls nor
		// touches anything.
		if(GameController.instance.CheatMod)
		{
			rb.gravityScale = 0;
			pc.enabled = false;
		}
	}

	//Обработка действий игрока по полёту
	void FixedUpdate () {
		// After a crash input is ignored and the exhaust is stopped on every step.
		if(!isAlive)
		{
			particle1.Stop();
			particle2.Stop();
			particle3.Stop();
			return;
		}
		// Thrust zone: the first touch or a held mouse button in the lower part of the screen and
		// its right half, or the Up arrow; only touch 0 is checked.
		if((Input.touchCount > 0 && Input.GetTouch(0).position.y < Screen.height*percentInterectableScreen && Input.GetTouch(0).position.x > Screen.width*0.5)
			|| (Input.GetButton("Fire1") && Input.mousePosition.y < Screen.height*percentInterectableScreen && Input.mousePosition.x > Screen.width*0.5)
			|| (Input.GetKey(KeyCode.UpArrow))) 
		{
			// Thrust needs fuel and the Play period; otherwise the down check below still runs.
			if(fuel > 0 && GameController.instance.currentGamePeriod == GameController.GamePeriod.Play)
			{
				// Above decreasePowerWithHeight thrust is scaled by 1 - (y - h)/p. Example: with h
				// 5 and p 10, y 8 gives 0.7 of forceUp; y 15 gives zero, and higher values turn
				// the push negative.
				if(transform.position.y > decreasePowerWithHeight)
				{
					rb.AddForce(Vector2.up*forceUp*(1-(transform.position.y - decreasePowerWithHeight)/decreasePowerWithHeightPower));
				}
				else
				{
					rb.AddForce(Vector2.up*forceUp);
				}
				// Fuel is spent per physics step, not per second, so the drain rate follows the
				// fixed timestep.
				fuel -= fuelPerFrame;
				fuelSlider.value = fuel;
				fire.SetActive(true);
				
				isAudioFadeIn = true;

				// Play is called only on stopped systems; the emission flags below switch the
				// exhaust on and off without restarting it.
				if(!particle1.isPlaying)
				{	
					particle1.Play();
				}
				if(!particle2.isPlaying)
				{	
					particle2.Play();
				}
				if(!particle3.isPlaying)
				{	
					particle3.Play();
				}

				particle1.enableEmission = true;
				particle2.enableEmission = true;
				particle3.enableEmission = true;
			}
			else
			{
				// When thrust is not possible, a down input held at the same time still pushes
				// down.
				if((Input.touchCount > 0 && Input.GetTouch(0).position.y < Screen.height*percentInterectableScreen && Input.GetTouch(0).position.x < Screen.width*0.5)
						|| (Input.GetButton("Fire1") && Input.mousePosition.y < Screen.height*percentInterectableScreen  && Input.mousePosition.x < Screen.width*0.5)
						|| (Input.GetKey(KeyCode.DownArrow))) 
				{
					rb.AddForce(Vector2.down*forceDown);
					
					isAudioFadeIn = false;

					fire.SetActive(false);
					particle1.enableEmission = false;
					particle2.enableEmission = false;
					particle3.enableEmission = false;
				}
				else
				{
					fire.SetActive(false);
					isAudioFadeIn = false;
					particle1.enableEmission = false;
					particle2.enableEmission = false;
					particle3.enableEmission = false;
				}
			}
		}
		else if((Input.touchCount > 0 && Input.GetTouch(0).position.y < Screen.height*percentInterectableScreen && Input.GetTouch(0).position.x < Screen.width*0.5)
			|| (Input.GetButton("Fire1") && Input.mousePosition.y < Screen.height*percentInterectableScreen  && Input.mousePosition.x < Screen.width*0.5)
			|| (Input.GetKey(KeyCode.DownArrow))) 
		{
			rb.AddForce(Vector2.down*forceDown);
			
			isAudioFadeIn = false;

			fire.SetActive(false);
			particle1.enableEmission = false;
			particle2.enableEmission = false;
			particle3.enableEmission = false;
		}
		else
		{
			fire.SetActive(false);
			isAudioFadeIn = false;
			particle1.enableEmission = false;
			particle2.enableEmission = false;
			particle3.enableEmission = false;
		}
	}

	void Update()
	{
		// Runs every frame in every period, so the engine sound keeps fading while paused or in
		// menus.
		AudioFadeOutWithTime();
		if(GameController.instance.currentGamePeriod == GameController.GamePeriod.Play)
		{
			ManageMagnetBonus();
			ManageShieldBonus();
			ManageCoinsX2Bonus();
			// Space starts a stored shield; ActivateShield does nothing when none is held or one
			// is already running.
			if(Input.GetKey(KeyCode.Space))
			{
				ActivateShield();
			}
		}
	}

	private void ManageMagnetBonus()
	{
		if(!isMagnetBonus) return;
		// The bar gets the elapsed seconds, against a maxValue set to the full duration.
		if(Time.time - magnetStartTime < magnetDurationTime)
		{
			magnetBar.ValueChange(Time.time - magnetStartTime);
		}
		else
		{
			// Ending goes through the static event, which EndMagnetHandler, subscribed in
			// OnEnable, answers by clearing the flag and the bar.
			EndMagnetEvent.Invoke();
		}
	}

	private void ManageShieldBonus()
	{
		if(!isShieldBonus) return;
		if(Time.time - shieldStartTime < shieldDurationTime)
		{
			shieldBar.ValueChange(Time.time - shieldStartTime);
		}
		else
		{
			// While an enemy is still detected nearby, expiry is put off by 0.1 s each frame, so
			// the shield does not drop while the plane is inside an obstacle.
			if(distanceBonusDetect.IsEnemyCollided())
			{
				shieldStartTime+=0.1f;
			}
			else
			{
				isShieldBonus = false;
				// Restores layer 0/10 collisions and full opacity, and lets the spawner offer
				// bonuses again.
				Physics2D.IgnoreLayerCollision(0, 10, false);
				shieldBar.Hide();
				sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1f);
				fireSR.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1f);
				bonusSpawn.skipBonus = false;
			}
		}
	}
	public void ActivateShield()
	{
		// Only a held shield that isn't already running starts; a second call while it is active
		// does nothing.
		if(haveShieldBonus && !isShieldBonus)
		{
			// Ignoring collisions between layers 0 and 10 lets the plane pass through obstacles,
			// and an alpha of 0.3 marks the shield visually.
			Physics2D.IgnoreLayerCollision(0, 10, true);
			isShieldBonus = true;
			haveShieldBonus = false;
			shieldStartTime = Time.time;
			shieldBar.maxValue = shieldDurationTime;
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0.3f);
			fireSR.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0.3f);
			MissionsController.instance.AddProgress(MissionsController.MissionType.UseShield, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.UseShieldInRound, 1);
		}
	}
	private void ManageCoinsX2Bonus()
	{
		if(!isCoinsX2Bonus) return;
		// Same timer pattern as the magnet, but expiry is handled here directly rather than
		// through an event.
		if(Time.time - coinsX2StartTime < coinsX2DurationTime)
		{
			coinsBar.ValueChange(Time.time - coinsX2StartTime);
		}
		else
		{
			isCoinsX2Bonus = false;
			coinsBar.Hide();
		}
	}

	//Была нажата кнопка играть
	void StartGameHandler()
	{
		// Takes the body itself, so this handler doesn't depend on Start having set rb.
		rb = gameObject.GetComponent<Rigidbody2D>();
		rb.isKinematic = false;
	}

	//Было нажата кнопка главное меню
	void MainMenuHandler()
	{
		rb.isKinematic = true;
		// startPos is where the plane stood when Start ran.
		transform.position = startPos;
	}

	void DeathHandler()
	{
		rb.isKinematic = true;
		rb.velocity = Vector3.zero;

		// The timed bonuses and their bars are cleared so that none stays visible after the round.
		isMagnetBonus = false;
		isShieldBonus = false;
		isCoinsX2Bonus = false;

		coinsBar.Hide();
		shieldBar.Hide();
		magnetBar.Hide();
	}

	void PauseHandler()
	{
		// The velocity is saved and cleared, because a kinematic body keeps moving by it;
		// ResumeHandler puts it back.
		velocity = rb.velocity;
		rb.isKinematic = true;
		rb.velocity = Vector3.zero;

		if(fireSound.isPlaying)
		{
			fireSound.Pause();
		}

		coinsBar.Hide();
		shieldBar.Hide();
		magnetBar.Hide();

		// ResumeHandler uses this to push the bonus start times forward.
		timePauseStarted = Time.time;
	}
	void ResumeHandler()
	{
		rb.isKinematic = false;
		rb.velocity = velocity;

		if(!fireSound.isPlaying) 
		{
			fireSound.Play();
		}

		// Example: a magnet started at 10 s with a 5 s duration, paused at 12 and resumed at 20,
		// now starts at 18, which still leaves 3 s.
		shieldStartTime += Time.time - timePauseStarted;
		magnetStartTime += Time.time - timePauseStarted;
		coinsX2StartTime += Time.time - timePauseStarted;

		if(isCoinsX2Bonus)
		{
			coinsBar.Show();
		}
		if(isMagnetBonus)
		{
			magnetBar.Show();
		}
		// The shield bar also shows for a shield that is held but not yet used.
		if(isShieldBonus || haveShieldBonus)
		{
			shieldBar.Show();
		}
	}

	private void GetMagnetHandler()
	{
		isMagnetBonus = true;
		// A second magnet pickup restarts the full duration.
		magnetStartTime = Time.time;
		magnetBar.Show();
		magnetBar.maxValue = magnetDurationTime;
	}
	private void EndMagnetHandler()
	{
		isMagnetBonus = false;
		magnetBar.Hide();
	}

	//Плавное затухание звука звука работы самолёта
	private void AudioFadeOutWithTime()
	{
		if(isAudioFadeIn)
		{
			// The volume changes by a fixed step each frame, so fade length depends on frame rate.
			// Example: volume 0.5 with audioFadeOutTime 0.05 reaches zero in 10 frames.
			if(fireSound.volume < startAudioVolume)
			{
				fireSound.volume+=audioFadeInTime;
			}
		}
		else
		{
			if(fireSound.volume > 0)
			{
				fireSound.volume-=audioFadeOutTime;
			}
			else
			{
				fireSound.volume = 0;
			}
		}
	}
	void OnDisable()
	{
		GameController.StartGameEvent -= StartGameHandler;
		GameController.MainMenuEvent -= MainMenuHandler;
		GameController.DeathEvent -= DeathHandler;

		GameController.PauseEvent -= PauseHandler;
		GameController.ResumeEvent -= ResumeHandler;
		GetMagnetEvent -= GetMagnetHandler;
		EndMagnetEvent -= EndMagnetHandler;
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		//если попали в самолет или пол, когда включен щит
		if(isShieldBonus && col.gameObject.layer==10)
		{
			countCollideObject++;
		}
		else
		{
			if(col.gameObject.layer == 10)
			{
				// Dissipation is looked up on the hit object first, then on its parent.
				Dissipation dissipation = col.gameObject.GetComponent<Dissipation>();
				if(!dissipation)
				{
					dissipation = col.transform.parent.gameObject.GetComponent<Dissipation>();
				}
				// Each side dissipates toward the other.
				dissipation.StartDissipation(gameObject);
				GetComponent<Dissipation>().StartDissipation(dissipation.gameObject);
				distanceBonusDetect.gameObject.SetActive(false);
				// The plane's own listener is switched off, so the main camera's takes over.
				Camera.main.GetComponent<AudioListener>().enabled = true;
				GetComponent<AudioListener>().enabled = false;
				isAlive = false;
				rb.velocity = Vector3.zero;
				Instantiate(boomObject, col.contacts[0].point, Quaternion.identity);
				pc.enabled = false;
				if(col.gameObject.CompareTag("BigAirplane"))
				{
					MissionsController.instance.AddProgress(MissionsController.MissionType.BumpBigAirplane, 1);
				}
				// A crash ends the round: the disabled collider can no longer reach the ground.
				GameController.instance.CallDeathEvent();
			}
		}
	}
	//если схватили что-то
	void OnTriggerEnter2D(Collider2D col)
	{
		// Pickups are told apart by tag.
		if(col.gameObject.tag == "Fuel")
		{
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickFuel, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickFuelInRound, 1);
			//Добавляем один бак топлива
			fuel = Mathf.Clamp(fuel + fuelFromJerrican*startFuel, 0, startFuel);
			fuelSlider.value = fuel;
			fuelSound.Play();
			Destroy(col.gameObject);
		}
		else if(col.gameObject.tag == "Coin")
		{
			int coinsValue = col.GetComponent<CoinController>().value;
			coinSound.Play();
			col.gameObject.GetComponent<Animator>().Play("FadeOut");
			// The coin value doubles while coins x2 is active.
			if(!isCoinsX2Bonus)
			{
				PickCoinsEvent(coinsValue);
			}
			else 
			{
				PickCoinsEvent(coinsValue*2);
			}
			if(isMagnetBonus)
			{
				MissionsController.instance.AddProgress(MissionsController.MissionType.PickCoinsWithMagnet, 1);
			}
		}
		else if(col.gameObject.tag == "Ground")
		{
			// Ground is a trigger, so touching it ends the round directly, with or without a
			// shield.
			GameController.instance.CallDeathEvent();
		}
		else if(col.gameObject.tag == "Magnet")
		{
			// The magnet starts through the static event; GetMagnetHandler sets the flag, the
			// start time and the bar.
			GetMagnetEvent();
			bonusSound.Play();
			col.gameObject.GetComponent<Animator>().Play("FadeOut");
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickPowerups, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickPowerupsInRound, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickMagnets, 1);
		}
		else if(col.gameObject.tag == "CoinsX2")
		{
			isCoinsX2Bonus = true;
			// Another x2 pickup restarts the full duration.
			coinsX2StartTime = Time.time;
			coinsBar.Show();
			coinsBar.maxValue = coinsX2DurationTime;
			bonusSound.Play();
			col.gameObject.GetComponent<Animator>().Play("FadeOut");
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickPowerups, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickPowerupsInRound, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickCoinsX2, 1);
		}
		else if(col.gameObject.tag == "Shield")
		{
			// The shield is only stored here and started by ActivateShield; while it is held or
			// running, skipBonus is set on the spawner.
			haveShieldBonus = true;
			bonusSpawn.skipBonus = true;
			shieldBar.Show();
			bonusSound.Play();
			col.gameObject.GetComponent<Animator>().Play("FadeOut");
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickPowerups, 1);
			MissionsController.instance.AddProgress(MissionsController.MissionType.PickPowerupsInRound, 1);
			// The pickup object is destroyed here only when ShowShieldHelp returns true; otherwise
			// only its FadeOut animation plays.
			if(GameController.instance.ShowShieldHelp())
			{
				Destroy(col.gameObject);
			}
		}
	}
	public void DeactiveAnimator()
	{
		GetComponent<Animator>().enabled = false;
	}
}
