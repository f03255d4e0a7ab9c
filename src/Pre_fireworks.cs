/*
 * A pooled launcher that, while enabled, fires a burst of explosions every 4.5 s after a 1 s
 * delay.
 */
using UnityEngine;

public class Pre_fireworks : MonoBehaviour {
	public Pre_explosion explosion; //预备烟花预制！！！
	private float fireCD;

	public AudioClip Muc_fireworks;

	void Awake () {
		explosion.CreatePool();
	}
	
	void OnEnable () {
		GameEventCtrl.CloseMain += CloseMain;
		fireCD = 0;
		InvokeRepeating("Fire",1.0f,4.5f);
	}
	
	void Fire () {
		EffectMusicController.Instance.Play(Muc_fireworks);
		fireCD = 0;
		// Schedules 15 spawns 0.2 s apart, at 0, 0.2 … 2.8 s, each at a random x within 0.2 of the
		// launcher.
		for(int i=0;i<15;i++){
			Invoke("a",fireCD);
			fireCD += 0.2f;
		}
	}
	
	void a () {
		explosion.Spawn(new Vector3(transform.position.x + Random.Range(-0.2f,0.2f),-1.2f,-0.2f));
	}
	
	void OnDisable () {
		GameEventCtrl.CloseMain -= CloseMain;
		CancelInvoke("Fire");
	}
	
	void CloseMain () {
		this.Recycle();
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x < GameCtrl.camera_Max - 5){
			this.Recycle();
		}
	}
}
