/*
 * Draws one stage node on the world map. WorldStage passes each field record to SetData, which
 * resets the node and compares the viewed world and the node's sortNo with the player's
 * _worldStage and _worldField: earlier nodes get UnSelect, later ones Lock, and the current one
 * Select. Sprite names depend on whether the viewed world is 1 or later and on the node kind, with
 * every eighth sortNo a boss node and sortNo 1 the start node. DrawSpeechBubble places the bubble
 * by fieldType and fills the time warp gauge from the stored stars.
 */
using UnityEngine;

public class WorldField : MonoBehaviour
{
	public UISprite 		icon;									// 이미지
	public TweenPosition	iconTween;								// 오실레이션
	public UISprite			iconLock;								// 잠금
	public UISprite			timeWarpGage;							// TimeWarp 게이지
	public GameObject		objSpeechBubble;						// 말풍선
	
	[HideInInspector]
	public DataFormField	data;									// 필드 데이터
	[HideInInspector]
	public bool 			isOpend			= false;				// 오프닝 여부
	
	
	// Use this for initialization
	void Start ()
	{
		FindGameObjects();
		InitHUD();
	}
	
	void InitHUD()
	{
		
        // SpeechBubbleTouch must sit on the same GameObject; it gets the handler names as strings,
        // so renaming PressTouch or ReleaseTouch means changing them here too.
        SpeechBubbleTouch speechBubbleTouch = gameObject.GetComponent<SpeechBubbleTouch>();
		speechBubbleTouch.eventReciver = gameObject;
		speechBubbleTouch.PressTouchFunctonName = "PressTouch";
		speechBubbleTouch.ReleaseTouchFunctonName = "ReleaseTouch";
	}
		
	public void SetData(DataFormField fdata) // 이미지 로드 데이터
	{		
		data = fdata;
		
		icon.gameObject.SetActive(true);
		
		// The start node has no time warp gauge.
		if (data.sortNo == 1)
		{
			timeWarpGage.gameObject.SetActive(false);
		}
		
		else
		{
			timeWarpGage.gameObject.SetActive(true);
		}
		
		iconTween.enabled		 = false;
		iconLock.gameObject.SetActive(false);
		objSpeechBubble.SetActive(false);
		
		// 데이터가 없을 경우 - 빈 스테이지
		if (fdata == null)
		{
			isOpend = false;
			return;
		}
		
		// 현재 스테이지보다 이전
		if (World.instance.worldIndex < GameDataManager.instance._worldStage)
		{
			UnSelect();
		}

		// 현재 스테이지보다 최근
		else if (World.instance.worldIndex > GameDataManager.instance._worldStage)
		{
			Lock();
		}
		
		// 같은거
		else if (World.instance.worldIndex == GameDataManager.instance._worldStage)
		{
			if (data.sortNo < GameDataManager.instance._worldField)
			{
				UnSelect();
			}
	
			else if (data.sortNo == GameDataManager.instance._worldField)
			{
				Select();
			}
			
			else
			{
				Lock();
			}
		}
		
		DrawSpeechBubble();
	}
	
	void FindGameObjects()
	{
	}

	public void Lock()
	{
		if (World.instance.worldIndex == 1)
		{
			// With eight fields per world, sortNo 8 is the only boss node.
			if (data.sortNo % 8 == 0) 	icon.spriteName = "btn_stage_boss_dis"; 	// 보스
			else if (data.sortNo == 1)
			{
				icon.spriteName = "btn_stage_start_dis";
				icon.enabled = true;
			}
			else						icon.spriteName = "btn_stage_normal_dis"; 	// 일반
		}
		
		else if (World.instance.worldIndex >= 2)
		{
			if (data.sortNo % 8 == 0) 	icon.spriteName = "btn_stage2_boss_dis"; 	// 보스
			else if (data.sortNo == 1)
			{
				icon.spriteName = "btn_stage_start_dis";
				// In worlds 2 and later the start node's icon is turned off, and the lock icon
				// below stays hidden for it.
				icon.enabled = false;
			}
			else 						icon.spriteName = "btn_stage2_normal_dis"; 	// 일반
		}

		icon.MakePixelPerfect();

		if (World.instance.worldIndex >= 2 && data.sortNo == 1) iconLock.gameObject.SetActive(false);
		else													iconLock.gameObject.SetActive(true);
	}
	
	public void Select()
	{
		if (World.instance.worldIndex == 1)
		{
			if (data.sortNo % 8 == 0) 	icon.spriteName = "btn_stage_boss_select"; 	// 보스
			else if (data.sortNo == 1)
			{
				icon.spriteName = "btn_stage_start_select";
				icon.enabled = true;
			}
			else						icon.spriteName = "btn_stage_normal_select"; 	// 일반
		}
		
		else if (World.instance.worldIndex >= 2)
		{
			if (data.sortNo % 8 == 0) 	icon.spriteName = "btn_stage2_boss_select"; 	// 보스
			else if (data.sortNo == 1)
			{
				icon.spriteName = "btn_stage_start_select";
				icon.enabled = false;
			}
			else						icon.spriteName = "btn_stage2_normal_select"; 	// 일반
		}
		
		icon.MakePixelPerfect();

		// Only the current node oscillates; UnSelect stops the tween and rewinds it, and SetData
		// disables it before choosing a state.
		iconTween.enabled = true;
	}
	
	public void UnSelect()
	{
		if (World.instance.worldIndex == 1)
		{
			if (data.sortNo % 8 == 0) 	icon.spriteName = "btn_stage_boss_up";	 	// 보스
			else if (data.sortNo == 1)
			{
				icon.spriteName = "btn_stage_start_up";
				icon.enabled = true;
			}
			else						icon.spriteName = "btn_stage_normal_up"; 	// 일반
		}
		
		else if (World.instance.worldIndex >= 2)
		{
			if (data.sortNo % 8 == 0) 	icon.spriteName = "btn_stage2_boss_up"; 	// 보스
			else if (data.sortNo == 1)
			{
				icon.spriteName = "btn_stage_start_up";
				icon.enabled = false;
			}
			else					    icon.spriteName = "btn_stage2_normal_up"; 	// 일반
		}
		
		icon.MakePixelPerfect();

		iconTween.enabled = false;
		iconTween.ResetToBeginning();
	}
	
	private void PressTouch()
	{
	}
	
	private void ReleaseTouch()
	{
		// The bubble closes on release; SetData also hides it.
		objSpeechBubble.SetActive(false);
	}
	
	private void DrawSpeechBubble()
	{
		Vector3 sbVector 	= objSpeechBubble.transform.localPosition;
		Vector3 lbVector 	= objSpeechBubble.transform.FindChild("Label").transform.localPosition; 
		
		// Left types put the bubble at x 17 and right types at x -17, down types below the node
		// and up types above; boss nodes sit 20 farther out (125 instead of 105), and the sprite
		// is flipped to point at the node.
		if (data.fieldType == 0) // left_down
		{
			if (data.sortNo % 8 == 0) 
			{
				objSpeechBubble.transform.localPosition = new Vector3(17f, -125f, sbVector.z);
			}
			else
			{
				objSpeechBubble.transform.localPosition = new Vector3(17f, -105f, sbVector.z);
			}
	
			objSpeechBubble.transform.FindChild("Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
			objSpeechBubble.transform.FindChild("Label").transform.localPosition = new Vector3(lbVector.x, -12f, lbVector.z);
		}
		
		else if (data.fieldType == 1) // right_down
		{
			if (data.sortNo % 8 == 0) 
			{
				objSpeechBubble.transform.localPosition = new Vector3(-17f, -125f, sbVector.z);
			}
			
			else
			{
				objSpeechBubble.transform.localPosition = new Vector3(-17f, -105f, sbVector.z);
			}
			
			objSpeechBubble.transform.FindChild("Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
			objSpeechBubble.transform.FindChild("Label").transform.localPosition = new Vector3(lbVector.x, -12f, lbVector.z);
		}
		
		if (data.fieldType == 2) // left_up
		{
			if (data.sortNo % 8 == 0) 
			{
				objSpeechBubble.transform.localPosition = new Vector3(17f, 125f, sbVector.z);
			}
			
			else
			{
				objSpeechBubble.transform.localPosition = new Vector3(17f, 105f, sbVector.z);
			}
			
			objSpeechBubble.transform.FindChild("Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
			objSpeechBubble.transform.FindChild("Label").transform.localPosition = new Vector3(lbVector.x, 12f, lbVector.z);
		}
		
		else if (data.fieldType == 3) // right_up
		{
			if (data.sortNo % 8 == 0) 
			{
				objSpeechBubble.transform.localPosition = new Vector3(-17f, 125f, sbVector.z);
			}
			
			else
			{
				objSpeechBubble.transform.localPosition = new Vector3(-17f, 105f, sbVector.z);
			}
			
			objSpeechBubble.transform.FindChild("Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Both;
			objSpeechBubble.transform.FindChild("Label").transform.localPosition = new Vector3(lbVector.x, 12f, lbVector.z);
		}
		
		// Stars are stored per world in blocks of CASTLE_TOTAL: world 2, sortNo 3 reads index 2 +
		// CASTLE_TOTAL, and 3 stars fill the gauge to 0.6.
		int fieldIndex	= (data.sortNo - 1) + (World.instance.worldIndex - 1) * GameUIManager.CASTLE_TOTAL;
		timeWarpGage.fillAmount = GameDataManager.instance._worldStar[fieldIndex] / 5f;
	}
}
