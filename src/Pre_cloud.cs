/*
 * A pooled cloud with a random sprite that drifts left, recycles 7 units behind camera_Max, and
 * keeps GameCtrl.cloud_n in step.
 */
using UnityEngine;

public class Pre_cloud : MonoBehaviour {
	private tk2dSprite cloud;

	void Awake () {
		cloud = GetComponent<tk2dSprite>();
	}

	void OnEnable () {
		GameEventCtrl.CloseMain += CloseMain;
		// The integer Range leaves out its upper bound, so the sprite is 12, 13 or 14.
		cloud.spriteId = Random.Range(12,15);
		GameCtrl.cloud_n ++;
	}
	
	void OnDisable () {
		GameEventCtrl.CloseMain -= CloseMain;
	}
	
	void CloseMain () {
		this.Recycle();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (-0.5f*Time.deltaTime,0,0);
		if(transform.position.x <= GameCtrl.camera_Max- 7f){
			GameCtrl.cloud_n --;
			this.Recycle();
		}
	}
}
