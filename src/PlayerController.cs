/*
 * Moves, flies, attacks and animates the player with legacy Animation clips and direct transform
 * moves. Update reads CFInput, and raw Input for a few keys, each frame. Jump sets flyTrig and
 * lifts the player, and after 0.5 s gravity is switched off so the player hovers until touching
 * "Terrain". Attacks lock each other out through static flags held for their durations. stopPlayer
 * is cleared in Start and set by LevelManager, and a DeathField trigger zeroes
 * LevelManager.playerH.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerController : MonoBehaviour {
	
	public AnimationClip idleAnimation;
	
	public AnimationClip runAnimation;
	public float runSpeed;

	public bool useWalkAnimation = false;
	
	public AnimationClip walkAnimation;
	
	public AnimationClip jumpAnimation;
	public float jumpSpeed;
	public AnimationClip Landing;

	
	public AnimationClip dieAnimation;
	
	public float turnAnglePerSec = 80.0F;
	/// <summary>
	/// Seconds DieAndAgain waits before reviving the player.
	/// </summary>
	public float WaitAfterDeath = 1.0f;
	
	
	public AnimationClip attackAnimation;
	public int damageFromAttack;
	public float timeOfAttack = 1.5f;
	public AudioClip SoundOfAttack;
	public string attack1Key = "e";
	public bool useAtack2 = false;
	public AnimationClip attackAnimation2;
	/// <summary>
	/// Static copies of the Inspector damage values, set in Start, so other scripts can read them
	/// without a reference.
	/// </summary>
	public static int damage2;
	public int damageFromAttack2;
	public float timeOfAttack2 = 2.65f;
	public GameObject fireobj;
	public AudioClip SoundOfAttack2;
	public string attack2Key = "r";
	public bool useAtack3 = false;
	public AnimationClip attackAnimation3;
	public static int damage3;
	public int damageFromAttack3;
	public float timeOfAttack3;
	public AudioClip SoundOfAttack3;
	public GameObject Dragon;
	public string attack3Key = "t";

	private System.Random randIdle = null;
	private bool chosenIdle = false; 
	private bool walking = false;
	private bool turningR = false;
	private bool turningL = false;
	private bool jumping = false;
	private bool jumpingNow = false;
	/// <summary>
	/// Each flag is true for its attack's duration. Any of the three being true blocks all attack
	/// buttons, and being static they are shared by every instance.
	/// </summary>
	public static bool attack = false;
	public static bool attack2 = false;
	public static bool attack3 = false;
	/// <summary>
	/// True from a Jump press until a Terrain collision. It switches W and S to flying speeds and
	/// clips and enables the Down button.
	/// </summary>
	public bool flyTrig=false;
	public static int damage1=0;
	
	public static bool stopPlayer ;

	
	private bool going = false;
	private bool dead = false;
	private AudioSource audio;
	
	// Use this for initialization
	void Start () {
		audio =audio = GetComponent<AudioSource>();
		fireobj.SetActive(false);
		damage1=damageFromAttack;
		damage2=damageFromAttack2;
		damage3=damageFromAttack3;
		randIdle = new System.Random();
		stopPlayer=false;
	}
	
	// Update is called once per frame
	void Update () {
		#region stop the Player when everything finish
                // Zeroing runSpeed halts every Translate below, since they all scale by it.
                // Rotation uses turnAnglePerSec, so A and D still turn, and later input in this
                // Update can replace the idle clip.
                if (stopPlayer) {
				
			runSpeed=0;
			this.transform.animation.clip = idleAnimation;
			
			this.animation.Play();
		}
		#endregion
		if(!dead){
			
			#region jump of the player
			
                        // While held, the player rises at runSpeed*2 per second and another
                        // jumpingprocess starts every frame.
                        if(CFInput.GetButton("Jump")) {
			
                                flyTrig=true;
				jumping = true;
				this.transform.Translate(Vector3.up * Time.deltaTime * runSpeed * 2);
				this.transform.animation.clip = this.jumpAnimation;
				this.transform.animation.Play();
				StartCoroutine(jumpingprocess());
			} 
			
			#endregion
			
                        if(CFInput.GetKey(KeyCode.W))
			{
                                if(flyTrig==false){
                                        // Example with runSpeed 5: forward is 10 units per second
                                        // on the ground and 15 while flying, and S backs off at 5.
                                        this.transform.Translate(Vector3.forward * Time.deltaTime * runSpeed*2);
					this.transform.animation.clip = this.walkAnimation;
					this.transform.animation.Play();
					
				}
				else {
					this.transform.Translate(Vector3.forward * Time.deltaTime * runSpeed*3);
					this.transform.animation.clip = this.jumpAnimation;
					this.transform.animation.Play();
					
				}
			} 
			
			
			#region player rotation when press A D
               
                        if(CFInput.GetKey(KeyCode.A))
			{
				this.transform.Rotate(0, -turnAnglePerSec * Time.deltaTime, 0);
			} 
                        if(CFInput.GetKey(KeyCode.D))
			{
				this.transform.Rotate(0, turnAnglePerSec * Time.deltaTime, 0);
			} 
			
			#endregion
			 
			
                        if(CFInput.GetButton("Down")&&flyTrig )
			{
				this.transform.Translate(Vector3.down * Time.deltaTime * runSpeed *2);
				this.transform.animation.clip = this.Landing;
				this.transform.animation.Play();
		
			}			
				

                        // S is also read from raw Input, unlike W, A and D.
                        if(Input.GetKey(KeyCode.S)||CFInput.GetKey(KeyCode.S))
			{

                                if(flyTrig==false){
					this.transform.Translate(Vector3.back * Time.deltaTime * runSpeed);
					this.transform.animation.clip = this.walkAnimation;
					this.transform.animation.Play();
					
				}
                                else{
					
					this.transform.Translate(Vector3.back * Time.deltaTime * runSpeed);
					this.transform.animation.clip = this.jumpAnimation;
					this.transform.animation.Play();
					
				}
				
			} 
			

                       if(CFInput.GetKey(KeyCode.W)&&Input.GetKey(KeyCode.DownArrow))
			{
				this.transform.Translate(Vector3.down * Time.deltaTime * runSpeed *2);
				this.transform.animation.clip = this.jumpAnimation;
				this.transform.animation.Play();
				
			}			
			
			#region Attack
                     // All three flags must be false, so only one attack runs at a time.
                     if(CFInput.GetButton("Attack1")&& attack==false && attack2==false && attack3==false) 
			{
				// attack
				this.transform.animation.clip = this.attackAnimation;
				this.transform.animation.Play();
				
				
				
				StartCoroutine(AttackProcess());
			}
                     if(CFInput.GetButton("Attack2")&& attack==false && attack2==false && attack3==false && useAtack2) 
			{
				// attack
				this.transform.animation.clip = this.attackAnimation2;
				this.transform.animation.Play();
				StartCoroutine(AttackProcess2());
			} 
                     if(CFInput.GetButton("Attack3")&& attack==false && attack2==false && attack3==false && useAtack3) 
			{
				// attack
				this.transform.animation.clip = this.attackAnimation3;
				this.transform.animation.Play();
				StartCoroutine(AttackProcess3());
			} 
			

			
			#endregion
			
			
		}
		
		
		
		
	}
	
	
	
	/// <summary>
	/// Gravity turns off only if jumping is still true after 0.5 s. Touching Terrain in between
	/// clears jumping and leaves gravity on.
	/// </summary>
	IEnumerator jumpingprocess(){
		yield return new WaitForSeconds (0.5f);
		if(jumping){
			rigidbody.useGravity=false;
		}
		
	}
	
	/// <summary>
	/// Touching an object tagged "Terrain" ends flight and turns gravity back on.
	/// </summary>
	void OnCollisionEnter(Collision col){
		
		if(col.gameObject.tag == "Terrain"){
			flyTrig=false;
			jumping=false;
			rigidbody.useGravity = true;
			
		}
	}
	
	
	
	/// <summary>
	/// The dead guard keeps repeat calls from restarting the death. ClampForever holds the last
	/// frame, and Update ignores input until DieAndAgain clears dead.
	/// </summary>
	void Die() {
		if (!dead) {
			dead = true;
			
			this.animation.clip = this.dieAnimation;
			this.animation.wrapMode = WrapMode.ClampForever;
			this.animation.Play();
			StartCoroutine(DieAndAgain());
		}
	}
	
	
	void OnTriggerEnter(Collider other){
		
		
		if(other.gameObject.tag == "CheckPoint"){
		
		}
		
		
		
		
		// Zero health makes LevelManager's Update take its failure branch, which requires health
		// below 2.
		if(other.gameObject.tag == "DeathField"){
			
			LevelManager.playerH = 0;
		}
	}
	
	
	
	/// <summary>
	/// Refills health from the static max after WaitAfterDeath, undoes Die's ClampForever, then
	/// clears dead so input works again.
	/// </summary>
	IEnumerator DieAndAgain() {
		yield return new WaitForSeconds(WaitAfterDeath);
		
		// change it back!!!!!
		this.animation.Stop();
		this.animation.clip = this.idleAnimation;
		this.animation.wrapMode = WrapMode.Default;
		LevelManager.playerH = LevelManager.playerMH;
		
		// change it back to false
		dead = false;
		
		this.animation.Play();
		
		
	}
	
	
	/// <summary>
	/// fireobj stays visible for timeOfAttack seconds, and SoundOfAttack plays at both start and
	/// end.
	/// </summary>
	IEnumerator AttackProcess(){
		attack = true;
		
		fireobj.SetActive(true);
		
		audio.clip=SoundOfAttack;
		audio.Play();
		
		yield return new WaitForSeconds (timeOfAttack);
		attack=false;
		audio.clip=SoundOfAttack;
		audio.Play();
		fireobj.SetActive(false);
	}
	
	
	/// <summary>
	/// Holds attack2 for timeOfAttack2 seconds, blocking all attacks; unlike the first attack it
	/// shows no fire object.
	/// </summary>
	IEnumerator AttackProcess2(){
		attack2 = true;
		
		audio.clip=SoundOfAttack2;
		audio.Play();
		
		yield return new WaitForSeconds (timeOfAttack2);
		attack2=false;
		
		
	}
	
	
	/// <summary>
	/// Same locking as AttackProcess2, for attack3.
	/// </summary>
	IEnumerator AttackProcess3(){
		attack3 = true;
		
		audio.clip=SoundOfAttack3;
		audio.Play();
		
		yield return new WaitForSeconds (timeOfAttack3);
		attack3=false;
	}
}
