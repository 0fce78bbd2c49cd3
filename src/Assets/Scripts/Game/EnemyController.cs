/*
 * Runs the single on-screen enemy of a battle: enemyMake picks and places a monster,
 * enemyTriggerEnter applies each hero hit to the remaining HP kept in GameDataManager._monsterHP,
 * and the enemyDestroy coroutine retires a killed enemy and launches flying gold. Update switches
 * between the idle and hit sprites, animates pooled damage labels and the critical-hit overlay,
 * and copies the target-marker flag from GameUIManager. Sprite IDs and offsets come from three
 * tables that share one row index, enemyNumber. On boss substages the sprite is scaled by 1.2, or
 * by 1.5 on the stage that CheckBossStage returns.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {

    //몬스터 데미지
	const int ENEMY_DAMAGE = 20;

	const int ENEMY_BOSS = 7;
	/// <summary>
	/// Upper bound passed to Util.GetRand when a normal monster's table row is chosen.
	/// </summary>
	const int ENEMY_NORMAL = 30;
	/// <summary>
	/// Table row of the gold-type monster. Boss spawns add _worldField to it, and that sum must
	/// stay within the 39 rows of the tables below, so at most 38.
	/// </summary>
	const int ENEMY_GOLD = 31;

	/// <summary>
	/// Set in Start; HeroCollider reaches the enemy through this.
	/// </summary>
	public static EnemyController instance;
	public Animator animator;
	public UISprite enemyHp_bar, enemyHp_back, enemy_sprite, enemy_crusher, enemy_target;
	public UILabel enemy_damage;
    public GameObject objFlyGoldSprite;

	/// <summary>
	/// Set by enemyDestroy at the end of the kill sequence; while it is true, hits deal no damage.
	/// </summary>
	public bool enemyDie;
	public bool enemyGoldType;
	public double enemyDieGold;
	/// <summary>
	/// Full HP of the current enemy. The live remaining HP is GameDataManager._monsterHP, and the
	/// bar shows the ratio of the two.
	/// </summary>
	double enemyTotalHp;
	double enemyDamage;
	bool enemyHit;
	/// <summary>
	/// Seconds since the hit sprite appeared; Update goes back to the idle sprite once this passes
	/// 0.3.
	/// </summary>
	float enemyHitTime;
	/// <summary>
	/// Pooled damage labels, matched slot for slot with enemyDamageTime, which holds each label's
	/// age.
	/// </summary>
	GameObject[] emenyDamageObj;
	float[] enemyDamageTime;
	float enemyCrusherTime;
	/// <summary>
	/// Next pool slot to fill. It wraps to 0 after the last slot, so the oldest label is reused
	/// first.
	/// </summary>
	int enemyDamageCount;
	bool enemyDamageCri;
	/// <summary>
	/// Latches the first lethal hit so the kill sequence starts only once, even when more hits land
	/// before enemyDestroy finishes.
	/// </summary>
	bool enemyDieCheck;
	int enemyNumber;    //적 넘버.

    GameObject[] flyGoldObj;
    int flyGoldCount;   //날아가는 골드 갯수.
	/// <summary>
	/// Sprite ID for each row; the sprite shown is "m" plus the ID plus "_stay" or "_damage". This
	/// table and both offset tables have 39 rows.
	/// </summary>
	string[] enemyDataNumber = {
		"006", "010", "038", "077", "131", "132", "133", "134", "135", "138",
		"139", "176", "190", "191", "192", "193", "197", "203", "208", "207",
		"216", "501", "502", "503", "504", "505", "507", "508", "509", "510",
		"511", "999", "202", "139", "205", "198", "119", "210", "113"
	};

	//higher = left
	float[,] enemyStayDataPosition = {
			{ 18, 3 }, { 33, -3 }, { 36, -10 }, { 26, 3 }, { 30, -15 }, //1~5
			{ 30, -21 }, { 30, 0 }, { 40, -15 }, { 20, 0 }, { 20, -18 }, //6~10
			{ 53, -36 }, { 50, -6 }, { 22, 5 }, { 10, 2 }, { 32, 4 }, //11~15
			{ 24,3 }, { 6,2 }, { 40,-4 }, { 10,0 }, { 3, 3 }, //16~20
			{ 25,-22 }, { 0,70 }, { 0,40 }, { 0,-5 }, { 0,-6 }, //21~25
			{ 0,-5 }, { 0,30 }, { 0,0 }, { 0,0 }, { -21, 0 }, //26~30
			{ 10,0 }, { 0,0 }, { 40,0 }, { 50,-33 }, { 25,-14 },
			{ 50,-6 }, { 0,0 }, { 0,0 }, { 45,-14 }
	}; //중앙정렬

	/// <summary>
	/// Local offsets used while the _damage sprite is shown, row for row with
	/// enemyStayDataPosition, which holds the offsets for the _stay sprite.
	/// </summary>
	float[,] enemyDataPosition = {
		{ 0, -24 }, { 19, -59 }, { 4, -66 }, { 7, -41 },		{ 18, -61 }, { 24, -44 },
		{ 25, -40 }, { 15, -64 }, { 11, -42 }, { 0, -74 },		{ 22, -102 }, { 15, -64 }, { 2, -27 },
		{ -8, -14 }, { -5, -46 }, { -1, -32 }, { -2, -2 }, { 26, -48 }, { 36, -15 },
		{ 29, -21 }, { 2, -53 },  { 0, 70 }, { 0, 40 },	  { 22, -5 }, { 0, -6 }, { 1, -5 },    // 501 ~ 508
        { 0, 30 }, { 13,0 }, { 0,0 }, { 0,0 }, { 18.5f,0 }, { 0,0 }, { 25,-36 }, { 19,-99 }, { 20,-68 },
		{ 20,-71 }, { 3,-23 }, { 41,-17 }, { 24,-71 }  
	};

    // Use this for initialization
	void Start() {
		instance = this;
		InitHUD();
		// Both pools are sized here but filled lazily: a slot stays null until its first use.
		emenyDamageObj = new GameObject[ENEMY_DAMAGE];
		enemyDamageTime = new float[ENEMY_DAMAGE];
		enemyDamageCount = 0;
		// A normal pick in InitEnemy rerolls when it matches the previous row, so this seed keeps
		// row 3 from being the first normal monster.
		enemyNumber = 3;

        flyGoldObj = new GameObject[ENEMY_DAMAGE];
        flyGoldCount = 0;
	}

	void InitHUD() {
	}

	// Update is called once per frame
	void Update() {

		// While a hit is showing, only the timer runs. The idle sprite is restored on the first
		// frame after 0.3 s and then set again every frame.
		if(enemyHit) {
			enemyHitTime += Time.deltaTime;

			if(enemyHitTime > 0.3f) {
				enemyHit = false;
			}
		} else {
			enemy_sprite.spriteName = "m" + enemyDataNumber[enemyNumber] + "_stay";
			enemy_sprite.MakePixelPerfect();
			enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyStayDataPosition[enemyNumber, 0], enemyStayDataPosition[enemyNumber, 1], 0);

			// Offsets are scaled together with the sprite so it stays anchored. For example,
			// offset (18, 3) becomes (27, 4.5) at 1.5 and (21.6, 3.6) at 1.2.
			if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE) {
				if(GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {
					enemy_sprite.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyStayDataPosition[enemyNumber, 0] * 1.5f, enemyStayDataPosition[enemyNumber, 1] * 1.5f, 0);
				} else {
					enemy_sprite.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyStayDataPosition[enemyNumber, 0] * 1.2f, enemyStayDataPosition[enemyNumber, 1] * 1.2f, 0);
				}
			}
		}

		UpdateEnemyDamage();

		enemy_target.enabled = GameUIManager.instance.enemyClickDmgYes;
	}

	/// <summary>
	/// Sets full HP and gold reward. Example on a normal substage of stage 1: HP 500 and gold 750;
	/// a gold-type enemy doubles HP to 1000 and multiplies gold by 10, giving 7500.
	/// </summary>
	void GetEnemyInfo() {
		if(GameDataManager.instance._nowSubStage < GameUIManager.BOSS_SUBSTAGE) {
			enemyTotalHp = NormalMonsterHp();
			enemyDieGold = enemyTotalHp * 1.5;

			if(enemyGoldType) {
				enemyTotalHp *= 2;
				enemyDieGold *= 10;
			}
		} else {

			// Bosses get five times normal HP. Gold is 5 × HP on the boss stage and 3 × HP
			// otherwise, and a gold-type boss doubles HP and multiplies gold by 20.
			enemyTotalHp = BossMonsterHp();
			if(GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {
				enemyDieGold = enemyTotalHp * 5;
			} else {
				enemyDieGold = enemyTotalHp * 3;
			}
			
			if(enemyGoldType) {
				enemyTotalHp *= 2;
				enemyDieGold *= 20;
			}
		}
	}

	/// <summary>
	/// Compounds growth from 500 once per stage after the first. Steps i 0 to 100 use 15%, later
	/// bands use 10%, 8%, 7%, 5%, then 3%. Stage 1 gives 500; stage 3 gives 500 × 1.15 × 1.15 ≈
	/// 661.25, rounded to 661. The factors are float literals, so float rounding carries into the
	/// result.
	/// </summary>
	double NormalMonsterHp() {
		int stage = GameDataManager.instance._nowStage;
		double returnHp = 500;
		double MonsterHp = 0;
		for(int i = 0; i < stage - 1; i++) {
			if(i <= 100) {
				returnHp *= 1.15f;
			} else if(i <= 200) {
				returnHp *= 1.10f;
			} else if(i <= 300) {
				returnHp *= 1.08f;
			} else if(i <= 400) {
				returnHp *= 1.07f;
			} else if(i <= 1000) {
				returnHp *= 1.05f;
			} else {
				returnHp *= 1.03f;
			}
		}
		MonsterHp = System.Math.Round(returnHp);

		return MonsterHp;
	}

	double BossMonsterHp() {
		double returnHp = 0;

		returnHp = NormalMonsterHp() * 5;

		return returnHp;
	}

	/// <summary>
	/// Chooses the next monster and resets its sprite, HP bar and target marker. It must run before
	/// the slide-in and activation, the order enemyMake uses.
	/// </summary>
	void InitEnemy() {
        int number      = 0;    //랜덤으로 할당할 아이디.
        int randomNum   = 0;    //랜덤 계산변수.

		enemyGoldType = false;
		// The boss of a boss stage depends only on the world field. Every other spawn first rolls
		// for the gold type and otherwise picks a random normal row.
		if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE && GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {
			enemyNumber = ENEMY_GOLD + GameDataManager.instance._worldField;
		} else {
			randomNum = Util.GetRand(0, 99);
			if(randomNum < 1) {
                enemyGoldType = true;
			    enemyNumber = ENEMY_GOLD;
            } else {
				number = Util.GetRand(0, ENEMY_NORMAL);
				
				// Reroll until the pick differs, so a normal pick cannot repeat the previous row.
				while(number == enemyNumber) {
					number = Util.GetRand(0, ENEMY_NORMAL);
				}
	            enemyNumber = number;
            }
        }

        enemy_sprite.spriteName = "m" + enemyDataNumber[enemyNumber] + "_stay";
		enemy_sprite.MakePixelPerfect();
		enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyStayDataPosition[enemyNumber, 0], enemyStayDataPosition[enemyNumber, 1], 0);

		if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE) {
			if(GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {
				enemy_sprite.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			} else {
				enemy_sprite.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			}
		}

		enemyHp_bar.fillAmount = 1;
		enemyDie = false;
		enemyDieCheck = false;
		GetEnemyInfo();
		// Remaining HP is reset only once it is used up. A positive stored value carries over, and
		// the bar below then starts at that fraction of the new total.
		if(GameDataManager.instance._monsterHP <= 0) {
			GameDataManager.instance._monsterHP = enemyTotalHp;

		}
		Vector3 pos = enemyHp_bar.gameObject.transform.localPosition;
		// The bar sits at the sprite's top edge and the target marker at 80% of its height.
		// Example: offset y 3 and height 100 give bar y 103 and marker y 83; at boss scale 1.5
		// they become 153 and 123.
		float localPosY = enemy_sprite.gameObject.transform.localPosition.y + enemy_sprite.height;
		float localTarget_posY = enemy_sprite.gameObject.transform.localPosition.y + enemy_sprite.height * 0.8f;

		if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE) {
			if(GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {
				localPosY = enemy_sprite.gameObject.transform.localPosition.y + enemy_sprite.height * 1.5f;
				localTarget_posY = enemy_sprite.gameObject.transform.localPosition.y + enemy_sprite.height * 1.5f * 0.8f;
			} else {
				localPosY = enemy_sprite.gameObject.transform.localPosition.y + enemy_sprite.height * 1.2f;
				localTarget_posY = enemy_sprite.gameObject.transform.localPosition.y + enemy_sprite.height * 1.2f * 0.8f;
			}
		}

		enemyHp_bar.gameObject.transform.localPosition = new Vector3(pos.x, localPosY, pos.z);

		pos = enemyHp_back.gameObject.transform.localPosition;
		enemyHp_back.gameObject.transform.localPosition = new Vector3(pos.x, localPosY, pos.z);

		enemyHp_bar.fillAmount = (float)(GameDataManager.instance._monsterHP / enemyTotalHp);

		enemy_target.gameObject.transform.localPosition = new Vector3(enemy_target.gameObject.transform.localPosition.x, localTarget_posY, 0);

	}

	/// <summary>
	/// Snaps the enemy to world x 1.1, then tweens it 0.9 to the left, to x 0.2, over the given
	/// duration.
	/// </summary>
	public void enemyAnimation(float duration) {
		gameObject.transform.position = new Vector3(1.1f, gameObject.transform.position.y, gameObject.transform.position.z);
		Vector3 pos = gameObject.transform.position;
		TweenPosition.Begin(gameObject, duration, new Vector3(pos.x - 0.9f, pos.y, pos.z), true);
	}

	/// <summary>
	/// Shows this hit's damage in the next pool slot, cloning the enemy_damage template on first
	/// use. A critical hit gets a red size-40 label and shows the crusher overlay; a normal hit
	/// gets a yellow size-30 label. The label starts 0.2 above the enemy.
	/// </summary>
	void initEnemyDamage() {
		if(emenyDamageObj[enemyDamageCount] == null) {
			emenyDamageObj[enemyDamageCount] = Instantiate(enemy_damage.gameObject) as GameObject;
			emenyDamageObj[enemyDamageCount].transform.parent = gameObject.transform;
			emenyDamageObj[enemyDamageCount].transform.name = "enemy_damage_" + enemyDamageCount;
			emenyDamageObj[enemyDamageCount].transform.localScale = Vector3.one;

		} else {
			emenyDamageObj[enemyDamageCount].SetActive(true);
		}

		emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().text = Util.DoubleToStringPrint(enemyDamage);

		if(enemyDamageCri) {
			emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().color = Color.red;
			emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().fontSize = 40;
			emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().effectColor = new Color(0.09411765f, 0.007843138f, 0.007843138f);
			if(!enemy_crusher.gameObject.activeSelf) {
				enemy_crusher.gameObject.SetActive(true);
			}
		} else {
			emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().color = Color.yellow;
			emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().fontSize = 30;
			emenyDamageObj[enemyDamageCount].GetComponent<UILabel>().effectColor = new Color(0.2039216f, 0.07843138f, 0.01568628f);

		}
		emenyDamageObj[enemyDamageCount].transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.2f, gameObject.transform.position.z);

		enemyDamageCount++;
		if(enemyDamageCount >= ENEMY_DAMAGE) {
			enemyDamageCount = 0;
		}
	}

	/// <summary>
	/// Each active label rises for about 0.4 s, moving each frame by its age times the frame time,
	/// and is then cleared and hidden with its timer reset. Inactive slots also pass through the
	/// reset branch every frame.
	/// </summary>
	void UpdateEnemyDamage() {
		for(int i = 0; i < ENEMY_DAMAGE; i++) {
			if(emenyDamageObj[i] != null) {
				Vector3 pos = emenyDamageObj[i].transform.position;
				if(enemyDamageTime[i] <= 0.4f && emenyDamageObj[i].activeSelf) {
					enemyDamageTime[i] += Time.deltaTime;
					emenyDamageObj[i].transform.position = new Vector3(pos.x, pos.y + enemyDamageTime[i] * Time.deltaTime, pos.z);
				} else {
					enemyDamageTime[i] = 0;
					emenyDamageObj[i].GetComponent<UILabel>().text = string.Empty;
					emenyDamageObj[i].SetActive(false);
				}
			}
		}

		// The crusher overlay rises and fades over 0.7 s; at 0.35 s its alpha is 1 - 0.35/0.7 =
		// 0.5. Afterwards it returns to y 202 at full alpha and is hidden until the next critical
		// hit.
		if(enemy_crusher.gameObject.activeSelf) {
			Vector3 pos = enemy_crusher.gameObject.transform.localPosition;
			if(enemyCrusherTime <= 0.7f) {
				enemyCrusherTime += Time.deltaTime;
				enemy_crusher.alpha = 1 - (enemyCrusherTime / 0.7f);
				enemy_crusher.gameObject.transform.localPosition = new Vector3(pos.x, pos.y + enemyCrusherTime * 400 * Time.deltaTime, pos.z);
			} else {
				enemyCrusherTime = 0;
				enemy_crusher.gameObject.transform.localPosition = new Vector3(pos.x, 202, pos.z);
				enemy_crusher.alpha = 1;
				enemy_crusher.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every created label and clears its text and timer; the pooled objects are kept for
	/// reuse.
	/// </summary>
	void DestroyEnemyDamage() {
		for(int i = 0; i < ENEMY_DAMAGE; i++) {
			if(emenyDamageObj[i] != null) {
				enemyDamageTime[i] = 0;
				emenyDamageObj[i].GetComponent<UILabel>().text = string.Empty;
				emenyDamageObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Started once, by the first lethal hit. On the boss stage it hides the enemy and its bar,
	/// slows only the hero's animator to 0.1 and shows the boss-end sprite for 3 s. After every
	/// kill it waits 0.15 s, clears the labels, marks the enemy dead, counts the kill, deactivates
	/// the enemy and launches the gold.
	/// </summary>
	IEnumerator enemyDestroy() {
		if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE && GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {

			// Restores the scale saved when the lethal hit landed; it must be read before the
			// saved value is cleared to 0.
			Time.timeScale = GLS.Inst.GameMgr.m_fTimeScale;
			GLS.Inst.GameMgr.m_fTimeScale = 0;

			enemy_sprite.enabled = false;
			enemyHp_back.enabled = false;
			enemyHp_bar.enabled = false;

			// 보이는 화면만 느림
			float heroSpeed = HeroController.instance.animator.speed;
			HeroController.instance.animator.speed = 0.1f;
			GameUIManager.instance.uguiBossEndSprite.gameObject.SetActive(true);
			yield return new WaitForSeconds(3.0f);
			GameUIManager.instance.uguiBossEndSprite.gameObject.SetActive(false);
			HeroController.instance.animator.speed = heroSpeed;
		}

		yield return new WaitForSeconds(0.15f);

		DestroyEnemyDamage();
		enemyDie = true;
		GameRecordManager.instance._total_enemies_defeated++;
		gameObject.SetActive(false);

		// Re-enables the renderers hidden on the boss path, so the next spawn is visible once it
		// is reactivated.
		enemy_sprite.enabled = true;
		enemyHp_back.enabled = true;
		enemyHp_bar.enabled = true;

		FlyGoldAnimation();
	}

	/// <summary>
	/// Choose and lay out the enemy, start the slide-in, then activate.
	/// </summary>
	public void enemyMake(float duration) {
		InitEnemy();
		enemyAnimation(duration);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the enemy and its labels with no reward and no kill counted.
	/// </summary>
	public void enemyInitRein() {
		DestroyEnemyDamage();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Applies one hero hit. The first call after heroColliderStart is set only clears that flag. A
	/// targeted hit multiplies damage by 0.6 up to stage 100, and above it by 1 + (stage/100 - 1) ×
	/// 0.2 with integer division: stage 150 gives 1.0 and stage 250 gives 1.2. The hit sprite still
	/// shows on a dead enemy.
	/// </summary>
	public void enemyTriggerEnter(bool target = false) {
		if(GameUIManager.instance.heroColliderStart) {
			GameUIManager.instance.heroColliderStart = false;
			return;

		}
		if(!enemyDie) {
			enemyDamageCri = HeroController.instance.heroCriticalCalculate();
			enemyDamage = HeroController.instance.heroAttackCalculate(enemyDamageCri);
			if(target) {
				if(GameDataManager.instance._nowStage <= 100) {
					enemyDamage = enemyDamage * 0.6f;
				} else if(GameDataManager.instance._nowStage > 100) {
					float bonus = 1 + (GameDataManager.instance._nowStage / 100 - 1) * 0.2f;
					enemyDamage = enemyDamage * bonus;
				}
			}
			GameDataManager.instance._monsterHP -= enemyDamage;
			// Only the first lethal hit on an active, living enemy reaches this branch, and
			// enemyDieCheck blocks repeats until InitEnemy clears it. On the boss stage the
			// current time scale is saved and play slows to 0.1 until enemyDestroy restores it.
			if(!enemyDieCheck && GameDataManager.instance._monsterHP <= 0 && !enemyDie && gameObject.activeSelf) {
				GameUIManager.instance.enemyClickYes = true;
				if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE && GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {

					GLS.Inst.GameMgr.m_fTimeScale = Time.timeScale;
					Time.timeScale = 0.1f;

					GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.BossDieNorm);
				} else {
					GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.EnemyDie);
				}

                GameObject goParentTarget = GLS.Inst.UIMgrObj.transform.FindChild("GameSceneUI/Panel/MainBoard").gameObject;
                GameObject enemy_die_FX = Util.MakeEffectFX("e_9008", goParentTarget);
                enemy_die_FX.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.2f, gameObject.transform.position.z);
                enemy_die_FX.transform.localScale = new Vector3(200, 200, 200);

                enemyDieCheck = true;
				StartCoroutine(enemyDestroy());
			} else {
				// The hit was not lethal, but remaining HP is within one more hit of this size, so
				// the hero animation is called with these flags.
				if(gameObject.activeSelf && GameDataManager.instance._monsterHP <= enemyDamage) {
					HeroController.instance.heroAnimation(false, 0, false, true);
				}

				if(enemyDamageCri) {
					GameUIManager.instance.ShakeEffectStart();
				}
			}
			initEnemyDamage();
		}

		if(!enemyDieCheck) {
			if(enemyDamageCri) {
				GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GuardCrusher);
			} else if(enemyNumber == ENEMY_GOLD) {
				GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.AttackTreasureBox);
			} else {
				GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.Attack);
			}
		}

		// The damage sprite is applied only when no hit is already showing, so rapid hits do not
		// restart the 0.3 s timer.
		if(!enemyHit) {
			enemyHitTime = 0;
			enemyHit = true;
			enemy_sprite.spriteName = "m" + enemyDataNumber[enemyNumber] + "_damage";
			enemy_sprite.MakePixelPerfect();
			enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyDataPosition[enemyNumber, 0], enemyDataPosition[enemyNumber, 1], 0);

			if(GameDataManager.instance._nowSubStage == GameUIManager.BOSS_SUBSTAGE) {
				if(GameDataManager.instance._nowStage == GameUIManager.instance.CheckBossStage()) {
					enemy_sprite.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyDataPosition[enemyNumber, 0] * 1.5f, enemyDataPosition[enemyNumber, 1] * 1.5f, 0);
				} else {
					enemy_sprite.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					enemy_sprite.gameObject.transform.localPosition = new Vector3(enemyDataPosition[enemyNumber, 0] * 1.2f, enemyDataPosition[enemyNumber, 1] * 1.2f, 0);
				}
			}
		}
		// Example: 250 remaining of 500 total fills half the bar.
		enemyHp_bar.fillAmount = (float)(GameDataManager.instance._monsterHP / enemyTotalHp);
	}
    
	/// <summary>
	/// Predicts whether the next hit kills. It rolls a fresh critical flag and damage, stores them
	/// in the hit fields, and returns true when that damage would take an active, living enemy to
	/// zero or below; HP itself is left unchanged.
	/// </summary>
	public bool UpdateCheckMonsterDie() {
        bool monsterDie = false;
		enemyDamageCri = HeroController.instance.heroCriticalCalculate();
		enemyDamage = HeroController.instance.heroAttackCalculate(enemyDamageCri);

		if(GameDataManager.instance._monsterHP <= enemyDamage && !enemyDie && gameObject.activeSelf) {
			monsterDie = true;
		}
		
		return monsterDie;
	}
    /// <summary>
    /// 골드 떨어지는 이펙트.
    /// 0.7초 동안 움직이며 없어진다.
    /// </summary>
    public void FlyGoldAnimation() {
        Vector3 targetPos = Vector3.zero;
        // Coin count is random between 10 and the pool size. Each coin starts up to 100 away in x
        // and y from a point half the sprite height above the enemy, then tweens for 0.7 s to the
        // fixed local point (-294, -576).
        flyGoldCount = Util.GetRand(10, ENEMY_DAMAGE);
        for (int i = 0; i < flyGoldCount; ++i)
        {
            int randomPosX = Util.GetRand(-100, 100);   //랜덤 포지션 x
            int randomPosY = Util.GetRand(-100, 100);   //랜덤 포지션 y
            targetPos = new Vector3(gameObject.transform.localPosition.x, 
                                    gameObject.transform.localPosition.y + enemy_sprite.height / 2f, 
                                    gameObject.transform.localPosition.z);
            targetPos = new Vector3(targetPos.x + randomPosX, targetPos.y + randomPosY, targetPos.z);

            // On first use a coin is cloned from objFlyGoldSprite under the same parent; after
            // that it is reused by index. Every tween calls TweenPositionFinished on this object
            // when it ends.
            if (flyGoldObj[i] == null)
            {
                flyGoldObj[i] = Instantiate(objFlyGoldSprite) as GameObject;
                flyGoldObj[i].transform.parent = objFlyGoldSprite.transform.parent;
                flyGoldObj[i].transform.name = "FlyGoldSprite_" + i;
                flyGoldObj[i].transform.localPosition = targetPos;
                TweenPosition tweenPos = TweenPosition.Begin(flyGoldObj[i], 0.7F, new Vector3(-294, -576, 0));
                tweenPos.eventReceiver = gameObject;
                tweenPos.callWhenFinished = "TweenPositionFinished";
                flyGoldObj[i].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {
                flyGoldObj[i].SetActive(true);
                flyGoldObj[i].transform.localPosition = targetPos;
                TweenPosition tweenPos = TweenPosition.Begin(flyGoldObj[i], 0.7F, new Vector3(-294, -576, 0));
                tweenPos.eventReceiver = gameObject;
                tweenPos.callWhenFinished = "TweenPositionFinished";
            }
        }
    }

	/// <summary>
	/// Hides the finished coin so its slot can be shown again on the next kill.
	/// </summary>
	private void TweenPositionFinished(UITweener tw) {
		tw.gameObject.SetActive(false);
	}

}
