using UnityEngine;

public class ItemBoard : MonoBehaviour 
{
	// Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
		// Runs once per entry to the item tab: it plays the sound, sets ITEM and turns the hero
		// select sprite off.
		if(GameUIManager.instance._MenuState != GameUIManager.eMENUSTATE.ITEM)
		{
			GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonDownTab );
			GameUIManager.instance._MenuState = GameUIManager.eMENUSTATE.ITEM;
			GameUIManager.instance.ChangeHeroSelectSprite(false);
		}
    }
}
