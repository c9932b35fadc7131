/*
 * Turns touches on the fire button into shots from the character's arm, picking the projectile by
 * the saved weapon number or by a pending one-shot power. A touch that begins over powerButton1
 * aims this transform at the touch. It then spawns bullets, a missile, a fireball, a shield or a
 * ray, but only if the cannon has fired, play is not stopped, the cooldown has passed and the
 * touch is at least 2.1 units from shotObject. Weapon 2 only sets uziShooting, and a later block
 * in the same Update fires again and again while that flag stays set. Both firing and the arm
 * display read shootTimeTrack, and the straight arm with the gun is shown while it lies in the
 * future.
 */
using UnityEngine;

public class ShootScript : MonoBehaviour {
	Transform _transform;
	public PlayerScript playerScript;
	public dfGUIManager guiManager;
	public GameManagerScript gameScript;
	public Cannon cannonScript;
	public GUIScript guiScript;
	public Camera cameraObject;
	public GameObject torso;
	/// <summary>
	/// Screen position of the last touch, with z set to 10; the uzi block reads it every frame to
	/// check that the touch is still over the fire button.
	/// </summary>
	public Vector3 touchPosition;
	/// <summary>
	/// The arm stays in its firing pose until this time; the cooldown test subtracts shootDelay
	/// from it.
	/// </summary>
	public float shootTimeTrack;
	public GameObject gunFlashFX;
	public Transform shootPoint;
	public Transform shootPoint2;
	public Transform shootPoint3;
	
	public bool fireballMode;
	public Transform shotObject;
	public bool uziShooting;
	public GameObject hitEffect1;
	
	public Transform bulletObject;

	public Transform missleObject;
	
	Transform topArmTransform;
	
	public Sprite deagleSprite;
	public Sprite uziSprite;
	public Sprite shotgunSprite;

	public SpriteRenderer topArm1;
	public SpriteRenderer topArm2;
	public SpriteRenderer bottomArm1;
	public SpriteRenderer bottomArm2;
	public SpriteRenderer hand1;
	public SpriteRenderer hand2;
	public SpriteRenderer gun1rig;
	public SpriteRenderer straightArm1;
	public SpriteRenderer gun1;
	
	public GameObject fireballonhandObject;
	public Transform fireballObject;
	
	public bool fireShieldMode;
	public Transform fireShieldPivot;
	public int fireShieldHealth;
	public int maxFireShieldHealth = 100;
	public Vector2 fireShieldPosition;
	public dfLabel shieldHealthLabel;
	
	float fireShieldUpdate;
	
	public Transform electricLayer;
	
	public bool rayShotMode;
	public Transform rayObject;
	
	/// <summary>
	/// 1 fires one bullet, 2 fires continuously while held, 3 fires from the three shoot points;
	/// any other value fires nothing in gun mode.
	/// </summary>
	public int currentWeapon = 1;
	
	public float shootDelay = 0.35f;
	
	/// <summary>
	/// While false, a tap fires the pending power instead of the gun, and each power use sets it
	/// back to true.
	/// </summary>
	public bool gunMode = true;

	void Start() {
		_transform = transform;
		shotObject = gameScript.shotObject.transform;
		topArmTransform = topArm1.transform;
		
		fireShieldHealth = maxFireShieldHealth;
		
		currentWeapon = Load.LoadInt("currentWeapon");
		
		// A stored 0 is turned into weapon 1.
		if(currentWeapon == 0) {
			currentWeapon = 1;
		}
		
	}

	void Update() {

		
		if (Input.touches.Length > 0 && Time.timeScale > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).phase  == TouchPhase.Began) {
				
		
					touchPosition = Input.GetTouch(i).position;
					
					// The z value is the distance from the camera that ScreenToWorldPoint needs;
					// the result's z is then set to 0 for the distance check.
					touchPosition.z = 10f;
					
					Vector3 pos = Camera.main.ScreenToWorldPoint(touchPosition);
					pos.z = 0;
				
					// Set only when a touch begins, so the uzi block below keeps testing the
					// distance of the touch's starting point.
					gameScript.touchDistanceFromPlayer = Vector3.Distance(pos, shotObject.position);
					
					
					// Only touches over powerButton1 can fire; touches on any other control or on
					// empty space are ignored here.
					if(guiManager.HitTest(touchPosition) == guiScript.powerButton1) {
						
							if(cannonScript.cannonShot) {
					
								if(!gameScript.objectStopped) {
							
									// A shot is allowed once Time.time passes shootTimeTrack minus
									// shootDelay; with the default 0.35, a shotgun blast at t=10
									// sets 10.8, so the next shot may come after t=10.45.
									if (shootTimeTrack - shootDelay < Time.time) {
										
										// Touches closer than 2.1 units to shotObject do not fire.
										if(gameScript.touchDistanceFromPlayer >= 2.1f) {
																
											_transform.position = topArm1.transform.position;
									
									
											// Turns the transform so its down axis points at the
											// touch, then keeps only the z angle so the arm stays
											// flat in 2D.
											Quaternion quaternion = Quaternion.FromToRotation (-transform.up, pos - transform.position) * transform.rotation; 
											transform.rotation = Quaternion.Euler(0f, 0f, quaternion.eulerAngles.z);
									
											
											
											
											if(gunMode) {
												
												if(currentWeapon == 1) {
													
													// Random.Range(0, 15) returns 0 to 14, so a
													// missleChance of 3 gives a missile on 3 shots in
													// 15.
													if(Random.Range(0, 15) < playerScript.missleChance) {
														
														SpawnUtility.Spawn(missleObject, shootPoint.position, shootPoint.rotation);
														
														SoundManager.PlaySFX(SoundManager.Load("missleSound"), false, 0.2f);
														if(VibrationManager.HasVibrator() && gameScript.vibrate) {
															VibrationManager.Vibrate(12);
														}
													}
													else {														
														SpawnUtility.Spawn(bulletObject, shootPoint.position, shootPoint.rotation);													
														SoundManager.PlaySFX(SoundManager.Load("Shot 5"), false, 0.2f);
														if(VibrationManager.HasVibrator() && gameScript.vibrate) {
															VibrationManager.Vibrate(8);
														}
														gameScript.midMessage.IsVisible = false;
													}
													
										
													gunFlashFX.particleSystem.Play();
									
													shootTimeTrack = Time.time + 0.3f;		
												}
												else if(currentWeapon == 2)	{
													// Only arms the uzi; the bullets are spawned in the
													// continuous block after the touch loop.
													uziShooting = true;																	
												}
												
												if(currentWeapon == 3) {
													
													if(Random.Range(0, 15) < playerScript.missleChance) {
														
														SpawnUtility.Spawn(missleObject, shootPoint.position, shootPoint.rotation);
														SoundManager.PlaySFX(SoundManager.Load("missleSound"), false, 0.2f);
														if(VibrationManager.HasVibrator() && gameScript.vibrate) {
															VibrationManager.Vibrate(12);
														}
													}
													else {
														
														// The spread comes from the rotations of the three
														// shoot points.
														SpawnUtility.Spawn(bulletObject, shootPoint.position, shootPoint.rotation);
														SpawnUtility.Spawn(bulletObject, shootPoint2.position, shootPoint2.rotation);
														SpawnUtility.Spawn(bulletObject, shootPoint3.position, shootPoint3.rotation);
														
														SoundManager.PlaySFX(SoundManager.Load("shotgunSound"), false, 0.2f);
														if(VibrationManager.HasVibrator() && gameScript.vibrate) {
															VibrationManager.Vibrate(8);
														}
													}
													
													gunFlashFX.particleSystem.Play();
									
													shootTimeTrack = Time.time + 0.8f;		
												}
									
											}
											else {
								
												// Powers are checked in the order fireball, shield,
												// ray; only the first pending one is used, and it
												// clears its own flag.
												if(fireballMode) {					
													SpawnUtility.Spawn(fireballObject, shootPoint.position, shootPoint.rotation);
													
													fireballMode = false;
													if(VibrationManager.HasVibrator() && gameScript.vibrate) {
														VibrationManager.Vibrate(10);
													}
													gameScript.midMessage.IsVisible = false;
													fireballonhandObject.SetActive(false);
													gunMode = true;
												
												}
												else if(fireShieldMode) {
													fireShieldHealth = maxFireShieldHealth;
													fireShieldPivot.gameObject.SetActive(true);
													// The shield pivot faces away from the shoot point,
													// turned 180 degrees about z.
													fireShieldPivot.rotation = Quaternion.Euler(0,0,shootPoint.rotation.eulerAngles.z - 180);
													if(VibrationManager.HasVibrator() && gameScript.vibrate) {
														VibrationManager.Vibrate(10);
													}
													gameScript.midMessage.IsVisible = false;
													shieldHealthLabel.IsVisible = true;
													shieldHealthLabel.Text = "Shield: " + fireShieldHealth.ToString();
													fireShieldMode = false;
													gunMode = true;
												}
												else if(rayShotMode) {
													SpawnUtility.Spawn(rayObject, shootPoint.position, shootPoint.rotation);
													
													rayShotMode = false;
													gunMode = true;
													if(VibrationManager.HasVibrator() && gameScript.vibrate) {
														VibrationManager.Vibrate(10);
													}
													gameScript.midMessage.IsVisible = false;
												}
											}
										}
									}
								}
							}		
					}
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary) {
					// Only the uzi re-aims while a finger moves or rests; the other weapons aim
					// once per tap.
					if(currentWeapon == 2) {
						touchPosition = Input.GetTouch(i).position;
					
						touchPosition.z = 10f;
						
						Vector3 pos = Camera.main.ScreenToWorldPoint(touchPosition);
						
						Quaternion quaternion = Quaternion.FromToRotation (-transform.up, pos - transform.position) * transform.rotation; 
						transform.rotation = Quaternion.Euler(0f, 0f, quaternion.eulerAngles.z);
					}
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Ended) {
					
					// Lifting any finger stops the uzi, even while another finger is still on the
					// button.
					if(currentWeapon == 2) {
						uziShooting = false;
					}
				}
			}
		}
		 // The shield pivot follows shotObject every frame, whether or not the shield is active.
		 fireShieldPivot.position = shotObject.position;
		// The uzi block repeats the tap checks each frame, using the last touch position and the
		// distance stored when the touch began.
		if(uziShooting && guiManager.HitTest(touchPosition) == guiScript.powerButton1) {
			
			if(cannonScript.cannonShot) {
	
				if(!gameScript.objectStopped) {
			
					if (shootTimeTrack - shootDelay < Time.time) {
				
						if(gameScript.touchDistanceFromPlayer >= 2.1f) {
						
							// Range 0 to 39, so missiles are rarer here than on single taps: a
							// missleChance of 3 gives 3 in 40.
							if(Random.Range(0, 40) < playerScript.missleChance) {
								
								SpawnUtility.Spawn(missleObject, shootPoint.position, shootPoint.rotation);
								
								SoundManager.PlaySFX(SoundManager.Load("missleSound"), false, 0.2f);
								if(VibrationManager.HasVibrator() && gameScript.vibrate) {
									VibrationManager.Vibrate(12);
								}
							}
							else {
								
								SpawnUtility.Spawn(bulletObject, shootPoint.position, shootPoint.rotation);	
								
								SoundManager.PlaySFX(SoundManager.Load("uziSound"), false, 0.2f);
								if(VibrationManager.HasVibrator() && gameScript.vibrate) {
									VibrationManager.Vibrate(5);
								}
							}
							
				
							gunFlashFX.particleSystem.Play();
			
							// With the default shootDelay, t+0.4 lets the next uzi bullet come
							// 0.05 seconds later.
							shootTimeTrack = Time.time + 0.4f;		
						}
					}
				}
			}		
		}
		
		// The label is refreshed at most once a second. At 0 health the shield and its label are
		// already down.
		if(fireShieldUpdate < Time.time) {
			
			if(fireShieldHealth > 0) {
				shieldHealthLabel.Text = "Shield: " + fireShieldHealth.ToString();
			}
			fireShieldUpdate = Time.time + 1f;
			
		}
		
		// While shootTimeTrack is in the future, the bent arm parts are hidden and a straight arm
		// at the aim angle is shown; after that the bent arm comes back.
		if(shootTimeTrack > Time.time) {
		
			if(topArm1.enabled) {
				topArm1.enabled = false;
				bottomArm1.enabled = false;
				hand1.enabled = false;
			}
		
			topArm1.transform.rotation = _transform.rotation;
			bottomArm1.transform.rotation = _transform.rotation;
		
			// Keeps the aim pivot on the upper arm while the pose lasts.
			_transform.position = topArmTransform.position;
		
			straightArm1.enabled = true;
			
			// In gun mode the posed gun1 takes the place of the rigged gun1rig; outside gun mode
			// neither is switched.
			if(gunMode) {
				gun1rig.enabled = false;
				gun1.enabled = true;
			}
		}
		else {
			if(!topArm1.enabled) {
				topArm1.enabled = true;
				bottomArm1.enabled = true;
				hand1.enabled = true;
			}
		
			straightArm1.enabled = false;
			if(gunMode) {
				gun1.enabled = false;
				gun1rig.enabled = true;
			}	
		}
	}
	
	/// <summary>
	/// Sets the sprite and scale of both gun renderers for currentWeapon and moves shootPoint by an
	/// offset subtracted from its current world position, so each call shifts it again; weapon 1,
	/// for example, moves it +0.08 in x and -0.18 in y. Any other weapon number changes nothing.
	/// </summary>
	public void refreshGun() {
		if(currentWeapon == 1) {
			
			gun1.sprite = deagleSprite;
			gun1rig.sprite = deagleSprite;
			gun1.transform.localScale = new Vector2(0.24f, 0.25f);
			gun1rig.transform.localScale = new Vector2(0.24f, 0.25f);
			shootPoint.position -= new Vector3(-0.08f, 0.18f, 0f);
		}
		else if(currentWeapon == 2) {
			gun1.sprite = uziSprite;
			gun1rig.sprite = uziSprite;
			gun1.transform.localScale = new Vector2(0.12f, 0.11f);
			gun1rig.transform.localScale = new Vector2(0.12f, 0.11f);
			shootPoint.position -= new Vector3(-0.08f, 0.25f, 0f);
		}
		else if(currentWeapon == 3) {
			gun1.sprite = shotgunSprite;
			gun1rig.sprite = shotgunSprite;
			
			gun1.transform.localScale = new Vector2(0.2f, 0.25f);
			gun1rig.transform.localScale = new Vector2(0.2f, 0.25f);
			shootPoint.position -= new Vector3(-0.08f, 0.3f, 0f);
		}
	}

}
