using UnityEngine;

/// <summary>
/// Background tile; recycled once it is a full tile width (7.13) behind the camera, or when the
/// main scene closes.
/// </summary>
public class Pre_back : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Subscribing only while enabled keeps recycled tiles from reacting to CloseMain.
		GameEventCtrl.CloseMain += CloseMain;
	}

	void OnDisable () {
		GameEventCtrl.CloseMain -= CloseMain;
	}

	void CloseMain () {
		this.Recycle();
	}

	// Update is called once per frame
	void Update () {
		if(transform.position.x < GameCtrl.camera_Max - 7.13f){
			this.Recycle();
		}
	}
}
