/*
 * A pooled rope tilted -0.5 degrees and recycled 8.57 units behind camera_Max, matching GameCtrl's
 * rope spacing.
 */
using UnityEngine;

public class Pre_rope : MonoBehaviour {
	
	void OnEnable () {
		GameEventCtrl.CloseMain += CloseMain;
		transform.eulerAngles = new Vector3(0,0,-0.5f);
	}
	
	void OnDisable () {
		GameEventCtrl.CloseMain -= CloseMain;
	}
	
	void CloseMain () {
		this.Recycle();
	}
	
	void Update () {
		if(transform.position.x < GameCtrl.camera_Max - 8.57f){
			this.Recycle();
		}
	}
}
