/*
 * Keeps the five-tab bottom board in step with GameUIManager's menu state and gates those tabs
 * during the tutorial. Update compares the current menu state with the last one it applied. On a
 * change it highlights the matching tab's icon, check mark and label, and dims and lowers the
 * rest. The child objects and baseline heights come from FindGameObjects in Start, so Update
 * relies on Start having run. SetTutorialStep enables or disables objBoardToggle entries and opens
 * popups by tutorial step, and the two private delegates advance the step when those popups are
 * answered.
 */
using UnityEngine;

public class DownBoard : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so it is set only once this object's Start has run.
	/// </summary>
	public static DownBoard instance;

	/// <summary>
	/// Indexed 0 to 4 by SetTutorialStep, so it needs at least five entries.
	/// </summary>
	public GameObject[] objBoardToggle;

	/// <summary>
	/// Children of each tab, found by path in FindGameObjects: icon sprite, check-mark sprite and
	/// label.
	/// </summary>
	GameObject questIcon;
	GameObject questChecked;
	GameObject questLabel;
	GameObject weaponIcon;
	GameObject weaponChecked;
	GameObject weaponLabel;
	GameObject treasureIcon;
	GameObject treasureChecked;
	GameObject treasureLabel;
	GameObject itemIcon;
	GameObject itemChecked;
	GameObject itemLabel;
	GameObject gemIcon;
	GameObject gemChecked;
	GameObject gemLabel;

	/// <summary>
	/// Resting heights read from the quest tab; the selected tab sits 7 units (icon) and 8 units
	/// (label) above them.
	/// </summary>
	float iconPositionY;
	float labelPositionY;

	/// <summary>
	/// Last menu state applied by Update, kept as an int so it can hold the TOTAL sentinel.
	/// </summary>
	private int downState;

	// Use this for initialization
	void Start()
	{
		instance = this;
		// TOTAL is used as a sentinel, so the first Update applies the board unless the menu state
		// is itself TOTAL.
		downState = (int)GameUIManager.eMENUSTATE.TOTAL;

		// Runs after instance is set, and captures the baselines before any tab has been raised.
		FindGameObjects();
	}

	void Update()
	{
		// Polled every frame; the styling below runs only when the state differs from downState.
		int state = (int)GameUIManager.instance._MenuState;

		if(downState != state)
		{
			// Stored before styling, so a state outside the five handled ones is recorded and
			// leaves the board as it was.
			downState = state;
			if(GameUIManager.instance._MenuState == GameUIManager.eMENUSTATE.QUEST)
			{
				// Selected tab: icon fully opaque, others at half alpha, and only its check mark
				// visible.
				questIcon.GetComponent<UISprite>().alpha = 1f;
				weaponIcon.GetComponent<UISprite>().alpha = 0.5f;
				treasureIcon.GetComponent<UISprite>().alpha = 0.5f;
				itemIcon.GetComponent<UISprite>().alpha = 0.5f;
				gemIcon.GetComponent<UISprite>().alpha = 0.5f;

				questChecked.GetComponent<UISprite>().alpha = 1f;
				weaponChecked.GetComponent<UISprite>().alpha = 0f;
				treasureChecked.GetComponent<UISprite>().alpha = 0f;
				itemChecked.GetComponent<UISprite>().alpha = 0f;
				gemChecked.GetComponent<UISprite>().alpha = 0f;

				// The selected tab's icon and label are raised above the baselines and every other
				// tab is reset to them, so a switch needs no memory of the previous tab.
				questIcon.transform.localPosition = new Vector3(questIcon.transform.localPosition.x,iconPositionY + 7f,questIcon.transform.localPosition.z);
				questLabel.transform.localPosition = new Vector3(questLabel.transform.localPosition.x,labelPositionY + 8f,questLabel.transform.localPosition.z);
				weaponIcon.transform.localPosition = new Vector3(weaponIcon.transform.localPosition.x,iconPositionY,weaponIcon.transform.localPosition.z);
				weaponLabel.transform.localPosition = new Vector3(weaponLabel.transform.localPosition.x,labelPositionY,weaponLabel.transform.localPosition.z);
				treasureIcon.transform.localPosition = new Vector3(treasureIcon.transform.localPosition.x,iconPositionY,treasureIcon.transform.localPosition.z);
				treasureLabel.transform.localPosition = new Vector3(treasureLabel.transform.localPosition.x,labelPositionY,treasureLabel.transform.localPosition.z);
				itemIcon.transform.localPosition = new Vector3(itemIcon.transform.localPosition.x,iconPositionY,itemIcon.transform.localPosition.z);
				itemLabel.transform.localPosition = new Vector3(itemLabel.transform.localPosition.x,labelPositionY,itemLabel.transform.localPosition.z);
				gemIcon.transform.localPosition = new Vector3(gemIcon.transform.localPosition.x,iconPositionY,gemIcon.transform.localPosition.z);
				gemLabel.transform.localPosition = new Vector3(gemLabel.transform.localPosition.x,labelPositionY,gemLabel.transform.localPosition.z);
			}
			else if(GameUIManager.instance._MenuState == GameUIManager.eMENUSTATE.WEAPON)
			{
				// Same pattern as the quest branch, with the weapon tab selected.
				questIcon.GetComponent<UISprite>().alpha = 0.5f;
				weaponIcon.GetComponent<UISprite>().alpha = 1f;
				treasureIcon.GetComponent<UISprite>().alpha = 0.5f;
				itemIcon.GetComponent<UISprite>().alpha = 0.5f;
				gemIcon.GetComponent<UISprite>().alpha = 0.5f;
				
				questChecked.GetComponent<UISprite>().alpha = 0f;
				weaponChecked.GetComponent<UISprite>().alpha = 1f;
				treasureChecked.GetComponent<UISprite>().alpha = 0f;
				itemChecked.GetComponent<UISprite>().alpha = 0f;
				gemChecked.GetComponent<UISprite>().alpha = 0f;
				
				questIcon.transform.localPosition = new Vector3(questIcon.transform.localPosition.x,iconPositionY,questIcon.transform.localPosition.z);
				questLabel.transform.localPosition = new Vector3(questLabel.transform.localPosition.x,labelPositionY,questLabel.transform.localPosition.z);
				weaponIcon.transform.localPosition = new Vector3(weaponIcon.transform.localPosition.x,iconPositionY + 7f,weaponIcon.transform.localPosition.z);
				weaponLabel.transform.localPosition = new Vector3(weaponLabel.transform.localPosition.x,labelPositionY + 8f,weaponLabel.transform.localPosition.z);
				treasureIcon.transform.localPosition = new Vector3(treasureIcon.transform.localPosition.x,iconPositionY,treasureIcon.transform.localPosition.z);
				treasureLabel.transform.localPosition = new Vector3(treasureLabel.transform.localPosition.x,labelPositionY,treasureLabel.transform.localPosition.z);
				itemIcon.transform.localPosition = new Vector3(itemIcon.transform.localPosition.x,iconPositionY,itemIcon.transform.localPosition.z);
				itemLabel.transform.localPosition = new Vector3(itemLabel.transform.localPosition.x,labelPositionY,itemLabel.transform.localPosition.z);
				gemIcon.transform.localPosition = new Vector3(gemIcon.transform.localPosition.x,iconPositionY,gemIcon.transform.localPosition.z);
				gemLabel.transform.localPosition = new Vector3(gemLabel.transform.localPosition.x,labelPositionY,gemLabel.transform.localPosition.z);
			}
			else if(GameUIManager.instance._MenuState == GameUIManager.eMENUSTATE.TREASURE)
			{
				// Same pattern, with the treasure tab selected and the others dimmed and lowered.
				questIcon.GetComponent<UISprite>().alpha = 0.5f;
				weaponIcon.GetComponent<UISprite>().alpha = 0.5f;
				treasureIcon.GetComponent<UISprite>().alpha = 1f;
				itemIcon.GetComponent<UISprite>().alpha = 0.5f;
				gemIcon.GetComponent<UISprite>().alpha = 0.5f;
				
				questChecked.GetComponent<UISprite>().alpha = 0f;
				weaponChecked.GetComponent<UISprite>().alpha = 0f;
				treasureChecked.GetComponent<UISprite>().alpha = 1f;
				itemChecked.GetComponent<UISprite>().alpha = 0f;
				gemChecked.GetComponent<UISprite>().alpha = 0f;
				
				questIcon.transform.localPosition = new Vector3(questIcon.transform.localPosition.x,iconPositionY,questIcon.transform.localPosition.z);
				questLabel.transform.localPosition = new Vector3(questLabel.transform.localPosition.x,labelPositionY,questLabel.transform.localPosition.z);
				weaponIcon.transform.localPosition = new Vector3(weaponIcon.transform.localPosition.x,iconPositionY,weaponIcon.transform.localPosition.z);
				weaponLabel.transform.localPosition = new Vector3(weaponLabel.transform.localPosition.x,labelPositionY,weaponLabel.transform.localPosition.z);
				treasureIcon.transform.localPosition = new Vector3(treasureIcon.transform.localPosition.x,iconPositionY + 7f,treasureIcon.transform.localPosition.z);
				treasureLabel.transform.localPosition = new Vector3(treasureLabel.transform.localPosition.x,labelPositionY + 8f,treasureLabel.transform.localPosition.z);
				itemIcon.transform.localPosition = new Vector3(itemIcon.transform.localPosition.x,iconPositionY,itemIcon.transform.localPosition.z);
				itemLabel.transform.localPosition = new Vector3(itemLabel.transform.localPosition.x,labelPositionY,itemLabel.transform.localPosition.z);
				gemIcon.transform.localPosition = new Vector3(gemIcon.transform.localPosition.x,iconPositionY,gemIcon.transform.localPosition.z);
				gemLabel.transform.localPosition = new Vector3(gemLabel.transform.localPosition.x,labelPositionY,gemLabel.transform.localPosition.z);
			}
			else if(GameUIManager.instance._MenuState == GameUIManager.eMENUSTATE.ITEM)
			{
				// Same pattern, with the item tab selected and the others dimmed and lowered.
				questIcon.GetComponent<UISprite>().alpha = 0.5f;
				weaponIcon.GetComponent<UISprite>().alpha = 0.5f;
				treasureIcon.GetComponent<UISprite>().alpha = 0.5f;
				itemIcon.GetComponent<UISprite>().alpha = 1f;
				gemIcon.GetComponent<UISprite>().alpha = 0.5f;
				
				questChecked.GetComponent<UISprite>().alpha = 0f;
				weaponChecked.GetComponent<UISprite>().alpha = 0f;
				treasureChecked.GetComponent<UISprite>().alpha = 0f;
				itemChecked.GetComponent<UISprite>().alpha = 1f;
				gemChecked.GetComponent<UISprite>().alpha = 0f;
				
				questIcon.transform.localPosition = new Vector3(questIcon.transform.localPosition.x,iconPositionY,questIcon.transform.localPosition.z);
				questLabel.transform.localPosition = new Vector3(questLabel.transform.localPosition.x,labelPositionY,questLabel.transform.localPosition.z);
				weaponIcon.transform.localPosition = new Vector3(weaponIcon.transform.localPosition.x,iconPositionY,weaponIcon.transform.localPosition.z);
				weaponLabel.transform.localPosition = new Vector3(weaponLabel.transform.localPosition.x,labelPositionY,weaponLabel.transform.localPosition.z);
				treasureIcon.transform.localPosition = new Vector3(treasureIcon.transform.localPosition.x,iconPositionY,treasureIcon.transform.localPosition.z);
				treasureLabel.transform.localPosition = new Vector3(treasureLabel.transform.localPosition.x,labelPositionY,treasureLabel.transform.localPosition.z);
				itemIcon.transform.localPosition = new Vector3(itemIcon.transform.localPosition.x,iconPositionY + 7f,itemIcon.transform.localPosition.z);
				itemLabel.transform.localPosition = new Vector3(itemLabel.transform.localPosition.x,labelPositionY + 8f,itemLabel.transform.localPosition.z);
				gemIcon.transform.localPosition = new Vector3(gemIcon.transform.localPosition.x,iconPositionY,gemIcon.transform.localPosition.z);
				gemLabel.transform.localPosition = new Vector3(gemLabel.transform.localPosition.x,labelPositionY,gemLabel.transform.localPosition.z);
			}
			else if(GameUIManager.instance._MenuState == GameUIManager.eMENUSTATE.GEM)
			{
				// Same pattern, with the gem tab selected and the others dimmed and lowered.
				questIcon.GetComponent<UISprite>().alpha = 0.5f;
				weaponIcon.GetComponent<UISprite>().alpha = 0.5f;
				treasureIcon.GetComponent<UISprite>().alpha = 0.5f;
				itemIcon.GetComponent<UISprite>().alpha = 0.5f;
				gemIcon.GetComponent<UISprite>().alpha = 1f;
				
				questChecked.GetComponent<UISprite>().alpha = 0f;
				weaponChecked.GetComponent<UISprite>().alpha = 0f;
				treasureChecked.GetComponent<UISprite>().alpha = 0f;
				itemChecked.GetComponent<UISprite>().alpha = 0f;
				gemChecked.GetComponent<UISprite>().alpha = 1f;
				
				questIcon.transform.localPosition = new Vector3(questIcon.transform.localPosition.x,iconPositionY,questIcon.transform.localPosition.z);
				questLabel.transform.localPosition = new Vector3(questLabel.transform.localPosition.x,labelPositionY,questLabel.transform.localPosition.z);
				weaponIcon.transform.localPosition = new Vector3(weaponIcon.transform.localPosition.x,iconPositionY,weaponIcon.transform.localPosition.z);
				weaponLabel.transform.localPosition = new Vector3(weaponLabel.transform.localPosition.x,labelPositionY,weaponLabel.transform.localPosition.z);
				treasureIcon.transform.localPosition = new Vector3(treasureIcon.transform.localPosition.x,iconPositionY,treasureIcon.transform.localPosition.z);
				treasureLabel.transform.localPosition = new Vector3(treasureLabel.transform.localPosition.x,labelPositionY,treasureLabel.transform.localPosition.z);
				itemIcon.transform.localPosition = new Vector3(itemIcon.transform.localPosition.x,iconPositionY,itemIcon.transform.localPosition.z);
				itemLabel.transform.localPosition = new Vector3(itemLabel.transform.localPosition.x,labelPositionY,itemLabel.transform.localPosition.z);
				gemIcon.transform.localPosition = new Vector3(gemIcon.transform.localPosition.x,iconPositionY + 7f,gemIcon.transform.localPosition.z);
				gemLabel.transform.localPosition = new Vector3(gemLabel.transform.localPosition.x,labelPositionY + 8f,gemLabel.transform.localPosition.z);
			}
		}
	}

	/// <summary>
	/// Must run before the first Update that sees a tab state, since Update dereferences every
	/// field set here.
	/// </summary>
	void FindGameObjects()
	{
		// FindChild returns null for a missing path, so each of these lines throws if a child is
		// renamed or moved.
		questIcon = transform.FindChild ("Quest/icon").gameObject;
		questLabel = transform.FindChild ("Quest/Label").gameObject;
		questChecked = transform.FindChild ("Quest/checked").gameObject;
		weaponIcon = transform.FindChild ("Weapon/icon").gameObject;
		weaponLabel = transform.FindChild ("Weapon/Label").gameObject;
		weaponChecked = transform.FindChild ("Weapon/checked").gameObject;
		treasureIcon = transform.FindChild ("Treasure/icon").gameObject;
		treasureLabel = transform.FindChild ("Treasure/Label").gameObject;
		treasureChecked = transform.FindChild ("Treasure/checked").gameObject;
		itemIcon = transform.FindChild ("Item/icon").gameObject;
		itemLabel = transform.FindChild ("Item/Label").gameObject;
		itemChecked = transform.FindChild ("Item/checked").gameObject;
		gemIcon = transform.FindChild ("Gem/icon").gameObject;
		gemLabel = transform.FindChild ("Gem/Label").gameObject;
		gemChecked = transform.FindChild ("Gem/checked").gameObject;

		// Every tab is placed at the quest tab's heights, so the tabs are expected to share one
		// resting height.
		iconPositionY = questIcon.transform.localPosition.y;
		labelPositionY = questLabel.transform.localPosition.y;
	}

	/// <summary>
	/// Closes every popup, then sets which bottom tabs can be toggled for ConfigData.TutorialStep
	/// and opens that step's popup. Steps 10 and up unlock all five tabs and select the first.
	/// </summary>
	public void SetTutorialStep()
	{
		GLS.Inst.PopupMgr.DestroyAllPopup();
			
		// Steps below 9 show the step popup with empty text; step 3 matches no branch and keeps
		// the toggles as they were.
		if(GLS.Inst.ConfigData.TutorialStep < 9)
		{
			TutorialStepPopup pop = GLS.Inst.PopupMgr.ShowPopup(PopupType.TutorialStep) as TutorialStepPopup;
			pop.SetMessageText(string.Empty);
			
			// At step 2 or below, only tab 0 can be toggled.
			if(GLS.Inst.ConfigData.TutorialStep <= 2)
			{
				for(int i = 0; i < 5; ++i)
				{
					if(i == 0)
					{
						objBoardToggle[i].GetComponent<UIToggle>().enabled = true;
					}
					else
					{				
						objBoardToggle[i].GetComponent<UIToggle>().enabled = false;
					}
				}
			}
			else if(GLS.Inst.ConfigData.TutorialStep == 4)
			{
				// Step 4 opens tabs 0 and 1.
				for(int i = 0; i < 5; ++i)
				{
					if(i <= 1)
					{
						objBoardToggle[i].GetComponent<UIToggle>().enabled = true;
					}
					else
					{				
						objBoardToggle[i].GetComponent<UIToggle>().enabled = false;
					}
				}
			}
			
			else if(GLS.Inst.ConfigData.TutorialStep == 5)
			{
				// Set Treasure Button On
				objBoardToggle[1].GetComponent<UIToggle>().enabled = true;
				objBoardToggle[1].GetComponent<UIToggle>().value = true;
				
				// The other tabs are both disabled and deselected, so tab 1 is the only selected
				// one.
				for(int i = 0; i < 5; ++i)
				{
					if(i == 1)
						continue;
					
					objBoardToggle[i].GetComponent<UIToggle>().enabled = false;
					objBoardToggle[i].GetComponent<UIToggle>().value = false;
				}
			}
			else if(GLS.Inst.ConfigData.TutorialStep == 6)
			{
				//Set Worling Button off
				GameUIManager.instance.SetWorldActive(false);
					
				// Set Treasure Button On
				objBoardToggle[1].GetComponent<UIToggle>().enabled = true;
				objBoardToggle[1].GetComponent<UIToggle>().value = true;
					
				//Set Weapon Button On
				objBoardToggle[2].GetComponent<UIToggle>().enabled = true;
				// Tab 2 becomes clickable but stays unselected, so tab 1 remains shown until the
				// player picks tab 2.
				objBoardToggle[2].GetComponent<UIToggle>().value = false;
					
				// The remaining tabs 0, 3 and 4 are disabled and deselected.
				for(int i = 0; i < 5; ++i)
				{
					if(i == 1)
						continue;
					
					if(i == 2)
						continue;
					
					objBoardToggle[i].GetComponent<UIToggle>().enabled = false;
					objBoardToggle[i].GetComponent<UIToggle>().value = false;
				}
			}
			else if(GLS.Inst.ConfigData.TutorialStep == 7 ||
				GLS.Inst.ConfigData.TutorialStep == 8)
			{
				// Steps 7 and 8 allow only tab 2, without changing which tab is selected.
				for(int i = 0; i < 5; ++i)
				{
					if(i == 2)
					{
						objBoardToggle[i].GetComponent<UIToggle>().enabled = true;
					}
					else
					{
						objBoardToggle[i].GetComponent<UIToggle>().enabled = false;
					}
				}
			}
		}
			
		// Checked outside the step-below-9 block, so step 9 shows no step popup, only the alert.
		if(GLS.Inst.ConfigData.TutorialStep == 9)
		{
			for(int i = 0; i < 5; ++i)
			{
				if(i == 2)
				{
					objBoardToggle[i].GetComponent<UIToggle>().enabled = true;
				}
				else
				{
					objBoardToggle[i].GetComponent<UIToggle>().enabled = false;
				}
			}
			
			AlertPopup pop = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			pop.SetMessageText(	Localization.Get("timewarpPreTitle"), Localization.Get("timewarpPreInfo"));
			// Answering the alert runs TimeWarpPreTutorialAlertDele, which moves the step on to
			// 10.
			pop.SetDelegate (TimeWarpPreTutorialAlertDele);
		}
		else if(GLS.Inst.ConfigData.TutorialStep == 10)
		{
			TimeWarpKeytPopup pop = GLS.Inst.PopupMgr.ShowPopup(PopupType.TimeWarpKey) as TimeWarpKeytPopup;
			pop.SetMessageText(	Localization.Get("timewarpAfterTitle"), Localization.Get("timewarpAfterInfo"));
			// Its delegate moves step 10 to 100, so this popup appears only while the step is
			// still 10.
			pop.SetDelegate (TimeWarpTutorialAlertDele);
		}
		
		// Also runs right after the step 10 popup; step 100 reaches only this block.
		if(GLS.Inst.ConfigData.TutorialStep >= 10)
		{
			for(int i = 0; i < 5; ++i)
			{
				objBoardToggle[i].GetComponent<UIToggle>().enabled = true;
			}
			// Tab 0 is selected and the rest cleared, so the board opens on the first tab.
			for(int k = 0; k < 5; ++k)
			{
				if(k == 0)
				{
					objBoardToggle[k].GetComponent<UIToggle>().value = true;
				}
				else
				{
					objBoardToggle[k].GetComponent<UIToggle>().value = false;
				}
			}
		}
	}

	public void TreasureIconEffect()
	{
		// Resets to normal size first, so a repeated call restarts from scale 1 instead of the
		// current size.
		Vector3 vStart = new Vector3(1f, 1f, 1f);
		// Vector3.Scale multiplies per axis, so the target is 1.5 on each axis, reached over 7
		// seconds.
		Vector3 vEnd = new Vector3(1.5f, 1.5f, 1.5f);
		
		treasureIcon.transform.localScale = vStart;
		// Requires a TweenScale already on the icon; its curve is read before Begin and assigned
		// to the returned tweener.
		AnimationCurve anicurve = treasureIcon.GetComponent<TweenScale>().animationCurve;
		// 트윈	
		TweenScale.Begin(treasureIcon, 7f, Vector3.Scale(vStart, vEnd)).animationCurve = anicurve;
	}

	void TimeWarpPreTutorialAlertDele()
	{
		// The guard keeps a second answer from advancing past 10 or re-running the setup below.
		if(GLS.Inst.ConfigData.TutorialStep == 9)
		{
			GLS.Inst.ConfigData.TutorialStep += 1;
			
			// Shows the quest board and hides the treasure board before InitReincarnation runs.
			GameUIManager.instance.questBoardObj.SetActive(true);
			GameUIManager.instance.treasureBoardObj.SetActive(false);
			
			// Reached only on the 9-to-10 transition because of the guard above.
			GLS.Inst.TapjoyMgr.CreateFinishedTutorialPlacement();
			
			GameUIManager.instance.InitReincarnation();
		}
	}

	void TimeWarpTutorialAlertDele()
	{
		// Step 100 puts the player past every tutorial branch in SetTutorialStep except the final
		// unlock.
		if(GLS.Inst.ConfigData.TutorialStep == 10)
			GLS.Inst.ConfigData.TutorialStep = 100;
		
		// Runs at any step; Rebind resets the key's animator so its animation plays from the
		// start.
		GameUIManager.instance.objTimeWarpKey.SetActive(true);
		GameUIManager.instance.objTimeWarpKey.GetComponent<Animator>().Rebind();
	}
}
