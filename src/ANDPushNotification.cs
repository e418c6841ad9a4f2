/*
 * On start, creates a GameObject with an ANDROIDPushNotificationObject and initializes GCM on it
 * with package, sender and key strings.
 */
using UnityEngine;

public class ANDPushNotification : MonoBehaviour
{
	void Start()
	{
		
		Debug.Log("Start ANDPushNotification");
		// パーツの生成はここで行う
		ANDROIDPushNotificationObject om 
			= new GameObject("ANDROIDPushNotificationObject")
					.AddComponent<ANDROIDPushNotificationObject>();

		// 何度でも呼ぼう！
		om.InitGCM("jp.dorlero.urashima", "YOUR_GCM_SENDER_ID", "YOUR_GCM_API_KEY");
	}
}
