/*
 * A cannonball that rises, falls, fades and recycles itself, and ends the game if it touches the
 * player.
 */
using UnityEngine;

public class Pre_ball : MonoBehaviour {

	void OnEnable () {
		// A pooled ball returns with the alpha left by its last fade and a shrunken scale, so both
		// are reset before the tweens start.
		renderer.material.color = new Color (1,1,1,1);
		transform.localScale = new Vector3 (1.4f,1.4f,1);
		// The ball is harmless while rising; a turns the collider on at the top, before the fall.
		collider2D.enabled = false;
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.8f,0.8f,1f),"time",1.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("y", 3,"speed",5,"easetype",iTween.EaseType.easeOutCubic,
		                                     "oncomplete", "a", "oncompletetarget", gameObject));
	}

	void OnDisable () {
		iTween.Stop(gameObject);
	}

	void a () {
		collider2D.enabled = true;
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		iTween.MoveTo(gameObject,iTween.Hash("y", -3,"speed",5,"easetype",iTween.EaseType.easeInQuad,
		                                     "onupdate","b","onupdatetarget",gameObject,
		                                     "oncomplete", "c","oncompletetarget",gameObject));
	}

	void b () {
		// Runs on every update of the fall tween and starts the fade once y reaches 0.5.
		if(transform.position.y <= 0.5f){
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
		}
	}

	void c (){
		this.Recycle();
	}
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,360*Time.deltaTime);
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Player" && !ButtonCtrl.bo_tohome) {
			GameEventCtrl.TriggerGameOver();
		}
	}
}
