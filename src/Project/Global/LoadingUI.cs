/*
 * Drives the in-scene loading overlay. It animates a sprite every frame and hides itself once it
 * has been shown for more than 15 seconds. Show resets that timer, so each Show(true) call
 * restarts the 15 seconds. Start shows it as soon as the component runs.
 */
using UnityEngine;

[AddComponentMenu("Project/Global/LoadingUI")]
/// <summary>
/// 씬 내부 로딩 UI.
/// </summary>
public class LoadingUI : MonoBehaviour
{
    private const float ROTATE_VELOCITY = 1.5f;

    /*****************************************************************/
    /* About Object                                                  */
    /*****************************************************************/
    private GameObject m_LoadingSpriteObj;
    private Vector3 m_IconRotateAxis;

    
    private UISprite m_LoadingSprite;
    private int m_nLoadingCnt;
    private float m_fLoadingTime;
    /*****************************************************************/
    /* About Function                                                */
    /*****************************************************************/
    public LoadingUI()
    {
    }

    private void Start()
    {
        FindGameObjects();
        m_nLoadingCnt = 0;
        Show(true);
    }

    private void Update()
    {
        // Names run from loadingChar_00000 to loadingChar_00014; for example, count 3 gives
        // "loadingChar_00003". At 15 the count resets without setting a sprite, so one loop takes
        // 16 frames.
        if (m_nLoadingCnt < 15)
        {
            m_LoadingSprite.spriteName = "loadingChar_" + m_nLoadingCnt.ToString("00000");
            m_nLoadingCnt++;
        }
        else
        {
            m_nLoadingCnt = 0;
        }

        if (gameObject.activeSelf)
        {
            m_fLoadingTime += Time.deltaTime;

            // After 15 seconds of being active the overlay hides itself, even if no caller has
            // called Show(false).
            if (m_fLoadingTime > 15f)
            {
                m_fLoadingTime = 0f;
                Show(false);
            }
        }
        else
        {
            m_fLoadingTime = 0f;
        }
    }

    public void Show(bool show)
    {
        // Resetting here lets each fresh Show(true) start a full 15-second timeout.
        m_fLoadingTime = 0f;
        gameObject.SetActive(show);
    }

    private void FindGameObjects()
    {
        m_LoadingSpriteObj = gameObject.transform.FindChild("LoadingSprite").gameObject;        
        m_LoadingSprite = m_LoadingSpriteObj.GetComponent<UISprite>();
    }
}
