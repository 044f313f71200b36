/*
 * Casts a ray from the main camera through each touch. When a touch begins over a collider, the
 * hit object gets OnMouseDown, so mouse handlers respond to taps.
 */
using UnityEngine;

public class TouchToMouse : MonoBehaviour {

	void Update() {
		//（２）同時に触れたいくつかの指に接触しているかを一つずつ確認していきます
		foreach( Touch t in Input.touches )
		{
			// （１）スクリーン座標の位置からhitのオブジェクトを探します。
			Ray ray = Camera.main.ScreenPointToRay( t.position );
			//(3)hitに衝突で接触を検知します。
			RaycastHit hit;//検知したデータを格納する変数

			if( !Physics.Raycast( ray, out hit ) ){
				continue;
			}

			//タップした時
			if( t.phase == TouchPhase.Began )
			{
				//（４）オブジェクトにOnMouseDownを送信します
				hit.transform.gameObject.SendMessage( "OnMouseDown" );
			}
		}
	}
}
