/*
 * Jitters up to three objects' local position and rotation in a short, decaying shake, then puts
 * them back. StartShake saves each object's pose and sets the strength. FixedUpdate moves the
 * objects by random offsets scaled by that strength and lowers it every physics step. Once the
 * strength reaches zero, it restores the saved poses and clears the slots so a new shake can
 * start.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's first Start has run.
    /// </summary>
    public static Shake instance;
    float shake_intensity;
    float shake_decay = 0.002f; // 흔들림이 Decay되는 속도
    float coef_shake_intensity = 0.1f;  // 흔들림의 강도
    bool shake_check = false;
    GameObject[] objShake = new GameObject[3];
    Vector3[] originPosition = new Vector3[3];
    /// <summary>
    /// Hold three saved poses, indexed like the array passed to StartShake.
    /// </summary>
    Quaternion[] originRotation = new Quaternion[3];

	void Start ()
    {
        instance = this;
	}

	void FixedUpdate ()
    {
        if (shake_intensity > 0)      // 흔들림의 강도가 0보다 큰 경우
        {
            for (int i = 0; i < objShake.Length; i++)
            {
                objShake[i].transform.localPosition = originPosition[i] + UnityEngine.Random.insideUnitSphere * shake_intensity;                
                objShake[i].transform.localRotation = new Quaternion(
                    originRotation[i].x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 1,
                    originRotation[i].y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 1,
                    originRotation[i].z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 1,
                    originRotation[i].w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * 1);
            }
            // Starting from 0.1 and dropping 0.002 per step, the shake lasts about 50 fixed steps.
            shake_intensity -= shake_decay;
        }
        else
        {
            // 강도가 0이 될 경우 흔들림 종료
            for (int i = 0; i < objShake.Length; i++)
            {
                if(objShake[i])
                {
                    objShake[i].transform.localPosition = originPosition[i];
                    objShake[i].transform.localRotation = originRotation[i];
                    // Clears the stored reference so later idle steps skip it. Because objShake is
                    // the caller's own array, the caller's entries become null too.
                    objShake[i] = null;
                }
            }
            shake_check = false;
            shake_intensity = 0;
        }
	}

    public void StartShake(GameObject[] obj)
    {
        if (shake_intensity == 0 && !shake_check)
        {
            shake_check = true;
            objShake = obj;
            for (int i = 0; i < objShake.Length; i++)
            {
                originPosition[i] = objShake[i].transform.localPosition;
                originRotation[i] = objShake[i].transform.localRotation;
                shake_intensity = coef_shake_intensity;
            }
        }        
    }
}
