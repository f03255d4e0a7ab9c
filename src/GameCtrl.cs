/*
 * Runs one play session: the player walks by tilting the device, the view scrolls only forward,
 * and pooled props are spawned as the player advances. camera_Max, the furthest x reached, is
 * static; ButtonCtrl and the props read it to place themselves and decide when to recycle.
 * OnEnable resets the run, and movement waits for bo_isstart. Jump and GameOver arrive through
 * GameEventCtrl and drive chains of iTween moves whose oncomplete callbacks continue each
 * sequence. OnDisable raises CloseMain so the props recycle.
 */
using UnityEngine;

public class GameCtrl : MonoBehaviour {
	public tk2dSpriteAnimator Player;//player
	public	GameObject tk2dCamera;//camera
	public GameObject screencenter;
	public	static float camera_Max = 0;//赋值camera的最大x值
	private float next_crow = 0;
	private float next_back = 0;
	private int	 next_backN = 0;//地图自动生成背景
	private float next_rope = 0;
	private int	next_ropeN = 0;//绳子自动生成
	public	Pre_crow crow_Pref;
	public	Pre_back back_Pref;
	public	Pre_rope rope_Pref;
	public	Pre_cannon cannon_Pref;
	public Pre_fireworks fireworks_Pref;//烟花
	public Pre_cloud cloud_Pref;//云
	/// <summary>
	/// Each Pre_cloud adds one on enable and subtracts one when it scrolls off, so Cloud spawns
	/// only while none is counted.
	/// </summary>
	public static int cloud_n = 0;//云朵
	public tk2dTextMesh distance;
	public static bool bo_isstart = false;//开始移动
	/// <summary>
	/// True means the looping walk sound must be started again; set on standing and on landing, and
	/// cleared once the loop plays.
	/// </summary>
	private bool bo_iswalk = false;//播放不间断的走路状态
	private bool bo_isstay = false;//播放不间断的走路状态
	public	static bool bo_isjump = false;//跳
	private bool bo_isover = false;//游戏结束
	
	public AudioClip Muc_walk;
	public AudioClip Muc_fall;
	public AudioClip Muc_behit;
	public AudioClip Muc_jump;
	
	// Use this for initialization
	void Start () {
		back_Pref.CreatePool();
		rope_Pref.CreatePool();
		cannon_Pref.CreatePool();
		fireworks_Pref.CreatePool();
		cloud_Pref.CreatePool();
	}

	void OnEnable(){
		bo_isover = false;//余量回退再继续，判断是否结束
		screencenter.collider.enabled = true;
		bo_isjump = false;
		bo_iswalk = false;
		Player.gameObject.collider2D.enabled = true;
		ButtonCtrl.bo_tohome = false;
		
		GameEventCtrl.GameOver += GameOver;
		GameEventCtrl.Jump += Jump;
		
		// Every run opens on the help screen with bo_isstart false; ButtonCtrl.Help_back sets it
		// true.
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Help);
		bo_isstart = false;
		// Clouds recycled through CloseMain do not decrement cloud_n, so the count is reset here.
		cloud_n = 0;
		next_backN = 0;
		next_ropeN = 0;
		camera_Max = 0;
		screencenter.transform.position = new Vector3(camera_Max,0,0);
		Player.gameObject.transform.position = new Vector3(0,1.51f,-0.0001f);
		Player.Stop();
	}
	
	void OnDisable(){
		screencenter.collider.enabled = false;
		Player.gameObject.rigidbody2D.velocity = Vector3.zero;
		iTween.Stop(Player.gameObject);
		EffectMusicController.Instance.StopLoop();

		GameEventCtrl.GameOver -= GameOver;
		GameEventCtrl.Jump -= Jump;
		camera_Max = 0;
		
		GameEventCtrl.TriggerCloseMain();
	}
	
	void GameOver () {
		bo_isover = true;
		// A jump tween would replace the fall tween below, so the end screen would never open.
		GameEventCtrl.Jump -= Jump;
		screencenter.collider.enabled = false;

		EffectMusicController.Instance.StopLoop();

		Player.gameObject.rigidbody2D.velocity = Vector3.zero;
		Player.gameObject.collider2D.enabled = false;
		Player.Play("fall");
		// The player drops to y -7 over one second, and the callback a then opens the end screen.
		iTween.MoveTo(Player.gameObject, iTween.Hash("y", -7,"time",1f,"easetype",iTween.EaseType.easeInBack,
		                                             "oncomplete", "a","oncompletetarget",this.gameObject));
		bo_isstart = false;

		EffectMusicController.Instance.Stop();
		EffectMusicController.Instance.Play(Muc_behit);//关音乐，不然会被影响
		Invoke("b",0.5f);
	}
	void a () {
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
	}
	void b(){
		EffectMusicController.Instance.Play(Muc_fall);
	}
	
	void Jump () {
		bo_isjump = true;
		bo_iswalk = false;

		EffectMusicController.Instance.StopLoop();
		EffectMusicController.Instance.Play(Muc_jump);

		Player.Play("jump");
		// Rises to y 2.8 in 0.5 s, then c falls to 1.54 in 0.5 s, and d ends the jump; Update
		// skips Move for that second.
		iTween.MoveTo(Player.gameObject, iTween.Hash("y", 2.8f,"time",0.5f,"easetype",iTween.EaseType.easeOutQuad,
		                                             "oncomplete", "c","oncompletetarget",this.gameObject));
	}
	
	void c () {
		iTween.MoveTo(Player.gameObject, iTween.Hash("y", 1.54f,"time",0.5f,"easetype",iTween.EaseType.easeInQuad,
		                                             "oncomplete", "d","oncompletetarget",this.gameObject));
	}
	
	void d () {
		bo_isjump = false;
		bo_iswalk = true;
	}
	
	// Update is called once per frame
	void Update () {
		distance.text = ((int)camera_Max).ToString()+" m";

		if (bo_isstart){
			if(!bo_isjump){
				Move ();
			}
			//自动生成
			Next(); 
			//云随机生成
			Cloud ();
		}
		// Crows appear only past 30 m. The delay bound is redrawn every frame and shrinks with
		// distance: at 300 m it lies between 12 and 17 s.
		if(camera_Max > 30 && !bo_isover){//30米之后才会生成乌鸦
			next_crow += Time.deltaTime;
			if(next_crow > Random.Range(15 - camera_Max /100,20 - camera_Max/100)){//有可能超过4.5米，利用mcscreencheck的值
				next_crow = 0;
				crow_Pref.Spawn(new Vector3(camera_Max +4.5f,1.25f,0));
			}
		}
	}
	
	void Move () {
		//tk2dCamera随着移动
		if(Player.gameObject.transform.position.x >= camera_Max){
			camera_Max = Player.gameObject.transform.position.x;
			tk2dCamera.transform.position = new Vector3 (camera_Max,0,-10);
			screencenter.transform.position = new Vector3(camera_Max,0,0);
		}
		//左右走动
		if(Input.acceleration.x >= 0.1f || Input.acceleration.x <= -0.1f){
			if(!bo_isstay){
				Player.Play("walk");
				if(bo_iswalk){
					bo_iswalk = false;
					EffectMusicController.Instance.Play(Muc_walk,"loop");
				}
				if(Input.acceleration.x <= -0.1f){
					// Walking back stops more than 3 units behind camera_Max, or at x -1.14 and
					// below, and sets bo_isstay.
					if(Player.gameObject.transform.position.x - camera_Max > -3){//向后走，速度先是为0；
						if(Player.gameObject.transform.position.x > -1.14f){//凹凸返回前后相反
							Player.gameObject.rigidbody2D.velocity = new Vector3(5*Input.acceleration.x,0,0);
						}else {
							bo_isstay = true;
							Player.gameObject.rigidbody2D.velocity = Vector3.zero;
						}
					}else {
						bo_isstay = true;
						Player.gameObject.rigidbody2D.velocity = Vector3.zero;
					}
				}else {
					Player.gameObject.rigidbody2D.velocity = new Vector3(5*Input.acceleration.x,0,0);
				}
			}
		}
		//停止播放
		if((Input.acceleration.x < 0.1f && Input.acceleration.x > -0.1f) || bo_isstay){//左右摇摆太少
			bo_iswalk = true;
			Player.Play("stay");
			EffectMusicController.Instance.StopLoop();
			//stay情况下，循环速度为0，为了前后摇摆-->x > -1.14，速度为3
			if(Player.gameObject.transform.position.x - camera_Max > -3){//向后走，速度先是为0；
				if(Player.gameObject.transform.position.x > -1.14f){//凹凸返回前后相反
					Player.gameObject.rigidbody2D.velocity = new Vector3(3*Input.acceleration.x,0,0);
					bo_isstay = false;
				}else {
					if(Input.acceleration.x > 0){
						Player.gameObject.rigidbody2D.velocity = new Vector3(3*Input.acceleration.x,0,0);
						bo_isstay = false;
					}else {
						Player.gameObject.rigidbody2D.velocity = Vector3.zero;
					}
				}
			}else {
				if(Input.acceleration.x > 0){
					Player.gameObject.rigidbody2D.velocity = new Vector3(3*Input.acceleration.x,0,0);
					bo_isstay = false;
				}else {
					Player.gameObject.rigidbody2D.velocity = Vector3.zero;
				}
			}
		}
	}
	
	void Next () {
		// One background and one cannon per 7.13-unit segment. Passing x 0 raises n to 1, which
		// puts the background at 7.13 and the cannon between 4.13 and 10.13.
		if(Player.gameObject.transform.position.x > next_backN * 7.13f){
			next_backN ++;
			//cannon
			cannon_Pref.Spawn(new Vector3(next_backN * 7.13f + Random.Range(-3.0f,3.0f),-4.5f,-1));
			back_Pref.Spawn(new Vector3(next_backN * 7.13f, 0, 2));//有残影，所以可能会比7.13大

			//fireworks-->80米之后才会生成烟花
			if(camera_Max > 80){
				fireworks_Pref.Spawn(new Vector3(next_backN * 7.13f + Random.Range(-1.5f,1.5f),-0.5f,-0.2f));
			}
		}
		// Ropes use 8.57 spacing offset by 3.2: passing 3.2 raises the count to 1 and places a
		// rope at 11.77.
		if(Player.gameObject.transform.position.x > 3.2f + next_ropeN * 8.57f){
			next_ropeN ++;
			//rope
			rope_Pref.Spawn(new Vector3(3.2f + next_ropeN * 8.57f, 0.65f, 0));
		}
	}
	
	void Cloud (){
		if(cloud_n == 0){
			cloud_Pref.Spawn(new Vector3(camera_Max + 6.5f,Random.Range(1.5f,4.5f),0.5f));
			//随机产生
		}
	}
	
}
