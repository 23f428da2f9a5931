/*
 * Runs one enemy's per-frame behaviour: health clamping and regeneration, a single death that
 * plays the die clip and a layer-chosen sound and sets a matching flag on the scene's
 * LevelManager, chasing the player while active, and patrolling between its spawn and PointToGo
 * while not. The enemy becomes active through Activate, sent by a child EnemyField trigger, or by
 * being hit, because each TakeDamage coroutine sets activeEn. The player's health is the static
 * LevelManager.playerH. Attack subtracts Damage while the player is inside this object's trigger,
 * and a kill changes it by the reward fields. The once* flags make each animation switch run once
 * per change of state instead of every frame.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	/// <summary>
	/// Scaled by Time.deltaTime in Update, so 0.15 restores 1.5 health over 10 seconds.
	/// </summary>
	public float RegenerationPerSecond = 0.15f;
	/// <summary>
	/// How long takingDamage stays set after a hit lands, so any attack flags raised in that window
	/// are ignored.
	/// </summary>
	public float TimeBetweenTakingDamage = 1f;
	/// <summary>
	/// Delay between Attack rounds. A round hurts only if the player is inside this object's
	/// trigger at that moment.
	/// </summary>
	public float TimeBetweenAttacks = 1f;
	
	/// <summary>
	/// Controls only Activate and DeActivate. A hit activates the enemy whether or not this is set.
	/// </summary>
	public bool Agressive;
	
	public float Health;
	public float MaxHeath; 
	
	public bool EnableRegeneration;
	public int Damage;
	
	public AnimationClip idleAnimation;
	public AnimationClip runAnimation;
	public AnimationClip attackAnimation;
	public AnimationClip dieAnimation;
	
	/// <summary>
	/// Its layer, 8 to 20, picks the death sound and the LevelManager flag. On any other layer,
	/// Health can reach zero without the enemy being marked dead.
	/// </summary>
	public GameObject currentanimal;
	
	public float MovementSpeed = 1f;
	public movementType Movement;
	
	public Vector3 PointToGo;
	
	// quest enemies
	public int ScoreForKilling;
	public int BonusesForKilling;
	/// <summary>
	/// Both are applied to LevelManager.playerH once, in the frame the enemy dies.
	/// </summary>
	public int AddHealthForKilling;
	public int RemoveHealthForKilling;
	
	bool takingDamage = false;
	
	public bool dead = false;
	bool activeEn = false;
	/// <summary>
	/// Latches for the two animation transitions. onceNotActive starts true, so no idle restart
	/// happens before the first activation.
	/// </summary>
	bool onceActive = false, onceNotActive = true;
	bool plNear;
	/// <summary>
	/// True while the player is inside this object's trigger, and it gates Attack damage.
	/// </summary>
	private bool goodAttack;
	/// <summary>
	/// False while heading for PointToGo, true while heading back to startPoint.
	/// </summary>
	private bool toPoint;

	[HideInInspector]
	public LevelManager lvl;
	
	/// <summary>
	/// Start of the current patrol leg. It is set to the current position when a patrol resumes,
	/// and to homePoint when PointToGo is reached.
	/// </summary>
	private Vector3 startPoint;
	private Vector3 homePoint;
	
	// moving
	bool move = false;
	/// <summary>
	/// Never reset, so the run clip is forced only on the first patrol frame.
	/// </summary>
	bool firstMove;
	private Transform target;
	
	/// <summary>
	/// Full 3D distance to the player cached in Start. The chase stops advancing inside 3 units.
	/// </summary>
	public float dist;
	
	float startTime;
	
	// for sounds
	public AudioClip cowsound;
	public AudioClip aurochs;
	public AudioClip pig;
	public AudioClip fox;
	public AudioClip sheep;
	public AudioClip dragon;
	public AudioClip bear;
	public AudioClip wolf;
	public AudioClip tiger;
	public AudioClip cheetah;
	public AudioClip gorilla;
	public AudioClip panther;
	
	private AudioSource audio;
	
	/// <summary>
	/// Requires a Player-tagged object to exist when Start runs. Records the spawn as both the leg
	/// start and the home point.
	/// </summary>
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player").transform;	
		LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		startPoint = transform.position;
		homePoint = startPoint;
		startTime = Time.time;
		
		audio = GetComponent<AudioSource>();
	}
	
	void Update () {
		
		// The clamp runs before regeneration, so Health can exceed MaxHeath by one frame's gain
		// until the next frame's clamp.
		if(Health > MaxHeath)
			Health = MaxHeath;
		if(EnableRegeneration && Health < MaxHeath)
			Health += RegenerationPerSecond * Time.deltaTime;
		
		
		// Every branch below tests the same condition, and the first match sets dead, so at most
		// one runs per enemy. Each branch assumes a LevelManager is in the scene.
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 8) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(cowsound, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.cowdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 9) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(aurochs, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.aurochsdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 10) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(fox, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.foxdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 11) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(pig, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.pigdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 12) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(sheep, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.sheepdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 13) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(bear, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.beardead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 14) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(cheetah, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.cheetahdead = true;
		}
		
		// This layer's death plays no sound.
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 15) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.germandead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 16) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(tiger, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.tigerdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 17) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(panther, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.pantherdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 18) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(wolf, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.wolfdead = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 19) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(dragon, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.dragondead = true;
			// Only this layer turns gravity on at death, so the body falls.
			rigidbody.useGravity = true;
		}
		
		if(Health <= 0 && !dead && currentanimal.gameObject.layer == 20) {
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.ClampForever;
			animation.Play();
			AudioSource.PlayClipAtPoint(gorilla, transform.position);
			
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
			
			lvl.gorilladead = true;
		}
		
		// anim
		if(move && !firstMove) {
			firstMove = true;
			animation.clip = runAnimation;
			animation.wrapMode = WrapMode.Loop;
			animation.Play();
		}
		
		// Runs once after activeEn drops. It goes back to the run loop for patrollers and the idle
		// loop otherwise.
		if(!activeEn && !onceNotActive && !dead) {
			onceNotActive = true;
			onceActive = false;
			if(Movement == movementType.MovingBetweenPoints) {
				animation.clip = runAnimation;
				animation.wrapMode = WrapMode.Loop;
			}
			else {
				animation.clip = idleAnimation;
				animation.wrapMode = WrapMode.Loop;
			}
			animation.Play();
		}
		
		// When the player's health is gone, the enemy stands down as if deactivated, even a
		// non-aggressive enemy that was activated by a hit.
		if(activeEn && LevelManager.playerH <= 0 && !dead) {
			activeEn = false;
			onceNotActive = true;
			onceActive = false;
			if(Movement == movementType.MovingBetweenPoints) {
				animation.clip = runAnimation;
				animation.wrapMode = WrapMode.Loop;
			}
			else {
				animation.clip = idleAnimation;
				animation.wrapMode = WrapMode.Loop;
			}
			animation.Play();
		}
		
		// Starts the attack loop once per activation, ending the loop of an earlier activation
		// that may still be waiting; the loop restarts itself while activeEn holds and the enemy
		// lives.
		if(activeEn && !onceActive && !dead) {
			onceNotActive = false;
			onceActive = true;
			animation.clip = attackAnimation;
			animation.wrapMode = WrapMode.Loop;
			animation.Play();
			StopCoroutine("Attack");
			StartCoroutine("Attack");
		}
		if(activeEn && !dead && LevelManager.playerH > 0) {
			// LookAt uses the player's full position, so the enemy pitches up or down when heights
			// differ.
			transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
			
			Transform temp = GameObject.FindGameObjectWithTag("Player").transform;
			
			// The step is the gap to the player on the ground plane, applied in world space, so
			// speed grows with distance from the player.
			Vector3 targetPos = new Vector3(temp.position.x - transform.position.x, 0, temp.position.z - transform.position.z);
						
			// Uses the transform cached in Start, while the step above uses a fresh lookup.
			dist = Vector3.Distance(target.position, transform.position);
			
			if(dist >= 3f)
				transform.Translate(targetPos * Time.deltaTime, Space.World);
		}
		
		// Between points
		if(CheckPoints(transform.position, PointToGo) && !toPoint) {
			toPoint = true;
			startTime = Time.time;
			startPoint = homePoint;
		}
		
		// Back at the start, the timer restarts and toPoint clears, so the outbound leg begins
		// again.
		if(CheckPoints(transform.position, startPoint) && toPoint) {
			toPoint = false;
			startTime = Time.time;
		}
		
		// Patrol only runs while not provoked. Progress is time times speed over the leg length,
		// e.g. speed 1 over a 10-unit leg reaches the far end after 10 s. If startPoint equals
		// PointToGo the division is by zero. A patrol that resumes after a chase leaves from where
		// the enemy stands for PointToGo, and comes back to its start point from there.
		if(!activeEn && !dead && Movement == movementType.MovingBetweenPoints) {
			if(!move) { startPoint = transform.position; startTime = Time.time; toPoint = false; }
			move = true;
			if(!toPoint) {
				float distCovered = (Time.time - startTime) * MovementSpeed;
				// Lerp clamps fracJourney to 0..1, so once the time runs past the end of the leg
				// the enemy holds at the endpoint until CheckPoints switches legs.
				float fracJourney = distCovered / Vector3.Distance(startPoint, PointToGo);
			
				transform.position = Vector3.Lerp(startPoint, PointToGo, fracJourney);
				
				transform.LookAt(PointToGo);
			} else {
				float distCovered = (Time.time - startTime) * MovementSpeed;
				float fracJourney = distCovered / Vector3.Distance(startPoint, PointToGo);
			
				transform.position = Vector3.Lerp(PointToGo, startPoint, fracJourney);
				
				transform.LookAt(startPoint);
			}
		} else {
			// Clearing move makes the next patrol frame re-anchor at the current position.
			move = false;
		}
	}
	
	/// <summary>
	/// Box test, not a sphere: each axis may differ by up to 1 inclusive. So an offset of (1,1,1),
	/// about 1.73 units away, still counts as arrived.
	/// </summary>
	private bool CheckPoints(Vector3 first, Vector3 second) {
		if(Mathf.Abs(first.x - second.x) <= 1) {
			if(Mathf.Abs(first.y - second.y) <= 1) {
				if(Mathf.Abs(first.z - second.z) <= 1)
					return true;
				return false;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// PlayerController's attack flags are static. Each TakeDamage variant sets takingDamage before
	/// its first yield, so at most one of the three hits lands per call and per cooldown window.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.gameObject.tag == "Player") {
			if(PlayerController.attack && !takingDamage) {
				StartCoroutine(TakeDamage());
			}
			if(PlayerController.attack2 && !takingDamage) {
				StartCoroutine(TakeDamage2());
			}
			if(PlayerController.attack3 && !takingDamage) {
				StartCoroutine(TakeDamage3());
			}
		}
	}
	
	/// <summary>
	/// Enter and exit toggle goodAttack. If the player is inside when the trigger is destroyed,
	/// goodAttack stays true.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			goodAttack = true;

		}
	}
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player") {
			
			goodAttack = false;
		}
	}
	
	/// <summary>
	/// Both have no effect on an enemy with Agressive unset.
	/// </summary>
	public void Activate() {
		if(Agressive) activeEn = true;
	}
	
	public void DeActivate() {		
		if(Agressive) activeEn = false;
	}
	
	/// <summary>
	/// Damage is applied at the start of each round, so the first hit comes as soon as Update
	/// starts the loop. The loop reschedules itself and ends on the first round after deactivation
	/// or death.
	/// </summary>
	IEnumerator Attack() {
		if(activeEn && !dead && goodAttack) {
			
			LevelManager.playerH -= Damage;
			LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		}
		yield return new WaitForSeconds(TimeBetweenAttacks);
		if(activeEn && !dead) StartCoroutine("Attack");
	}
	
	/// <summary>
	/// Being hit provokes the enemy by setting activeEn directly. The health loss is immediate, and
	/// only the cooldown waits.
	/// </summary>
	IEnumerator TakeDamage() {
		activeEn=true;
		takingDamage = true;
		Health -= PlayerController.damage1;
		
		LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			
		yield return new WaitForSeconds(TimeBetweenTakingDamage);
		
		takingDamage = false;
	}
	/// <summary>
	/// Same as TakeDamage but uses damage2.
	/// </summary>
	IEnumerator TakeDamage2() {
		activeEn=true;
		takingDamage = true;
		
		LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		
		Health -= PlayerController.damage2;
		yield return new WaitForSeconds(TimeBetweenTakingDamage);
		
		takingDamage = false;
	}
	/// <summary>
	/// Same as TakeDamage but uses damage3.
	/// </summary>
	IEnumerator TakeDamage3() {
		activeEn=true;
		takingDamage = true;
		Health -= PlayerController.damage3;
		
		LevelManager lvl = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		
		yield return new WaitForSeconds(TimeBetweenTakingDamage);
		
		takingDamage = false;
	}
	
}
