/*
 * Runs one stick-figure runner. Update moves it right each frame, and for the local player
 * (MainPlayer) it reads touches and, in multiplayer, sends state to the opponent through
 * GameSparks RT. A copy with MainPlayer false is driven instead by trigger tags and HitRT.
 * Collisions restore the grounded state and reset the jump bookkeeping. Die closes the local run:
 * it updates the rating counter, saved score, achievements and server events, then frees the body
 * to fall. StartRunning must be called first, because Dead begins true and Update returns until
 * then.
 */
using System.Collections;
using System.Collections.Generic;
using GameSparks.RT;
using UnityEngine;

public class StickManController : MonoBehaviour
{
	/// <summary>
	/// Force added during the current jump. It is capped by MaxcumulativeForce and reset to 0 on
	/// landing.
	/// </summary>
	private float cumulativeForce;

	private Animator anim;

	public Rigidbody2D rBody;

	public GameObject Head;

	private bool FinishJump;

	public HingeJoint2D[] joints;

	public Rigidbody2D Body;

	private bool onBox;

	private bool JumpAnimPlayed;

	private bool Sliding;

	private AudioSource Sounds;

	public AudioClip[] BodySounds;

	public bool MainPlayer;

	public GameObject leftWall;

	private bool DoubleJump;

	public bool HasDoubleJump;

	public bool HasFastLanding;

	public float JumpForce = 1f;

	public float MaxcumulativeForce = 500f;

	private bool Grounded = true;

	/// <summary>
	/// Starts true, so both Update and Die do nothing until StartRunning clears it.
	/// </summary>
	private bool Dead = true;

	/// <summary>
	/// Countdown to the next position sync. It starts at 1, so the first send comes about one
	/// second after running starts and later ones every 0.35 s.
	/// </summary>
	private float Timer = 1f;

	private void Awake()
	{
		if (MainPlayer)
		{
			CameraFollow.target = gameObject;
			CameraFollow.ChangeTarget = false;
		}
	}

	private void Start()
	{
		anim = GetComponent<Animator>();
		rBody = GetComponent<Rigidbody2D>();
		Sounds = GetComponent<AudioSource>();
		anim.Play("Idle");
	}

	public void StartRunning()
	{
		Dead = false;
		anim.Play("Run");
	}

	private void Update()
	{
		if (Dead)
		{
			return;
		}
		// Only the local player syncs. Opcode 1 carries the position under key 1 and the velocity
		// under key 2, sent unreliably so a lost packet is replaced by the next one.
		if (RunManager.instance.Multiplayer && MainPlayer)
		{
			if (Timer > 0f)
			{
				Timer -= Time.deltaTime;
			}
			else
			{
				RTData rTData = new RTData();
				rTData.SetVector3(1u, transform.position);
				rTData.SetVector3(2u, rBody.velocity);
				RunManager.instance.GetComponent<MatchManager>().gameSparksRTUnity.SendData(1, GameSparksRT.DeliveryIntent.UNRELIABLE, rTData, RunManager.instance.GetComponent<MatchManager>().SecondPlayer.PeerID);
				Timer = 0.35f;
			}
		}
		// Plays Flip once, when the jump starts to fall. JumpAnimPlayed is cleared again by Jump
		// and by landing on ground.
		if (!Grounded && !JumpAnimPlayed && GetComponent<Rigidbody2D>().velocity.y < 0f)
		{
			JumpAnimPlayed = true;
			anim.Play("Flip");
		}
		Logic();
	}

	public void Jump()
	{
		// Applies the whole cap in a single push. The touch path instead builds up force frame by
		// frame.
		rBody.AddForce(Vector2.up * MaxcumulativeForce);
		Grounded = false;
		JumpAnimPlayed = false;
		anim.Play("Jump");
	}

	public void SlideDown(Vector3 Pos)
	{
		Grounded = true;
		Sliding = true;
		rBody.velocity = Vector2.zero;
		transform.position = Pos;
		anim.Play("Slide");
		Sounds.clip = BodySounds[3];
		Sounds.Play();
	}

	public void SlideUp(Vector3 Pos)
	{
		Sliding = false;
		transform.position = Pos;
		anim.Play("Run");
	}

	private void Logic()
	{
		// The distance per frame is 6 × deltaTime × Speed. For example, Speed 1.5 at a 0.02 s
		// frame moves 0.18 units.
		transform.Translate(6f * Time.deltaTime * RunManager.Speed * (Dead ? 0f : 1f), 0f, 0f);
		if (MainPlayer)
		{
			if (Input.touchCount > 0)
			{
				// Only the newest touch counts. Its screen half picks the action: on a 1080-wide
				// screen, x = 539 is the left (jump) side.
				Touch touch = Input.touches[Input.touchCount - 1];
				int side = touch.position.x < Screen.width / 2 ? 0 : 1;
				if (side == 0)
				{
					if (touch.phase == TouchPhase.Began)
					{
						if (Grounded)
						{
							FinishJump = false;
							Grounded = false;
							Sounds.clip = BodySounds[0];
							Sounds.Play();
							anim.Play("Jump");
							// Each jump taken from a crate adds to the combo. Landing on ground
							// turns it into MaxCompo if it is larger.
							if (onBox)
							{
								RunManager.CurrentCompo++;
							}
							// A tap adds half of JumpForce. Each later frame the finger stays down
							// adds a full JumpForce until the cap is reached or the finger lifts.
							// With the defaults (JumpForce 1, cap 500), that is 0.5 and then 1 per
							// frame.
							cumulativeForce += JumpForce * 0.5f;
							rBody.AddForce(Vector2.up * JumpForce * 0.5f);
							if (RunManager.instance.Multiplayer)
							{
								RunManager.instance.GetComponent<MatchManager>().gameSparksRTUnity.SendData(100, GameSparksRT.DeliveryIntent.UNRELIABLE, new RTData(), RunManager.instance.GetComponent<MatchManager>().SecondPlayer.PeerID);
							}
						}
						else if (HasDoubleJump && GetComponent<Rigidbody2D>().velocity.y > 0.1f && !DoubleJump)
						{
							FinishJump = false;
							Grounded = false;
							DoubleJump = true;
							Sounds.clip = BodySounds[0];
							Sounds.Play();
							JumpAnimPlayed = true;
							anim.Play("Flip");
							// The double jump adds no force at once. Setting the counter to half
							// the cap lets a held finger add up to another half cap. It is allowed
							// only while rising faster than 0.1.
							cumulativeForce = MaxcumulativeForce / 2f;
						}
					}
					else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						if (!Grounded)
						{
							// Ends force build-up for this jump. A new touch in the air does not
							// clear it, so only the next grounded jump resumes holding.
							FinishJump = true;
						}
					}
					else if (!FinishJump && cumulativeForce < MaxcumulativeForce)
					{
						cumulativeForce += JumpForce;
						rBody.AddForce(Vector2.up * JumpForce);
					}
				}
				else if (side == 1)
				{
					if (touch.phase == TouchPhase.Began)
					{
						if (Grounded)
						{
							// In multiplayer, opcodes 200 and 201 send the position when a slide
							// starts and ends.
							Sliding = true;
							anim.Play("Slide");
							if (RunManager.instance.Multiplayer)
							{
								RTData rTData = new RTData();
								rTData.SetVector3(1u, transform.position);
								RunManager.instance.GetComponent<MatchManager>().gameSparksRTUnity.SendData(200, GameSparksRT.DeliveryIntent.UNRELIABLE, rTData, RunManager.instance.GetComponent<MatchManager>().SecondPlayer.PeerID);
							}
						}
					}
					else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						if (Sliding)
						{
							Sliding = false;
							anim.Play("Run");
							if (RunManager.instance.Multiplayer)
							{
								RTData rTData = new RTData();
								rTData.SetVector3(1u, transform.position);
								RunManager.instance.GetComponent<MatchManager>().gameSparksRTUnity.SendData(201, GameSparksRT.DeliveryIntent.UNRELIABLE, rTData, RunManager.instance.GetComponent<MatchManager>().SecondPlayer.PeerID);
							}
						}
					}
					else if (HasFastLanding && GetComponent<Rigidbody2D>().velocity.y < 0f && GetComponent<Rigidbody2D>().velocity.y > -600f)
					{
						// Adds 600 downward each frame while falling and the vertical speed is
						// still above -600.
						rBody.AddForce(Vector2.down * 600f);
					}
				}
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// The local player ignores triggers. The tags Stand, Slide and Jump replay the opponent's
		// actions on the remote copy.
		if (MainPlayer)
		{
			return;
		}
		switch (coll.gameObject.tag)
		{
		case "Stand":
			SlideUp(transform.position);
			break;
		case "Slide":
			SlideDown(transform.position);
			break;
		case "Jump":
			Jump();
			break;
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "ground")
		{
			Grounded = true;
			DoubleJump = false;
			cumulativeForce = 0f;
			rBody.gravityScale = 4f;
			// The integer overload excludes the upper bound, so this picks clip 1 or 2.
			Sounds.clip = BodySounds[Random.Range(1, 3)];
			Sounds.Play();
			onBox = false;
			if (!Dead)
			{
				anim.Play("Run");
				JumpAnimPlayed = false;
			}
			if (RunManager.CurrentCompo > RunManager.MaxCompo)
			{
				RunManager.MaxCompo = RunManager.CurrentCompo;
			}
			RunManager.CurrentCompo = 0;
		}
		if (coll.gameObject.tag == "crate")
		{
			Grounded = true;
			cumulativeForce = 0f;
			rBody.gravityScale = 4f;
			onBox = true;
			Sounds.clip = BodySounds[1];
			Sounds.Play();
			if (!Dead)
			{
				anim.Play("Run");
				// Marked as played so that walking off the crate does not trigger Flip. DoubleJump
				// is not reset on crates.
				JumpAnimPlayed = true;
			}
		}
		if (coll.gameObject.tag == "spike")
		{
			Die();
		}
		if (coll.gameObject.tag == "Danger")
		{
			Die();
		}
	}

	private IEnumerator ShowRatePanel()
	{
		yield return new WaitForSeconds(2.5f);
		BaseSceneManager.instance.RatePanel.SetActive(true);
	}

	public void Die()
	{
		if (Dead)
		{
			return;
		}
		// The remote opponent's death stops here. The rate counter, score, rewards and camera
		// changes apply only to the local player.
		if (!MainPlayer)
		{
			return;
		}
		// The rating counter starts at 1 and grows by one per death until it reaches 10. From then
		// on, every death opens the rate panel after 2.5 s. A stored -1 stops both.
		if (PlayerPrefs.HasKey("rate"))
		{
			if (PlayerPrefs.GetInt("rate") != -1)
			{
				if (PlayerPrefs.GetInt("rate") == 10)
				{
					StartCoroutine(ShowRatePanel());
				}
				else
				{
					PlayerPrefs.SetInt("rate", PlayerPrefs.GetInt("rate") + 1);
				}
			}
		}
		else
		{
			PlayerPrefs.SetInt("rate", 1);
		}
		RunManager.StartSpeed = RunManager.Speed;
		Revive.Pos = transform.localPosition;
		if (!RunManager.instance.Multiplayer)
		{
			CameraFollow.LeftBoundPos = CamAspect.GetLeftBound() - GroundScroll.BGxSize * 8f;
			CameraFollow.RightBoundPos = CamAspect.GetLeftBound() + GroundScroll.BGxSize * 8f;
		}
		if (RunManager.instance.Multiplayer)
		{
			RTData rTData = RTData.Get();
			rTData.SetInt(1u, (int)RunManager.Score);
			rTData.SetVector3(2u, transform.position);
			RunManager.instance.GetComponent<MatchManager>().Me.ScoreText.text = ((int)RunManager.Score).ToString();
			RunManager.instance.GetComponent<MatchManager>().Me.died = true;
			RunManager.instance.GetComponent<MatchManager>().Me.Score = RunManager.Score;
			RunManager.instance.GetComponent<MatchManager>().gameSparksRTUnity.SendData(99, GameSparksRT.DeliveryIntent.RELIABLE, rTData, RunManager.instance.GetComponent<MatchManager>().SecondPlayer.PeerID);
			// The winner is shown once both players have died. If only the local player has died,
			// the camera switches to the opponent.
			if (RunManager.instance.GetComponent<MatchManager>().Player1.died && RunManager.instance.GetComponent<MatchManager>().Player2.died)
			{
				RunManager.instance.GetComponent<MatchManager>().ShowWinner();
			}
			else if (!RunManager.instance.GetComponent<MatchManager>().SecondPlayer.died)
			{
				CameraFollow.ChangeTarget = true;
			}
		}
		if (RunManager.Score < 500f)
		{
			AchievementManager.UnlockAchievement("ach_loser");
		}
		if (RunManager.Coins >= 150)
		{
			AchievementManager.UnlockAchievement("ach_gold_digger");
		}
		if (RunManager.Coins == 0)
		{
			AchievementManager.UnlockAchievement("ach_satisfied");
		}
		if (RunManager.Score > BaseSceneManager.Score)
		{
			BaseSceneManager.Score = Mathf.FloorToInt(RunManager.Score);
			SceneAnalytics.PostHighScore(RunManager.Score);
		}
		if (RunManager.Score >= 25000f)
		{
			AchievementManager.UnlockAchievement("ach_professional");
		}
		// Level is read before and after adding this run to TotalScore. A higher value afterwards
		// triggers the level-up notice.
		int level = BaseSceneManager.Level;
		BaseSceneManager.TotalScore += Mathf.FloorToInt(RunManager.Score);
		if (BaseSceneManager.Level > level)
		{
			BaseSceneManager.instance.NewLevelNotification();
			SceneAnalytics.LevelUp(BaseSceneManager.Level);
		}
		BaseSceneManager.Coins += RunManager.Coins;
		new GameSparks.Api.Requests.LogEventRequest().SetDurable(true).SetEventKey("XpCoins").SetEventAttribute("CNS", RunManager.ServerCoins)
			.SetEventAttribute("XP", (int)RunManager.ServerXP)
			.Send(delegate(GameSparks.Api.Responses.LogEventResponse response)
			{
				if (!response.HasErrors)
				{
					GameSparksLogic.Instance.RefreshPlayerData();
				}
			});
		// The leaderboard score is ServerXP / 3, truncated; 3000 XP posts 1000.
		new GameSparks.Api.Requests.LogEventRequest().SetEventKey("PostLBScore").SetEventAttribute("score", (int)(RunManager.ServerXP / 3f))
			.SetDurable(true)
			.Send(delegate
			{
			});
		RunManager.instance.Failed();
		CameraFollow.target = Head;
		// Removing the constraints, turning off the Animator and making Body dynamic lets the
		// figure fall as physics bodies. Dead is set here, after the bookkeeping above.
		rBody.constraints = RigidbodyConstraints2D.None;
		if (!RunManager.instance.Multiplayer)
		{
			RunManager.instance.ChangeSpeed(0f);
		}
		anim.enabled = false;
		Dead = true;
		Body.bodyType = RigidbodyType2D.Dynamic;
	}

	public void Break(GameObject g, Vector3 Direction)
	{
		HingeJoint2D component = g.GetComponent<HingeJoint2D>();
		if (component != null)
		{
			// Zero break force and torque make the hinge give way under the push that follows.
			component.breakForce = 0f;
			component.breakTorque = 0f;
		}
		// The push scales with Speed, with a minimum of 1: Speed 0.5 gives 450, Speed 2 gives 900.
		g.GetComponent<Rigidbody2D>().AddForce(Direction * 450f * ((RunManager.Speed < 1f) ? 1f : RunManager.Speed));
		Die();
	}

	public void Hit(GameObject g, Vector3 Direction)
	{
		g.GetComponent<Rigidbody2D>().AddForce(Direction * 950f * ((RunManager.Speed < 1f) ? 1f : RunManager.Speed));
	}

	/// <summary>
	/// Gives the same ragdoll result as Die, but skips score, rewards and messages. It pushes Body
	/// up and to the left with a force of 1900 per axis.
	/// </summary>
	public void HitRT()
	{
		rBody.constraints = RigidbodyConstraints2D.None;
		anim.enabled = false;
		Dead = true;
		Body.bodyType = RigidbodyType2D.Dynamic;
		Body.AddForce(new Vector3(-1f, 1f) * 950f * 2f);
	}
}
