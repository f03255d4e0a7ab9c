/*
 * A pooled cannon that fires balls at random intervals and recycles itself once 5 units behind
 * camera_Max.
 */
using UnityEngine;

public class Pre_cannon : MonoBehaviour {
	private tk2dSpriteAnimator cannon;
	public Pre_ball ball_pref;
	private float nextfire;
	private float time_fire;
	
	public AudioClip fire;
	// Use this for initialization
	void Start () {
		ball_pref.CreatePool();
		cannon = GetComponent<tk2dSpriteAnimator>();
	}
	
	void OnEnable () {
		GameEventCtrl.CloseMain += CloseMain;
		time_fire = 0;
		// The first shot comes 0.2 to 1 s after spawning; later shots come every 3 to 5 s.
		nextfire = Random.Range(0.2f,1.0f);
	}
	
	void OnDisable () {
		GameEventCtrl.CloseMain -= CloseMain;

		cannon.Stop();
	}
	
	void CloseMain () {
		this.Recycle();
	}
	// Update is called once per frame
	void Update () {
		time_fire += Time.deltaTime;//final-》陷阱
		Fire();
		
		if(transform.position.x < GameCtrl.camera_Max - 5){
			this.Recycle();
		}
	}
	
	void Fire () {
		if(time_fire > nextfire){
			time_fire = 0;
			nextfire = Random.Range(3.0f,5.0f);
			cannon.Play("fire");
			// The ball appears half a second after the fire animation starts, below the cannon at
			// y -3.
			Invoke("a",0.5f);
		}
	}
	
	void a () {
		EffectMusicController.Instance.Play(fire);
		ball_pref.Spawn(new Vector3(transform.position.x,-3,-1));
	}
}
