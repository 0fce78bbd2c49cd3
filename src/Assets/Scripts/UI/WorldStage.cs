/*
 * Builds the page of the world map being viewed. WorldFieldData, run from World's arrows or when
 * GameUIManager.worldStart is set, swaps the map sprite, loads eight field records from
 * GameData.mFields, numbers them, hands each to its WorldField and places it from fieldsPosition.
 * It then shows the road group for the viewed world if it has been reached, lights road sprites up
 * to the player's progress and, for the current world, records where the hero marker goes.
 * UpDateHeroPosition animates that marker every frame.
 */
using UnityEngine;


public class WorldStage : MonoBehaviour
{
	/// <summary>
	/// Nodes per world; also the row stride into fieldsPosition.
	/// </summary>
	private const int				FIELD_TOTAL		= 8;
	
	public static WorldStage		instance;
	
	
	public WorldField[]				fields			= new WorldField[FIELD_TOTAL];
	public DataFormField[] 			fieldItems;
	public DataFormField 			_fieldForm; 						// 스테이지 데이터
	public UISprite					spriteMap;							// 지도 이미지
	public UISprite 				spriteHeroPotion;					// 영웅 물약 스프라이트


    private GameObject[]			loadPoints	= new GameObject[7];	// 로딩하기 위한 게임오브젝트
	
	/// <summary>
	/// Read at row (worldIndex - 1) * FIELD_TOTAL + i, with column 0 as x and column 1 as y of the
	/// node's local position.
	/// </summary>
	private float[,]				fieldsPosition		= new float[,]
	{
		{  4f, 270f},						// 월드맵2 - 33
		{-176f, 191f},						// 월드맵2 - 34
		{-108f,  5f}, 						// 월드맵2 - 35
		{-204f,-156f},						// 월드맵2 - 36
		{-36f, -299f},						// 월드맵2 - 37
		{158f, -238f},						// 월드맵2 - 38
		{104f, -46f},						// 월드맵2 - 39
		{173f, 202f},						// 월드맵2 - 40
		{0f, 0f},							// Demon Towers

		{-150f, 152f},						// 월드맵2 - 41
		{ 88f, 192f},						// 월드맵2 - 42
		{171f,  40f}, 						// 월드맵2 - 43
		{168f,-227f},						// 월드맵2 - 44
		{-40f, -29f},						// 월드맵2 - 45
		{-196f,-129f},						// 월드맵2 - 46
		{-41f, -278f},						// 월드맵2 - 47
		{0f, 0f},							// Devil Towers
		
		{-72f, 220f},						// 월드맵2 - 49
		{199f, 217f},						// 월드맵2 - 50
		{ 78f,  73f},						// 월드맵2 - 51
		{-106f, 20f}, 						// 월드맵2 - 52
		{-211f,-147f},						// 월드맵2 - 53
		{-66f, -292f},						// 월드맵2 - 54
		{127f, -155f},						// 월드맵2 - 55
		{0f, 0f},							// Imperial Towers

		{196f, -181f},						// 월드맵2 - 56
		{ 71f, -29f},						// 월드맵2 - 57
		{135f, 180f},						// 월드맵2 - 58
		{-64f, 214f}, 						// 월드맵2 - 59
		{-112f, 35f},						// 월드맵2 - 60
		{-207f,-188f},						// 월드맵2 - 61
		{ 12f, -273f},						// 월드맵2 - 62
		{0f, 0f},							// AntiChrist Towers
		
		{-157f, 211f},						// 월드맵2 - 63
		{ 62f, 210f},						// 월드맵2 - 64
		{184f,  37f},						// 월드맵2 - 65
		{-74f, 2f}, 						// 월드맵2 - 66
		{184f, -172f},						// 월드맵2 - 67
		{ 20f, -288f},						// 월드맵2 - 68
		{-166f, -166f},						// 월드맵2 - 69
		{0f, 0f},							// Infernal Towers
		
		{145f, 170f},						// 월드맵2 - 70
		{-83f, 225f},						// 월드맵2 - 71
		{-156f, 35f},						// 월드맵2 - 72
		{ 65f, -15f},						// 월드맵2 - 73
		{-158f, -172f},						// 월드맵2 - 74
		{ 7f, -292f},						// 월드맵2 - 75
		{205f, -134f}						// 월드맵2 - 76
	};
	
	// 로드포인트 총 개수
	private int[]					loadPointTotal	= new int[6] { 24, 23, 21, 25, 23, 20 };
	
	/// <summary>
	/// For each world, the number of road sprites lit when the player is on each field; the last
	/// entry of each row equals that world's loadPointTotal.
	/// </summary>
	private int[,]					loadPointLength = new int[,]
	{
		{ 0, 3, 7, 10, 13, 16, 20, 24 }, 
		{ 0, 3, 6,  9, 13, 16, 20, 23 },
		{ 0, 3, 6,  9, 11, 15, 18, 21 },
		{ 0, 3, 6, 10, 13, 17, 21, 25 },
		{ 0, 3, 6,  9, 13, 17, 20, 23 },
		{ 0, 4, 6,  9, 12, 14, 17, 20 }
	};
	
    private Vector3                 heroPositionEffect = Vector3.zero;  // 현재 영웅 위치
	
	private float 					heroPositionEffectTime;				// 효과 적용 시간
	private int 					heroPositionIndex;					// 효과 인덱스	
	
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void Start ()
	{
		FindGameObjects();
	}
	
	void FindGameObjects()
	{
		// Each road group loadPoint_0 to loadPoint_5 starts hidden until WorldFieldData shows the
		// viewed one.
		for (int i = 0; i < 6; i++)
		{
			loadPoints[i] = transform.FindChild("loadPoints/loadPoint_" + i).gameObject;
			loadPoints[i].SetActive(false);
		}
	}
	
	public void WorldFieldData()
	{
		int worldIndex		= World.instance.worldIndex - 1;
		
		spriteMap.spriteName = "field_map_" + World.instance.worldIndex;
		
		fieldItems			= new DataFormField[FIELD_TOTAL];
		
		for (int i = 0; i < FIELD_TOTAL; i++)
		{
			// Records are keyed by world times 100 plus field number, so world 2, field 3 reads
			// key 203; sortNo is then set to the field number that WorldField checks.
			_fieldForm 		= GameData.Instance.mFields.Get(World.instance.worldIndex * 100 + (i + 1));
			_fieldForm.sortNo = i + 1;
			
			fieldItems[i]	= _fieldForm;
			
			// 초기화
			fields[i].SetData(_fieldForm);
			fields[i].gameObject.transform.localPosition = new Vector3(fieldsPosition[worldIndex * FIELD_TOTAL + i, 0], fieldsPosition[worldIndex * FIELD_TOTAL + i, 1], fields[i].gameObject.transform.position.z);
		}

		for (int i = 0; i < 6; i++)
		{
			// Only the viewed world's road group is shown, and only if the player has reached that
			// world.
			if (worldIndex == i && GameDataManager.instance._worldStage >= World.instance.worldIndex)
			{
				loadPoints[i].SetActive(true);
			}
			
			else
			{
				loadPoints[i].SetActive(false);
			}
		}
		
		if (GameDataManager.instance._worldStage == World.instance.worldIndex)
		{
			for (int i = 0; i < loadPointTotal[worldIndex]; i++)
			{
				UISprite loadSprites = loadPoints[worldIndex].transform.FindChild("loadSprite_" + i).GetComponent<UISprite>();
				
				// On world 1, field 3, column 2 holds 7, so sprites 0 to 6 are lit.
				if (i < loadPointLength[worldIndex, (GameDataManager.instance._worldField - 1) % 8])
				{
					loadSprites.enabled = true;
				}
				
				else
				{	
					loadSprites.enabled = false;
				}
			}
			
			int 	min;   
			int 	max;  
			
			min	= loadPointLength[worldIndex, (GameDataManager.instance._worldField - 1) % 8];
			max = loadPointLength[worldIndex, (GameDataManager.instance._worldField - 1) % 8 + 1];
			
			int cell = max - min;
			int heroPositionNum;
			
			if (GameDataManager.instance._nowStage % 100 == 0)
			{
				heroPositionNum = max - 1;
			}
			
			else
			{
				// Splits each block of 100 stages across the field's road sprites: world 1, field
				// 3 gives min 7, max 10 and 100 / 3 = 33, so stage 250 maps to 7 + 49 / 33 = 8,
				// and stage 300 takes the last sprite, 9.
				heroPositionNum = min + (GameDataManager.instance._nowStage - 1) % 100 / (100 / cell);
			}
			
			UISprite loadSprite = loadPoints[worldIndex].transform.FindChild("loadSprite_" + heroPositionNum).GetComponent<UISprite>();
			
			heroPositionEffect = loadSprite.gameObject.transform.position;
		}
		
		else if (GameDataManager.instance._worldStage > World.instance.worldIndex)
		{
			// The player has passed this world, so its whole road is lit.
			for (int i = 0; i < loadPointTotal[worldIndex]; i++)
			{
				UISprite loadSprites = loadPoints[worldIndex].transform.FindChild("loadSprite_" + i).GetComponent<UISprite>();
				loadSprites.enabled = true;
			}
		}
		
		else
		{
			for (int i = 0; i < loadPointTotal[worldIndex]; i++)
			{
				UISprite loadSprites = loadPoints[worldIndex].transform.FindChild("loadSprite_" + i).GetComponent<UISprite>();
				loadSprites.enabled = false;
			}
		}
	}

    private void UpDateHeroPosition()
    {
        if (GameDataManager.instance._worldStage == World.instance.worldIndex)
        {
            spriteHeroPotion.gameObject.SetActive(true);
            spriteHeroPotion.gameObject.transform.position = heroPositionEffect;

            heroPositionEffectTime += Time.deltaTime;
			
			// Frame changes every 0.1 seconds through iconEffect_00000 to iconEffect_00006,
			// looping after seven frames.
			if (heroPositionEffectTime > 0.1f)
			{
				spriteHeroPotion.spriteName = "iconEffect_0000" + heroPositionIndex;
				heroPositionIndex++;				
				heroPositionEffectTime = 0f;
				
				if (heroPositionIndex > 6) heroPositionIndex = 0;
			}
		}
		
		else
		{
			spriteHeroPotion.gameObject.SetActive(false);
			
		}
    }
	
	void Update()
	{
		// The start request is cleared after one rebuild, so it is handled once per setting.
		if (GameUIManager.instance.worldStart)
		{
			WorldFieldData();		
			GameUIManager.instance.worldStart = false;
		}

		UpDateHeroPosition();
	}
}
