using UnityEngine;

/// <summary>
/// Lists this component under Project/Global in the Add Component menu.
/// </summary>
[AddComponentMenu("Project/Global/IAPManager")]
/// <summary>
/// 인앱 결제. 결제는 GemShopList, GemBoard 가 Prime31 로 직접 한다.
/// </summary>
public class IAPManager : MonoBehaviour
{
}
