/*
 * Takes one enemy from spawn to removal. It walks toward the mirrored x, and a positive addForce
 * inside a "Charge" trigger shows a crash pose for 60 steps before a random impulse launches it. A
 * hit from another enemy knocks a walking enemy straight into rolling. Rolling adds score to Main,
 * then fades and, for charged launches, plays particles before Dead destroys the child sprites.
 * Main and both CSV tables are static and are loaded by the first Awake.
 */
using UnityEngine;
using System;

public class Enemy : MonoBehaviourExt
{
	/// <summary>
	/// The walk, crash and roll poses are child objects, all hidden here, and each state turns on
	/// only the one it needs.
	/// </summary>
	protected void Awake()
	{
		base.Awake();
		gameObjectWalk = new GameObjectExt(gameObjectExt.FindChildGameObject("walk"));
		gameObjectWalk.SetActive(false);
		gameObjectCrash = new GameObjectExt(gameObjectExt.FindChildGameObject("crash"));
		gameObjectCrash.SetActive(false);
		gameObjectRoll = new GameObjectExt(gameObjectExt.FindChildGameObject("roll"));
		gameObjectRoll.SetActive(false);

		if (mMain == null)
		{
			mMain = GameObject.Find("Manager").GetComponent<Main>();
		}

		if (mMasterCsv == null)
		{
			mMasterCsv = new CsvLoader("enemy_master");
		}
		if (mAchievementCsv == null)
		{
			mAchievementCsv = new CsvLoader("achievement");
        }
		// Passing false keeps the local transform rather than the world one, and the 1.8 scale is
		// set afterwards.
		transform.SetParent(GameObject.Find("EnemyParent").transform, false);
        transform.localScale = new Vector3(1.8f, 1.8f, 1f);
    }

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	public void SetSpawnPoint(GameObject go)
	{
		spawnpoint = go;
		TaskExcutor.AddTask(move);

		if (spawnpoint.transform.position.x < 0)
		{
			gameObjectWalk.mSpriteRenderer.flipX = true;
		}
	}

	/// <summary>
	/// Walks toward the x mirrored across zero, so spawn x -9 gives goal 9, at a random 0.04 to
	/// 0.08 per step. It advances only while the walk Animator is enabled, so
	/// AnimationEnable(false) freezes it. Reaching the goal calls Dead.
	/// </summary>
	private bool move(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			goal = -spawnpoint.transform.position.x;
			speed = UnityEngine.Random.Range(0.04f, 0.08f);
			gameObjectExt.transformExt.SetPosition(spawnpoint.transform.position);
			gameObjectWalk.SetActive(true);
		}

		Animator animator = gameObjectWalk.master.GetComponent<Animator>();
		if(animator.enabled && gameObjectExt.transformExt.LinearToX(goal, speed))
		{
			Dead();
			return false;
		}
		return true;
	}

	public void SetName(string prefab)
	{
		mName = prefab;
	}

	public string GetName()
	{
		return mName;
	}

	public void AnimationEnable(bool flag)
	{
		if (gameObjectWalk.master == null)
		{
			return;
		}
		var animator = gameObjectWalk.master.GetComponent<Animator>();
		animator.enabled = flag;
	}

	/// <summary>
	/// Jumps straight to the roll pose with the walk animation frozen, and draws a reward for a
	/// rare enemy. TaskClear drops the walk task.
	/// </summary>
	public void switchRollObject()
	{
		AnimationEnable(false);
		gameObjectWalk.SetActive(false);
		gameObjectCrash.SetActive(false);
		gameObjectRoll.SetActive(true);
		if (enemyType == EnemyType.RAREITEM)
        {
			effectReraAppeal.SetActive(false);
			effectReraAppeal.SetActive(false);
			Debug.Log("hit");
			// Integer Random.Range excludes its upper bound and gives 1 to 100, so
			// AchievementPercent 30 is a 30-in-100 chance of a random achievement_id row.
			// Otherwise movieItem is stored.
			if (UnityEngine.Random.Range(1, 101) <= Main.Instance.AchievementPercent)
			{
				rareItem = mAchievementCsv.GetData<int>(UnityEngine.Random.Range(0, mAchievementCsv.Count()), "achievement_id");
			}
			else
			{
				rareItem = movieItem;
			}
        }
		SoundManager.Instance.SEStart(SoundManager.SEID.Collision2);
		TaskClear();
	}

	/// <summary>
	/// Runs on fixed update. Step 0 shows the crash pose and resets and redraws the reward. At step
	/// 60 the roll pose replaces the crash pose and the impulse is applied.
	/// </summary>
	private bool taskAddForce(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			gameObjectWalk.SetActive(false);
			gameObjectCrash.SetActive(true);
			if (gameObject.transform.position.x < 0)
			{
				gameObjectCrash.mSpriteRenderer.flipX = true;
			}
			rareItem = 0;
			if (enemyType == EnemyType.RAREITEM)
			{
				effectReraAppeal.SetActive(false);
				Debug.Log("hit");
				if (UnityEngine.Random.Range(1, 101) <= Main.Instance.AchievementPercent)
				{
					rareItem = mAchievementCsv.GetData<int>(UnityEngine.Random.Range(0, mAchievementCsv.Count()), "achievement_id");
				}
				else
				{
					rareItem = movieItem;
				}
			}

		}

		if (param.mProceedCount >= 60)
		{
			gameObjectCrash.SetActive(false);
			gameObjectRoll.SetActive(true);
			SoundManager.Instance.SEStart(SoundManager.SEID.Collision3);
			// For power 150, mPower is 1.5, which gives a horizontal push of 30 to 39 plus 1.5 and
			// a vertical push of 6 to 12. Left of x = 0, the range and the extra 1.5 both turn
			// negative through Math.Sign.
			float minForce = mPower * 20;
			float maxForce = mPower * 26;
			float minForceV = mPower * 4;
			float maxForceV = mPower * 8;
			if (gameObject.transform.position.x < 0)
			{
				minForce = -minForce;
                maxForce = -maxForce;

            }
			// The body must stop being kinematic before the force and torque can move it.
			gameObjectExt.mRigidbody2d.isKinematic = false;
			gameObjectExt.mRigidbody2d.AddForce(
				new Vector2(
					UnityEngine.Random.Range(minForce, maxForce) + mPower * Math.Sign(minForce),
					UnityEngine.Random.Range(minForceV, maxForceV)), ForceMode2D.Impulse);
			gameObjectExt.mRigidbody2d.AddTorque(UnityEngine.Random.Range(-10f, 20f));
			TaskExcutor.AddTask(rolling);

			return false;
        }
		return true;
	}

	public int GetRareItem()
	{
		return rareItem;
	}

	/// <summary>
	/// Step 0 reads score_direct for this enemy's name and passes it as the fallback argument of
	/// the shared "score" lookup. The result is added to Main and shown as floating text at the
	/// enemy.
	/// </summary>
	private bool rolling(TaskParam param)
	{
		if(param.mProceedCount == 0)
		{
            start_disappear = false;
			tarColor = gameObjectRoll.GetColor();
			tarColor.a = 0;

			int score = mMasterCsv.FindGetDataFromKey<int>("name", mName, "score_direct");
			int settingScore = (int)param.mShared.GetValue("score", score);

            mMain.AddScore(this, settingScore);

			mScoreText = Util.CreateInstance("TextScore").master.GetComponent<Score>();
			mScoreText.SetText("" + settingScore);
			mScoreText.SetPos(gameObject.transform.position.x, gameObject.transform.position.y);
		}

		// After mLifeTime steps the enemy switches to the "Enemy" layer once and fades. It
		// finishes only when the fade and the score text's task are both done. mPower stays 0
		// unless addForce ran, so enemies launched only by collisions skip the particles.
		if(param.mProceedCount >= mLifeTime)
		{
			if (start_disappear == false)
			{
				gameObject.layer = LayerMask.NameToLayer("Enemy");
				start_disappear = true;
			}
			if(gameObjectRoll.LinearColorTo(ref tarColor, 0.05f) == true && mScoreText.isTaskEnd() == true)
			{
				gameObjectRoll.SetActive(false);
				if(mPower > 0)
				{
					TaskExcutor.AddTask(DeadAnimation);
				}
				else
				{
					Dead();
				}
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Spawns particles under the roll object, tilted -90 on x, and calls Dead once they report
	/// stopped.
	/// </summary>
	private bool DeadAnimation(TaskParam param)
	{
		if(param.mProceedCount == 0)
        {
			gameObjectParticle = Util.CreateInstance("EnemyParticle", gameObjectRoll.master);
			gameObjectParticle.transformExt.SetLocalEulerAngleX(-90);
			particle = gameObjectParticle.master.GetComponent<ParticleSystem>();
			particle.Play();
        }
		if(particle.isStopped)
        {
			Dead();
			return false;
        }		

		return true;
	}

	/// <summary>
	/// Any type other than NORMAL clears the static isReraCharActive flag that all enemies share.
	/// Afterwards isDead returns true and this enemy's tasks are cleared.
	/// </summary>
	private void Dead()
	{
		if(enemyType != EnemyType.NORMAL)
        {
			isReraCharActive = false;
        }
		gameObjectWalk.Destory();
		gameObjectRoll.Destory();
		gameObjectCrash.Destory();
		if(gameObjectParticle != null)
        {
			gameObjectParticle.master.GetComponent<ParticleSystem>().Stop();
			gameObjectParticle.Destory();
        }
		
		if(mScoreText != null)
		{
			mScoreText = null;
		}

		TaskClear();
		dead = true;
	}

	public bool isDead()
	{
		return dead;
	}

    public float GetPower()
    {
        return mPower;
    }

	/// <summary>
	/// Ignored outside the Charge trigger or for a power of 0 or below. A power of 250 becomes
	/// mPower 2.5.
	/// </summary>
	public void addForce(int power)
	{
		if (inCharge == false)
		{
			return;
		}

		if (power <= 0)
		{
			return;
		}

		mPower = (float)power / 100;
		TaskClear();
		TaskExcutor.AddTaskToFixedUpdate(taskAddForce);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Charge")
		{
			inCharge = true;
		}
		else if (other.gameObject.tag == "PlayGround")
        {
            //画面内の物体と衝突した場合にエフェクトを再生処理
			if(!(this.isRolling()))
            {
				return;
            }

			// Only rolling enemies reach this point. Random.Range(0, 2) returns 0 or 1, so each
			// hit effect has equal odds.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				GameObjectExt hitEffect = Util.CreateInstance("Effect/Hit1");
				hitEffect.transform.SetParent(gameObject.transform.parent);
				hitEffect.transformExt.SetPosition(gameObjectExt.transform.position);
				hitEffect.transformExt.SetPositionZ(0);
				hitEffect.transformExt.SetLocalScale(new Vector3(2, 2, 1));
			}
			else
			{
                GameObjectExt hitEffect = Util.CreateInstance("Effect/Hit2");
				hitEffect.transform.SetParent(gameObject.transform.parent);
				hitEffect.transformExt.SetPosition(gameObjectExt.transform.position);
				hitEffect.transformExt.SetPositionZ(0);
				hitEffect.transformExt.SetLocalScale(new Vector3(2, 2, 1));
			}
			SoundManager.Instance.SEStart(SoundManager.SEID.Collision2);
		}
	}

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Charge")
        {
            inCharge = false;
        }
    }

    /// <summary>
    /// A still-walking enemy hit by another enemy switches to rolling and is pushed according to
    /// that enemy's current speed.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "Enemy")
        {
			return;
        }
		//画面内の物体と衝突した場合にエフェクトを再生処理
		if (UnityEngine.Random.Range(0,2) == 0)
		{
			GameObjectExt hitEffect = Util.CreateInstance("Effect/Hit1");
			hitEffect.transform.SetParent(gameObject.transform.parent);
			hitEffect.transformExt.SetPosition(gameObjectExt.transform.position);
			hitEffect.transformExt.SetPositionZ(0);
			hitEffect.transformExt.SetLocalScale(new Vector3(2, 2, 1));
		} else
		{
			GameObjectExt hitEffect = Util.CreateInstance("Effect/Hit2");
			hitEffect.transform.SetParent(gameObject.transform.parent);
			hitEffect.transformExt.SetPosition(gameObjectExt.transform.position);
			hitEffect.transformExt.SetPositionZ(0);
			hitEffect.transformExt.SetLocalScale(new Vector3(2, 2, 1));
		}

		if ( gameObjectWalk.isActive() )
		{
			switchRollObject();
			var otherEnemy = col.gameObject.GetComponent<Enemy>();
			if ( otherEnemy == null )
			{
				return;
			}

			addForceFromOtherObject(otherEnemy.gameObjectExt.mRigidbody2d.velocity.magnitude);
		}
	}

	/// <summary>
	/// The x impulse is a random 1 to 3, negated left of x = 0. The y impulse scales with the other
	/// enemy's speed, so speed 5 gives 5 to 7.
	/// </summary>
	private void addForceFromOtherObject(float power)
	{
		float minForce = power * 1;
		float maxForce = minForce + 2;
		float maxForceV = UnityEngine.Random.Range(1f, 3f);

		SoundManager.Instance.SEStart(SoundManager.SEID.Collision1);
		if ( gameObjectRoll.master.transform.position.x < 0)
		{
			maxForceV = -maxForceV;
		}
		gameObjectExt.mRigidbody2d.isKinematic = false;

		gameObjectExt.mRigidbody2d.AddForce(new Vector2(
					maxForceV,
					UnityEngine.Random.Range(minForce, maxForce)),
				ForceMode2D.Impulse);

		gameObjectExt.mRigidbody2d.AddTorque(UnityEngine.Random.Range(-10f, 20f));

		TaskClear();

		TaskExcutor.AddTask(rolling);
	}

	public bool isRolling()
    {
        if (gameObjectRoll == null || gameObjectRoll.isActive() == false)
        {
			return false;
		}
		return true;
	}

	public bool isInCharge()
	{
		return inCharge;
	}

	public static bool isReraCharActive = false;

	private UnityEngine.GameObject spawnpoint;
	private GameObjectExt gameObjectWalk;
	private GameObjectExt gameObjectCrash;
	private GameObjectExt gameObjectRoll;
	private GameObjectExt gameObjectParticle;

	[SerializeField]
    private GameObject effectReraAppeal = null;

	private Score mScoreText = null;

	private string mName;

	private static Main mMain;
	private static CsvLoader mMasterCsv;
	private static CsvLoader mAchievementCsv;
	public EnemyType enemyType;

	private Transform parent;
	private float goal;
	private float speed;
	private int rareItem;
	private bool start_disappear;
	private Color tarColor;

	private ParticleSystem particle;
	private bool dead;

	private float mPower;
    private bool inCharge = false;
    private int mLifeTime = 200;
    /// <summary>
    /// rareItem holds 0 for no reward, an achievement_id, or this value when the achievement draw
    /// fails.
    /// </summary>
    public const int movieItem = 999999;
}
