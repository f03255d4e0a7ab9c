/*
 * A crow that enters from the right, holds its place in the view, then swoops left and recycles;
 * it ends the game on contact with the player.
 */
using UnityEngine;

public class Pre_crow : MonoBehaviour {
	private tk2dSpriteAnimator crow;
	private float attack;

	public AudioClip Muc_crow;//乌鸦声音
	
	void Awake () {
		crow = GetComponent<tk2dSpriteAnimator>();
	}
	
	void OnEnable () {
		//crow sound
		EffectMusicController.Instance.Play(Muc_crow);

		GameEventCtrl.CloseMain += CloseMain;
		attack = 0;
		crow.Play("crow");

		// Parenting to ScreenCenter, which GameCtrl moves with the camera, makes the local-x
		// tweens relative to the view.
		transform.parent = GameObject.Find("ScreenCenter").transform;
		iTween.MoveTo(gameObject,iTween.Hash("x", 3.1f, "time", 0.5f,"islocal",true,
		                                     "easetype",iTween.EaseType.easeOutBack));//屏幕中心4.5 ---》乌鸦图标起始位置在2.6
	}
	
	void OnDisable () {
		GameEventCtrl.CloseMain -= CloseMain;
		iTween.Stop(gameObject);
	}
	
	void CloseMain () {
		this.Recycle();
	}
	
	void b () {
		this.Recycle();
	}
	
	// Update is called once per frame
	void Update () {
		attack += Time.deltaTime;
		// The bound is redrawn each frame between 1 and 3 s; once it is passed, the crow swoops to
		// local x -4 and b recycles it.
		if(attack > Random.Range(1f,3f)){
			iTween.MoveTo(gameObject,iTween.Hash("x",-4f,"time",1f,"islocal",true,"easetype",iTween.EaseType.easeInBack,
			                                     "oncomplete","b","oncompletetarget",gameObject));
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player" && !ButtonCtrl.bo_tohome){
			GameEventCtrl.TriggerGameOver();
		}
	}
	
}
