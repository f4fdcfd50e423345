/*
 * Drives the player fish. Each physics step, FixedUpdate drains health for food, reads the
 * joystick axes, nudges the fish out of the band between water sections, turns fog on or off, and
 * swaps the ambience audio when the fish changes band. OnAnimatorMove then feeds the stored axes
 * to the animator and moves and turns the transform from the animator's forward and height values.
 * Update keeps the fish inside a fixed box and enables the jump button only near the surface. UI
 * buttons set animator flags and the push direction. Once health reaches zero, LevelFail runs
 * once, three seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;


public class PlayerControl : MonoBehaviour
{
    [Header("Player Input")]
    public GameObject jumpParticleEffects;

    public GameObject SharkRoot;

    [SerializeField] string _horizontalAxis="Horizontal";
    [SerializeField] string _verticalAxis="Vertical";

    /// <summary>
    /// Absolute axis values, summed into the animator speed factor and used to switch locomotion on
    /// or off.
    /// </summary>
    float _absVertical;
    float _absHorizontal;

    float _joystick_horizontal;
    float _joystick_vertical;
    bool _verticalMovements;
    bool _negVerticalMovement;
    bool onGround;
    float _yRotation;

    Animator _localAnimator;

    [Header("Player Animator Controller&Movements")]
    [SerializeField] float _vertialMovementFactor=1;
    [SerializeField] float _rotationalMovementFactor=1;
    [SerializeField] float _heightControlFactor=1;
    public Button jumpButton;

    [Header("Player Paricle System")]
    [SerializeField] ParticleSettings _underWaterParticleSettings;
    [SerializeField] ParticleSettings _upperWaterParticleSettings;

    int _currentWaterEffect;

    [SerializeField]
    [Header("Player Health Bar")]
    public float _maximumHealth;

    [SerializeField]
    public Image _healthBarForeground;
    public float _currentHealth;

    [SerializeField] float _attackDemage;
    [SerializeField] float _foodDemage;

    [SerializeField]
    [Header("Underwater Visuals")]
    float _upperWaterMax;

    [SerializeField]
    float _upperWaterMin;
    [SerializeField]

    float _underwaterMax;
    /// <summary>
    /// Ceiling for y in the Update clamp; the jump button needs y of at least 65, just below it.
    /// </summary>
    float maxY=65.6f;

    [SerializeField]
    float _waterSectionSwitchFactor;

    /// <summary>
    /// Last vertical button pressed, 1 for up and -1 for down; underwaterDomainPositioning pushes
    /// the fish this way while it is inside the switch band.
    /// </summary>
    int _lastHeightDirection=1;
    bool _underwater;

    [Header("Player Audio Manager")]
    [SerializeField]
    AudioClip _underWaterAmbience;
    [SerializeField]
    AudioClip _waterUpperAmbience;

    [SerializeField]
    AudioClip _swimmingSound;

    [SerializeField]
    AudioClip _idleClip;

    [SerializeField]
    AudioSourceSettings _upperWaterAmbienceSettings;

    [SerializeField]
    AudioSourceSettings _underWaterAmbienceSettings;

    AudioSource  _ambienceAudioSource;
    AudioSource _playerMotionSource;
    AudioSource _playerActionSource;

    /// <summary>
    /// Which ambience is playing, -1 underwater and 1 above; it starts at 0, so the first physics
    /// step always starts a clip.
    /// </summary>
    int _ambienceClip;
    bool isOnWater;
    /// <summary>
    /// Cleared by a jump and set again by waterinstansiate; while it is false the jump button stays
    /// disabled.
    /// </summary>
    bool onWater=true;
    public Transform camTargetRot;
	public AudioSource audio;
	public AudioClip FishBiteAudio;
	public AudioClip FishJumpAudio;
	public AudioClip LevelFailAudio;
	/// <summary>
	/// Makes healthManager schedule LevelFail only once, though healthManager keeps running every
	/// physics step after death.
	/// </summary>
	bool isAdShown;
	/// <summary>
	/// Per-zone emitter and emission range, edited in the inspector.
	/// </summary>
	[Serializable]
	public class ParticleSettings
    {
       public EllipsoidParticleEmitter _localParticleEmitter;
       public float _minEmission;
       public float _maxEmission;
    }

    /// <summary>
    /// Values that nativeAudioSourceSettings copies onto an AudioSource.
    /// </summary>
    [Serializable]
    public class AudioSourceSettings
    { 
      public  bool _playOnAwake;
      public  bool _loopingStatus;
      public  int _audioPriority;
      public  float _pitchLevel;
      public float _volume;
    }

    void Start()
    {
		isAdShown = false;
        // Health is forced to 100 here, over any inspector value, before initHealth copies the
        // maximum into the current value.
        _maximumHealth = 100f;
        _currentHealth = 100f;


        initAudioSources();
        
        initHealth();

        initAnimator();
        // Resets the time scale, which LevelFail and levelComplete set to 0.
        Time.timeScale = 1;

        // MainMenu.currentTexture indexes fishMaterial to pick the skin of the first child's mesh,
        // so it must be below the array length.
        transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material = fishMaterial[MainMenu.currentTexture];
	}

    void Update()
    {

		Vector3 _tempPosition = transform.position;

		// Keeps the fish in a box: x in [-230, 220], y in [0, maxY], z in [-233, 225]. For
		// example, y 70 becomes 65.6.
		_tempPosition.x = Mathf.Clamp(transform.position.x, -230, 220);
        _tempPosition.y = Mathf.Clamp(transform.position.y, 0, maxY);
		_tempPosition.z = Mathf.Clamp(transform.position.z, -233, 225);

		transform.position = _tempPosition;

		// Jumping needs y of at least 65, within 0.6 of the ceiling, and a landing since the last
		// jump, which sets onWater.
		if (transform.position.y >= 65 && onWater) {
			
			jumpButton.GetComponent<Button> ().interactable= true;
		} 
		else 
		{
			jumpButton.GetComponent<Button> ().interactable= false;
		}


    }
	public Material[] fishMaterial;
    /// <summary>
    /// Input is read before band positioning, and fishLevelStatus sets the band state that the fog
    /// and ambience steps read in the same step.
    /// </summary>
    void FixedUpdate()
    {
		foodDemage ();
        playerInput();
        underwaterDomainPositioning();

        underwaterVisuals();

        handleAudioAmbienceFX();
    }

    /// <summary>
    /// Movement is applied here by script, not by the animator's own root motion.
    /// </summary>
    void OnAnimatorMove()
    {
        if (_localAnimator != null)
        {  
            handleAnimatorInput();
        }
    }


    void playerParticleEngine()
    {
         if(_underwater)
         {
            
         }

          else
          {
             
          } 
    }

    void visualizeParticle(ParticleSettings _localParticle)
    {
      
    }


    void dvisualizeParticle(ParticleSettings _localParticle)
    {
     
    }

    /// <summary>
    /// Between _underwaterMax and just below _upperWaterMin, the fish is pushed along its up axis
    /// in the last chosen direction. With _waterSectionSwitchFactor 5 and a 0.02 s step, that is
    /// 0.1 units per step.
    /// </summary>
    void underwaterDomainPositioning()
    {
        if(transform.position.y>=_underwaterMax)
        {
            if(transform.position.y<_upperWaterMin)
            {
                if(_lastHeightDirection==1)
                {
                   transform.position+=transform.up*Time.deltaTime*_waterSectionSwitchFactor;
                }    

                else
                {
                   transform.position-=transform.up*Time.deltaTime*_waterSectionSwitchFactor;
                }
            }
        }

         fishLevelStatus();

    }  
    /// <summary>
    /// The fish counts as above water only when _upperWaterMin &lt; y ≤ _upperWaterMax; y at or
    /// below the minimum, or above the maximum, counts as underwater.
    /// </summary>
    void fishLevelStatus()
    {
        if(transform.position.y<=_upperWaterMax)
        {
            if(transform.position.y>_upperWaterMin)
            {
                 _underwater=false;  
            }
            
            else
            {
                 _underwater=true;
            }
        }

        else
        {
              _underwater=true;
        }
    }    
    
    void underwaterVisuals()
    {
      if(!_underwater)
      {
          RenderSettings.fog=false;
      }

      else
      {
          RenderSettings.fog=true;
      }
    } 

    /// <summary>
    /// Only stores the axes; OnAnimatorMove applies them later.
    /// </summary>
    void playerInput()
    {
        _joystick_horizontal=CrossPlatformInputManager.GetAxis(_horizontalAxis);
	    _joystick_vertical=CrossPlatformInputManager.GetAxis(_verticalAxis);
        
        _absHorizontal=Mathf.Abs(_joystick_horizontal);
        _absVertical=Mathf.Abs(_joystick_vertical);
    }

    void initAnimator()
    {
          _localAnimator=GetComponent<Animator>();
    }

    void handleAnimatorInput()
    {
        // Ranges from 0 to 2: h -0.5 and v 0.8 give 1.3.
        float _speedFactor=_absHorizontal+_absVertical;
        _localAnimator.SetFloat(AnimatorHashes._horizontal,_joystick_horizontal);
        _localAnimator.SetFloat(AnimatorHashes._vertical,_joystick_vertical);
        _localAnimator.SetFloat(AnimatorHashes._speedFactor,_speedFactor);

	   if(_absHorizontal!=0 || _absVertical!=0)
       {
            _localAnimator.SetBool(AnimatorHashes._locomotion,true);
       }

       else
       {
            _localAnimator.SetBool(AnimatorHashes._locomotion,false);
       }

        // Forward distance comes from the animator's _forward parameter, scaled by the frame time
        // and _vertialMovementFactor.
        Vector3 _forwardMotion=transform.forward*_localAnimator.GetFloat(AnimatorHashes._forward)
                               *Time.deltaTime*_vertialMovementFactor;

        transform.position+=_forwardMotion;
		// Yaw adds the raw horizontal axis each frame without time scaling, and the rotation eases
		// toward it with Slerp at t = _rotationalMovementFactor × deltaTime.
		_yRotation+=CrossPlatformInputManager.GetAxis(_horizontalAxis)*_rotationalMovementFactor;
		Quaternion _fishRotation=Quaternion.Euler(0,_yRotation,0);
        transform.rotation=Quaternion.Slerp(transform.rotation,_fishRotation,_rotationalMovementFactor*Time.deltaTime);

        // Vertical motion follows the animator's _height parameter, which the up and down button
        // flags drive.
        transform.position+=transform.up*_localAnimator.GetFloat(AnimatorHashes._height)*_heightControlFactor*
                            Time.deltaTime;
    }

    AnimatorStateInfo getCurrentAnimatorStateInfo(int _layer)
    {
       return _localAnimator.GetCurrentAnimatorStateInfo(_layer);
    }


    public void OnVerticalButtonDown()
    {
        _localAnimator.SetBool(AnimatorHashes._up,true);
        // Also sets the direction of the band push.
        _lastHeightDirection=1;
    }

    public void OnVerticalButtonUp()
    {
        _localAnimator.SetBool(AnimatorHashes._up,false);
    }

    public void OnNegVerticalDown()
    {
        _localAnimator.SetBool(AnimatorHashes._down,true);
        _lastHeightDirection=-1;
    }

    public void OnNegVerticalUp()
    {
        _localAnimator.SetBool(AnimatorHashes._down,false);
    }

    public void OnEatButtonDown()
    {
		audio.PlayOneShot (FishBiteAudio, 1f);

			_localAnimator.SetTrigger ("Bite");
    }
		
	public void OnJumpButtonDown()
	{
		// onWater is cleared before the height check, so it is cleared whether or not the jump
		// trigger fires.
		onWater = false;
		jumpButton.GetComponent<Button> ().interactable= false;

		if (transform.position.y >= 60) {
			print (maxY);
			_localAnimator.SetTrigger ("jump");

		} 
		else {
			print ("you are below the range");
		}

	}

    void initHealth()
    {
      _currentHealth=_maximumHealth;
    }    

    void foodDemage()
    {
       // Scaled by the step time, so _foodDemage is the loss per second.
       healthManager(_foodDemage*Time.deltaTime);
    }
    public void hitDemage()
    {
        // Applies the full _attackDemage at once, with no time scaling.
        healthManager(_attackDemage);
    }

    /// <summary>
    /// Damage is subtracted only while health is above zero, so health ends below zero by less than
    /// one hit. Once health is at or below zero, every call fires Die and lifts the fish, and the
    /// first such call schedules LevelFail.
    /// </summary>
    void healthManager(float _demageAmmount)
    {
        if (_currentHealth <= 0)
        {
            print("you are dead");
            _localAnimator.SetTrigger("Die");
            transform.position += transform.up * _heightControlFactor * Time.deltaTime;
			if (!isAdShown) {
				Invoke ("LevelFail", 3f);
				isAdShown = true;
			}
        }
        else
        {
            _currentHealth -= _demageAmmount;

            // The bar moves only part of the way toward the health ratio on each call: with a 0.02
            // s step, a full bar at health 50 of 100 moves to 0.99.
            _healthBarForeground.GetComponent<Image>().fillAmount = Mathf.Lerp(_healthBarForeground.GetComponent<Image>().fillAmount, _currentHealth / _maximumHealth,Time.deltaTime);

        }

    }

	/// <summary>
	/// Called by name three seconds after death. Shows the fail panel through the GamePlayScript on
	/// playerEatingFishScript.scripts, makes AdsManager calls while the removeads preference is 0,
	/// and stops time.
	/// </summary>
	public void LevelFail()
	{
		audio.PlayOneShot(LevelFailAudio,1f);
		GetComponent<playerEatingFishScript> ().scripts.GetComponent<GamePlayScript> ().FailPanel.SetActive (true);
		GetComponent<playerEatingFishScript> ().scripts.GetComponent<GamePlayScript> ().gamePlayPanel.SetActive (false);
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			print ("fail ads");
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.nativeaddmedium ();
			AdsManager.Instance.nativeaddsmall ();
			AdsManager.Instance.NativeaSmalldestroycenter ();
			AdsManager.Instance.ShowHeyzappAmobStartapp ();
		}
		Time.timeScale = 0;	
	}

    void OnCollisionEnter(Collision _other)
    {

    }

    void initAudioSources()
    {
        // Adds three sources at run time; only the ambience source gets settings here.
        _ambienceAudioSource=gameObject.AddComponent<AudioSource>();
        _playerActionSource=gameObject.AddComponent<AudioSource>();
        _playerMotionSource=gameObject.AddComponent<AudioSource>();

        nativeAudioSourceSettings(_ambienceAudioSource,_upperWaterAmbienceSettings);
    }

    /// <summary>
    /// _ambienceClip makes a clip start only when the band changes, not on every step, which would
    /// restart playback.
    /// </summary>
    void handleAudioAmbienceFX()
    {
         if(_underwater)
         {
             if(_ambienceClip!=-1)
             {
               playDefualtClip(_ambienceAudioSource,_underWaterAmbience,_underWaterAmbienceSettings);
               _ambienceClip=-1;
             }
         }

         else
         {
             
             if(_ambienceClip!=1)
             {
               playDefualtClip(_ambienceAudioSource,_waterUpperAmbience,_upperWaterAmbienceSettings);
               _ambienceClip=1;
             }
         }
    }
    void playDefualtClip(AudioSource _localSource,AudioClip _localClip)
    {
        _localSource.clip=_localClip;
        _localSource.Play();
    }

    void playDefualtClip(AudioSource _localSource,AudioClip _localClip,AudioSourceSettings _localSettings)
    {
        _localSource.clip=_localClip;
        // Settings are applied before Play, so loop and volume hold for this clip.
        nativeAudioSourceSettings(_localSource,_localSettings);
        _localSource.Play();
    }

    void nativeAudioSourceSettings(AudioSource _localAudioSource,AudioSourceSettings _settings)
    {
        _localAudioSource.playOnAwake=_settings._playOnAwake;
        _localAudioSource.loop=_settings._loopingStatus;
        _localAudioSource.priority=_settings._audioPriority;
        _localAudioSource.pitch=_settings._pitchLevel;
        _localAudioSource.volume=_settings._volume;
    }
	/// <summary>
	/// Restores onWater and the jump button, then spawns a splash copy of jumpParticleEffects at
	/// the player that is destroyed after 1 second; the prefab itself is first moved to SharkRoot.
	/// </summary>
	public void waterinstansiate()
	{
		jumpButton.GetComponent<Button> ().interactable= true;
		onWater = true;
		jumpParticleEffects.transform.position = SharkRoot.transform.position;
		GameObject splash = Instantiate (jumpParticleEffects, transform.position, transform.rotation);
		Destroy (splash, 1);
	}
}
