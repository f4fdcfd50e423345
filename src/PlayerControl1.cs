/*
 * Moves a swimming player from input and animator parameters, and keeps its health bar, fog and
 * ambience sound in step with its height. Each physics step drains health and reads the input
 * axes. It also pushes the player through a height band and then decides from height whether the
 * player is underwater, which turns fog on or off and swaps the ambience clip. OnAnimatorMove
 * turns the cached input into animator parameters and transform movement. Each frame, Update
 * clamps the position to a box. The button callbacks set up and down animator flags and remember
 * the direction the band push follows.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl1 : MonoBehaviour
    {
        [System.Serializable]
        public class ParticleSettings{

            public EllipsoidParticleEmitter _localParticleEmitter;
            public float _minEmission;
            public float _maxEmission;

        }
        /// <summary>
        /// Cached by playerInput during FixedUpdate and read later by handleAnimatorInput, together
        /// with the absolute values below.
        /// </summary>
        private float _joystick_horizontal;
        private float _joystick_vertical;
        private float _absVertical;
        private float _absHorizontal;
        private bool _verticalMovements;
        private bool _negVerticalMovement;
        /// <summary>
        /// Accumulated target yaw in degrees, never reset; the transform turns toward it gradually.
        /// </summary>
        private float _yRotation;
        private Animator _localAnimator;
        private float maxY = 65.6f;

        [SerializeField]
        [Header("Player Paricle System")]
        private ParticleSettings _underWaterParticleSettings;

        [SerializeField]
        private ParticleSettings _upperWaterParticleSettings;

        private int _currentWaterEffect;


        [SerializeField]
        [Header("Player Health Bar")]
        private float _maximumHealth;

        [SerializeField]
        private float _attackDemage;

        [SerializeField]
        private float _foodDemage;

        [SerializeField]
        private Image _healthBarForeground;
        private float _currentHealth;
        /// <summary>
        /// Latched true once health reaches zero, after which healthManager ignores all damage.
        /// </summary>
        private bool _death;

        [SerializeField]
        [Header("Underwater Visuals")]
        private float _upperWaterMax;

        [SerializeField]
        private float _upperWaterMin;

        [SerializeField]
        private float _underwaterMax;

        /// <summary>
        /// Speed in units per second of the push through the band between _underwaterMax and
        /// _upperWaterMin.
        /// </summary>
        [SerializeField]
        private float _waterSectionSwitchFactor;
        private bool _underwater;
        /// <summary>
        /// 1 for up and -1 for down, taken from the last height button pressed and not reset on
        /// release, so the band push keeps that direction.
        /// </summary>
        private int _lastHeightDirection =1;

        [SerializeField]
        [Header("Player Audio Manager")]
        private AudioClip _underWaterAmbience;

        [SerializeField]
        private AudioClip _waterUpperAmbience;

        [SerializeField]
        private AudioClip _swimmingSound;

        [SerializeField]
        private AudioClip _idleClip;

        [SerializeField]
        private AudioSourceSettings _upperWaterAmbienceSettings;

        [SerializeField]
        private AudioSourceSettings _underWaterAmbienceSettings;
        /// <summary>
        /// Which ambience is playing: 0 before any, -1 underwater, 1 above water;
        /// handleAudioAmbienceFX restarts the source only when this changes.
        /// </summary>
        private int _ambienceClip;
        private AudioSource _ambienceAudioSource;
        private AudioSource _playerMotionSource;
        private AudioSource _playerActionSource;

        private bool isOnWater;

        [SerializeField]
        [Header ("Player Input")]
        private string _horizontalAxis = "Horizontal";

        [SerializeField]
        private string _verticalAxis = "Vertical";

        [SerializeField]
        [Header ("Player Animator Controller&Movements")]
        private float _vertialMovementFactor = 1f;

        [SerializeField]
        private float _rotationalMovementFactor = 1f;

        [SerializeField]
        private float _heightControlFactor = 1f;

        [System.Serializable]
        public class AudioSourceSettings{
            public bool _playOnAwake;
            public bool _loopingStatus;
            public int _audioPriority;
            public float _pitchLevel;
            public float _volume;
        }

        /// <summary>
        /// Audio sources are created first, then health is filled and the Animator fetched, because
        /// FixedUpdate and OnAnimatorMove rely on all three.
        /// </summary>
        void Start()
        {
            initAudioSources();
            initHealth();
            initAnimator();

        }
        void Update()
        {
            //Clamping Player Position
            Vector3 playerPosition = transform.position;
            playerPosition.x = Mathf.Clamp(transform.position.x, -185, 184);
            playerPosition.y = Mathf.Clamp(transform.position.y, 0, maxY);
            playerPosition.z = Mathf.Clamp(transform.position.z, -209, 195);
            transform.position = playerPosition;
        }
        /// <summary>
        /// The height push and fishLevelStatus must set _underwater before fog and ambience read
        /// it, and playerInput caches axes that OnAnimatorMove uses.
        /// </summary>
        void FixedUpdate()
        {
            foodDemage();
            playerInput();
            underwaterDomainPositioning();
            underwaterVisuals();
            handleAudioAmbienceFX();
        }

        /// <summary>
        /// Unity calls this in place of applying root motion itself; the null check covers an
        /// object without an Animator.
        /// </summary>
        void OnAnimatorMove()
        {
            if(_localAnimator != null)
            {
                handleAnimatorInput();
            }

        }
        void playerParticleEngine()
        {
        }
        void visualizeParticle(ParticleSettings _localParticle)
        {
        }
        void dvisualizeParticle(ParticleSettings _localParticle)
        {
        }
        /// <summary>
        /// The push only happens when _underwaterMax &lt;= y &lt; _upperWaterMin; for example, a
        /// factor of 2 with a 0.02 s step moves the player 0.04 units per step.
        /// </summary>
        void underwaterDomainPositioning()
        {
            if(transform.position.y >= _underwaterMax)
            {
                if(transform.position.y < _upperWaterMin)
                {
                    if(_lastHeightDirection == 1)
                    {
                        transform.position += transform.up * Time.deltaTime * _waterSectionSwitchFactor;
                    }else
                    {
                        transform.position -= transform.up * Time.deltaTime * _waterSectionSwitchFactor;
                    }
                }
            }
            fishLevelStatus();
        }
        /// <summary>
        /// Above water only when _upperWaterMin &lt; y &lt;= _upperWaterMax; with bounds of 40 and
        /// 60, y = 50 is above water, and y = 30 or y = 62 is underwater.
        /// </summary>
        void fishLevelStatus()
        {
            if(transform.position.y <= _upperWaterMax)
            {
                if(transform.position.y > _upperWaterMin)
                {
                    _underwater = false;
                }else
                {
                    _underwater = true;
                }
            }else
            {
                _underwater = true;
            }
        }
        void underwaterVisuals()
        {
            // Fog follows _underwater, and each branch writes RenderSettings.fog only when the
            // value differs.
            if(!_underwater)
            {
                if(RenderSettings.fog)
                {
                    RenderSettings.fog = false;
                }
            }else
            {
                if(!RenderSettings.fog)
                {
                    RenderSettings.fog = true;
                }
            }
        }
        void playerInput()
        {
            _joystick_horizontal = CrossPlatformInputManager.GetAxis(_horizontalAxis);
            _joystick_vertical = CrossPlatformInputManager.GetAxis(_verticalAxis);
            _absHorizontal = Mathf.Abs(_joystick_horizontal);
            _absVertical = Mathf.Abs(_joystick_vertical);

        }
        void initAnimator()
        {
            _localAnimator = GetComponent<Animator>();
        }
        void handleAnimatorInput()
        {
            // Average of both axis magnitudes, so h = -0.6 and v = 0.2 give 0.4.
            float speedFactor = (_absHorizontal + _absVertical) * 0.5f;
            _localAnimator.SetFloat(AnimatorHashes._horizontal , _joystick_horizontal);
            _localAnimator.SetFloat(AnimatorHashes._vertical, _joystick_vertical);
            _localAnimator.SetFloat(AnimatorHashes._speedFactor, speedFactor);

            if(_absHorizontal != 0 || _absVertical != 0){

                _localAnimator.SetBool(AnimatorHashes._locomotion,true);
            }else{

                 _localAnimator.SetBool(AnimatorHashes._locomotion,false);
            }

            // Forward motion comes from the animator's forward parameter rather than from raw
            // input, scaled by _vertialMovementFactor per second.
            var desiredMovement = transform.forward * _localAnimator.GetFloat(AnimatorHashes._forward) * Time.deltaTime * _vertialMovementFactor;
            transform.position += desiredMovement;
            // The axis is added to the target on every call without time scaling, while the slerp
            // fraction is factor * deltaTime, so the facing lags behind the target.
            _yRotation += CrossPlatformInputManager.GetAxis(_horizontalAxis) * _rotationalMovementFactor;
            Quaternion desiredRotation = Quaternion.Euler(0f ,_yRotation ,0f);
            transform.rotation = Quaternion.Slerp(transform.rotation , desiredRotation , _rotationalMovementFactor* Time.deltaTime);
            // Vertical travel comes from the animator's height parameter, scaled by
            // _heightControlFactor per second.
            transform.position += transform.up * _localAnimator.GetFloat(AnimatorHashes._height) * _heightControlFactor * Time.deltaTime;

        }

        AnimatorStateInfo getCurrentAnimatorStateInfo(int _layer)
        {
            return _localAnimator.GetCurrentAnimatorStateInfo(_layer);
        }
        /// <summary>
        /// Pressing up sets the animator flag and sends the band push upward; releasing clears only
        /// the flag.
        /// </summary>
        public void OnVerticalButtonDown(){
            _localAnimator.SetBool(AnimatorHashes._up , true);
            _lastHeightDirection = 1;
        }

        public void OnVerticalButtonUp(){
            _localAnimator.SetBool(AnimatorHashes._up , false);
        }
        /// <summary>
        /// Works like the up handlers, except that pressing sends the band push downward.
        /// </summary>
        public void OnNegVerticalDown(){
            _localAnimator.SetBool(AnimatorHashes._down , true);
             _lastHeightDirection = -1;
        }

        public void OnNegVerticalUp(){
            _localAnimator.SetBool(AnimatorHashes._down , false);
        }

        void initHealth(){
            _currentHealth = _maximumHealth;
        }

        /// <summary>
        /// Drains _foodDemage per second, so at 2 per second with a maximum health of 100 the bar
        /// empties after 50 seconds.
        /// </summary>
        void foodDemage(){
            healthManager(_foodDemage * Time.deltaTime);
        }

        void hitDemage(){
            healthManager(_attackDemage);
        }

        /// <summary>
        /// The foreground's x scale shows the fraction of health left, for example 75 of 100 gives
        /// 0.75; at zero or below it becomes 0 and death is latched.
        /// </summary>
        void healthManager(float _demageAmmount){
            if(_death){
                return;
            }
            _currentHealth -= _demageAmmount;
            if(_currentHealth <= 0){
                _death = true;
                _healthBarForeground.transform.localScale = new Vector3(0,1,1);
            }else{
                 _healthBarForeground.transform.localScale = new Vector3(_currentHealth/_maximumHealth , 1 , 1);
            }
        }

        void OnCollisionEnter(Collision _other){
        }

        /// <summary>
        /// Three sources are added at runtime, but only the ambience source is configured here,
        /// with the above-water settings.
        /// </summary>
        void initAudioSources(){
            _ambienceAudioSource = gameObject.AddComponent<AudioSource>();
            _playerActionSource = gameObject.AddComponent<AudioSource>();
            _playerMotionSource = gameObject.AddComponent<AudioSource>();

            nativeAudioSourceSettings(_ambienceAudioSource , _upperWaterAmbienceSettings);
        }

        void handleAudioAmbienceFX(){
            // Each branch plays its clip once on entering that state, so the clip is not restarted
            // every step; the first call always plays because _ambienceClip starts at 0.
            if(_underwater){
                if(_ambienceClip != -1){
                    playDefualtClip(_ambienceAudioSource , _underWaterAmbience , _underWaterAmbienceSettings);
                    _ambienceClip = -1;
                }
            }else{
                if(_ambienceClip != 1){
                    playDefualtClip(_ambienceAudioSource , _waterUpperAmbience , _upperWaterAmbienceSettings);
                    _ambienceClip = 1;

                }
            }
        }

        void playDefualtClip(AudioSource _localSource , AudioClip _localClip){
            _localSource.clip = _localClip;
            _localSource.Play();
        }
        /// <summary>
        /// Settings are applied before Play so that pitch, volume and looping take effect for the
        /// new clip.
        /// </summary>
        void playDefualtClip(AudioSource _localSource , AudioClip _localClip , AudioSourceSettings _localSettings){
            _localSource.clip = _localClip;
            nativeAudioSourceSettings(_localSource , _localSettings);
            _localSource.Play();
        }
        void nativeAudioSourceSettings(AudioSource _localAudioSource , AudioSourceSettings _settings){
            _localAudioSource.playOnAwake = _settings._playOnAwake;
            _localAudioSource.loop = _settings._loopingStatus;
            _localAudioSource.priority = _settings._audioPriority;
            _localAudioSource.pitch = _settings._pitchLevel;
            _localAudioSource.volume = _settings._volume;
        }
    }
