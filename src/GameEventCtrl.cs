/*
 * Static event hub linking the game controller, buttons and props; each Trigger checks for
 * subscribers first, so raising an unsubscribed event does nothing.
 */
using UnityEngine;

public static class GameEventCtrl {
	public delegate void GameEvent ();
	
	public static event GameEvent GameOver;	
	public static void TriggerGameOver () {
		if(GameOver != null){
			GameOver ();
		}
	}
	
	public static event GameEvent CloseMain;	
	public static void TriggerCloseMain () {
		if(CloseMain != null){
			CloseMain ();
		}
	}

	public static event GameEvent Jump;	
	public static void TriggerJump () {
		if(Jump != null){
			Jump ();
		}
	}
}
