/*
 * One firework burst: it rises harmlessly to a random height, then enables its collider, plays the
 * fireworks animation and recycles when that ends.
 */
using UnityEngine;

public class Pre_explosion : MonoBehaviour {
	private tk2dSpriteAnimator explosion;
	bool isExploding;
	
	void Awake () {
		explosion = GetComponent<tk2dSpriteAnimator>();
	}
	
	void OnEnable () {
		collider2D.enabled = false;
		transform.localScale = new Vector3(Random.Range(0.4f,0.8f),Random.Range(0.4f,0.8f),1);
		iTween.MoveTo(gameObject,iTween.Hash("y",Random.Range(0.2f,2.0f),"time",0.5f,
		                                     "easetype",iTween.EaseType.easeOutQuart,
		                                     "oncomplete", "a","oncompletetarget",gameObject));
	}
	void a () {
		transform.position = new Vector3(transform.position.x,transform.position.y,-0.2f);
		collider2D.enabled = true;
		explosion.Play("fireworks");
		// Update checks for the end of the animation only after this flag is set, so the burst is
		// not recycled during the rise, before playing starts.
		isExploding = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isExploding && !explosion.IsPlaying("fireworks")){
			isExploding = false;
			this.Recycle();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player" && !ButtonCtrl.bo_tohome){
			GameEventCtrl.TriggerGameOver();
		}
	}
}
