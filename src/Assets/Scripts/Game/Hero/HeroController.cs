/*
 * Drives the hero's animator flags and movement tweens, rotates random speech lines, and computes
 * critical chance and attack damage from GameDataManager state. heroAnimation and
 * ActiveHeroAnimator apply the same Run/Attack/Finish/Idle rule. When the hero model is swapped,
 * InActiveHeroAnimator and ActiveHeroAnimator share runState and finishState so the new model
 * resumes the old pose. Callers roll heroCriticalCalculate first and pass its result into
 * heroAttackCalculate.
 */
using UnityEngine;

public class HeroController : MonoBehaviour
{
	/// <summary>
	/// Upper bound for the random speech number drawn in SetHeroSpeech.
	/// </summary>
	private const int ONELINER_TOTAL = 94;

	public static HeroController instance;

	public Animator animator;
	public GameObject[] objHero;
	public UILabel heroSpeech;

	private bool runState;
	private bool finishState;
	private int speechIndex;
	private float speechChangeTime;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	

	/// <summary>
	/// run chooses Run or Attack, or Finish instead of Attack when finish is true. isRun 1 tweens
	/// 0.95 units right over 3s, or 2.2s while _itemSpeedTime is positive. isRun 2 jumps there at
	/// once, and other values leave the position alone. finish is kept for ActiveHeroAnimator.
	/// </summary>
	public void heroAnimation(bool run, int isRun = 1, bool init = false, bool finish = false)
	{
		finishState = finish;
		animator.SetBool("Run", run);
		if (!finishState) {
			animator.SetBool("Attack", !run);
			animator.SetBool("Finish", false);
		} else {
			animator.SetBool("Attack", false);
			animator.SetBool("Finish", !run);
		}
		animator.SetBool("Idle", false);

		if(run)
		{
			animator.speed = 1f;
		}
		else
		{
			heroAttackTime();
		}

		if(isRun == 1)
		{
			if(init)
			{
				animator.SetBool("Idle", false);
				// init restarts the walk from x = -1.1, so the tween below ends at -0.15.
				gameObject.transform.position = new Vector3(-1.1f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
			Vector3 position = gameObject.transform.position;
			if(GameDataManager.instance._itemSpeedTime > 0)
			{
				TweenPosition.Begin(gameObject, 2.2f, new Vector3(position.x + 0.95f, position.y, position.z),true);
			}
			else
			{
				TweenPosition.Begin(gameObject, 3f, new Vector3(position.x + 0.95f, position.y, position.z),true);
			}
		}
		else if(isRun == 2)
		{
			animator.SetBool("Idle", false);
			Vector3 position = gameObject.transform.position;
			TweenPosition.Begin(gameObject, 0f, new Vector3(position.x + 0.95f, position.y, position.z),true);
		}
	}

	public void initHeroAnimation()
	{
		animator.SetBool("Run", false);
		animator.SetBool("Attack", false);
		animator.SetBool("Finish", false);
		animator.SetBool("Idle", true);
		gameObject.transform.position = new Vector3(-1.1f, gameObject.transform.position.y, gameObject.transform.position.z);
	}

	public void speedHeroAnimation(float speed)
	{
		animator.speed = speed;
	}

	public void heroAttackTime()
	{
		// Example: _attackTime 4 gives 0.8 + 0.2 = 1.0, normal playback speed.
		animator.speed = 0.8f + GameDataManager.instance._attackTime * 0.05f;
	}

	public bool heroCriticalCalculate()
	{
		int rand = 0;
		int critical = GameDataManager.instance._criProbability;
		bool criback = false;

		if(GameDataManager.instance._hero >= 1)
		{
			// Chance is a percentage: _criProbability 30 with _hero 2 gives 32, so rolls up to 32
			// crit.
			critical = critical + GameDataManager.instance._hero;
			if(critical > 100)
			{
				critical = 100;
			}
		}

		rand = Util.GetRand(1, 100);
		if(rand <= critical)
		{
			criback = true;
		}

		return criback;
	}

	public double heroAttackCalculate(bool cri)
	{
		double resultAttack = 0;
		int attackpluslvl = GameDataManager.instance._attackPlus;
		float itemAttackTime = GameDataManager.instance._itemAttackTime;
		double attack = GameDataManager.instance._attack;
		int addCritical = GameDataManager.instance._critical;

		//Hero Select
		if(GameDataManager.instance._hero >= 1)
		{
			int[] heroPlus = {0, 25, 50, 75};
			// Indexed by _hero directly, so values 1 to 3 add 25, 50 or 75 percent.
			attackpluslvl = attackpluslvl + heroPlus[GameDataManager.instance._hero];
			addCritical = addCritical + GameDataManager.instance._hero;
		}

		//Check Hero[Helga]
		if(GameDataManager.instance._hero == 0 && GameDataManager.instance._heroLevel[0] >= 2)
		{
			// Level 2 adds 10, and each level above it adds 10 more; level 4 gives 30.
			attackpluslvl = attackpluslvl + 10 + (10*(GameDataManager.instance._heroLevel[0]-2));
		}

		//Boss Attack Plus
		if (GameDataManager.instance._nowStage >= 60 && GameDataManager.instance._nowStage < 100)
		{
			attackpluslvl = attackpluslvl + 5;
		}
		else if (GameDataManager.instance._nowStage > 100)
		{
			int bossPlus = 15;
			// Stage 150 gives 15 and stage 250 gives 25, rising 10 per full hundred.
			bossPlus = bossPlus + ((GameDataManager.instance._nowStage / 100 - 1) * 10);
			attackpluslvl = attackpluslvl + bossPlus;
		}

		//Quest Data Check
		for (int i = 0; i < 50; ++i)
		{
			// Each of the first 50 quest levels adds a tiered bonus, so _questNewLevel needs at
			// least 50 entries.
			if (GameDataManager.instance._questNewLevel[i] >= 50 && GameDataManager.instance._questNewLevel[i] <= 99)
			{
				attackpluslvl = attackpluslvl + (2);
			}
			else if (GameDataManager.instance._questNewLevel[i] >= 100 && GameDataManager.instance._questNewLevel[i] <= 199)
			{
				attackpluslvl = attackpluslvl + (4);
			}
			else if (GameDataManager.instance._questNewLevel[i] >= 200 && GameDataManager.instance._questNewLevel[i] <= 399)
			{
				attackpluslvl = attackpluslvl + (6);
			}
			else if (GameDataManager.instance._questNewLevel[i] >= 400)
			{
				attackpluslvl = attackpluslvl + (10);
			}
		}

		//Final Calculator
		if(cri)
		{
			// Example: attack 1000 with attackpluslvl 50 gives 1500; a crit with addCritical 20
			// then gives 1800, and an active attack item multiplies either result by 6.
			resultAttack = attack + (attack * attackpluslvl / 100d);
			resultAttack = resultAttack + (resultAttack * addCritical / 100d);
		}
		else
		{
			resultAttack = attack + (attack * attackpluslvl / 100d);
		}

		if(itemAttackTime > 0)
		{
			resultAttack = resultAttack * 6;
		}

		return resultAttack;
	}

	public void InActiveHeroAnimator(int index)
	{
		// Saved before deactivating so ActiveHeroAnimator can replay it on the next model; call
		// this one first when swapping.
		runState = animator.GetBool("Run");

		objHero[index].SetActive(false);
	}

	public void ActiveHeroAnimator(int index)
	{
		objHero[index].SetActive(true);
		// Switches the controller to the new model's Animator, then rebuilds the flags
		// heroAnimation would set from the saved run and finish state.
		animator = objHero [index].GetComponent<Animator>();
		animator.SetBool("Run", runState);
		if (!finishState) {
			animator.SetBool("Attack", !runState);
			animator.SetBool("Finish", false);
		} else {
			animator.SetBool("Attack", false);
			animator.SetBool("Finish", !runState);
		}
		animator.SetBool("Idle", false);
		if(runState)
		{
			animator.speed = 1f;
		}
		else
		{
			heroAttackTime();
		}
	}

	public void SetHeroSpeech(bool view = false)
	{
		// Accumulates frame time, so this is meant to be called once per frame.
		speechChangeTime += Time.deltaTime;

		if(speechChangeTime > 10f || view)
		{
			int nextIndex = Util.GetRand(1,ONELINER_TOTAL);
			// Redraws until the new line differs from the one currently shown.
			while(nextIndex == speechIndex)
				nextIndex = Util.GetRand(1,ONELINER_TOTAL);

			speechIndex = nextIndex;
			heroSpeech.text = Localization.Get("speech"+speechIndex.ToString());
			speechChangeTime = 0f;
		}
	}
}
