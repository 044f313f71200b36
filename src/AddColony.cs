/*
 * Sets up AdColony video ads on Awake and plays a video for one zone when ShowVideo is called.
 * When a video finishes, every script on this GameObject is sent a GetMainOfCon message.
 */
using UnityEngine;

public class AddColony : MonoBehaviour {

	void Awake()
	{
		Initialize();
	}

	public void ShowVideo() {
		PlayAVideo("YOUR_ADCOLONY_ZONE_ID");
	}

	 //パブリッシャIDとAppIDを代入して初期化します。
	public void Initialize() { 
		//ビデオ広告の再生が終了したときの処理を登録します。
		AdColony.OnVideoFinished = OnVideoFinished; 
	
		AdColony.Configure( 
		"version:1.0,store:google",  //バージョン番号とそのGoogle Playストアを表示
		"YOUR_ADCOLONY_APP_ID",  //アプリID
		new string[] { "YOUR_ADCOLONY_ZONE_ID", "", "" }); 
	} 
	 
	//ビデオを再生します。渡す変数は各ゾーンIDになります。
	public void PlayAVideo(string zoneID) { 
		//AdColonyのビデオを見ることができないデバイスの場合は何もしません。
		 if(AdColony.IsVideoAvailable(zoneID)) 
		{ 
			Debug.Log("Play AdColony Video");
			AdColony.ShowVideoAd(zoneID); //ビデオを再生します。
		} 
		else { 
			Debug.Log("Video Not Available");
		}
	} 
	//動画の再生が終了したら呼ばれるコールバック 
	private void OnVideoFinished(bool ad_was_shown) {

		// Sent whether or not ad_was_shown is true.
		SendMessage("GetMainOfCon");

		Debug.Log("On Video Finished");
	} 
}
