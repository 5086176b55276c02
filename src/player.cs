/*
 * Drives the runner. Each frame it speeds the body up towards a level-based top speed and handles
 * jump and colour-invert keys. It also moves through a small state machine and triggers death. The
 * static colourMode it toggles is read by the colour platforms, and gameController.level sets the
 * speed.
 */
using UnityEngine;

public class player : MonoBehaviour {

    public      Transform       Transform;
    public      Rigidbody2D     Rigidbody2D;
    public      Animator        Animator;
    public      Vector2         Velocity;
    public      gameController  gameController;
    public      Collider2D      Collider2D;

    public      static  bool    colourMode;
    public      static  int     state;
    // 0 = on platform
    // 1 = normal
    // 2 = double jump
    // 3 = dead

    public      bool            noJump           =   false;
    /// <summary>
    /// The key strings come from PlayerPrefs set by firstTime, and Enum.Parse throws if a string is
    /// not a KeyCode name.
    /// </summary>
    public      int             jumpTimer;
    public      float           xSpeed;
    
    public      AudioClip       jumpSound;
    public      AudioClip       invertSound;
    public      AudioClip       deathSound;

    public      KeyCode         jumpKey;
    public      KeyCode         invertKey;

    void Start() {
        Transform           =   gameObject.GetComponent<Transform>();
        Rigidbody2D         =   gameObject.GetComponent<Rigidbody2D>();
        Collider2D          =   gameObject.GetComponent<Collider2D>();
        Animator            =   gameObject.GetComponent<Animator>();
        
        jumpSound           =   Resources.Load("Audio/jump") as AudioClip;
        invertSound         =   Resources.Load("Audio/invert") as AudioClip;
        deathSound          =   Resources.Load("Audio/death") as AudioClip;

        jumpKey             =   (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("jumpKeybind"));
        invertKey           =   (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("invertKeybind"));
        colourMode          =   false;
        state               =   1;
    }

    void Update() {
        float   yvel        =   0;
        float   xvel        =   0;
        // Top speed is 4.2 at level 1 and rises by 0.8 per level. Below it, x velocity gains 0.5
        // each frame.
        xSpeed              =   3.4f + 0.8f * gameController.level;
        float   xCheck      =   Mathf.Abs(Rigidbody2D.velocity.x);
        Animator.SetBool("doubleJump", false);

        if (xCheck < xSpeed) {
            xvel        =   0.5f;
        } else {
            xvel        =   0;
        }
        
        if (Input.GetKeyDown(invertKey) && state != 3) {
            colourMode =    !colourMode;
            Animator.SetBool("animColour", colourMode);
            soundManager.instance.playSoundAllowInterrupt(invertSound);
        }
        
        // Each jump sets upward speed to 18.6 and adds 1 to state. From a platform (0) the first
        // jump gives 1 and the second gives 2. The body starts at 1, so its first jump is already
        // the double jump.
        if (Input.GetKeyDown(jumpKey) && noJump == false && state != 3) {
            yvel        =   18.6f;
            state++;
            soundManager.instance.playSoundAllowInterrupt(jumpSound);
        } else {
            yvel        =   Rigidbody2D.velocity.y;
        }

        // States 2 and 3 both take this branch. Air acceleration is halved. The first frame here
        // sets noJump, which blocks further jumps, and unlocks rotation for a spin.
        if (state > 1) {
            xvel        /=  2;
            if (noJump == false) {
                Animator.SetBool("doubleJump", true);
                noJump            =   true;
                Rigidbody2D.freezeRotation = false;
                Rigidbody2D.AddTorque(-300f);
            }
        } else if (state < 2) {
            noJump            =   false;
        }

        Rigidbody2D.velocity = new Vector3(Rigidbody2D.velocity.x + xvel, yvel, 0);


        // Falling below y −7.2 counts as death, the same as touching a Death-tagged trigger.
        if (Transform.position.y < -7.2f && state != 3) {
            death();
        }
    }

    /// <summary>
    /// Any collision counts as landing. It resets state to 0 and undoes the spin from a double
    /// jump.
    /// </summary>
    void OnCollisionEnter2D(Collision2D target) {
        state = 0;
        transform.rotation = Quaternion.identity;
        Rigidbody2D.freezeRotation = true;
    }

    void OnTriggerEnter2D(Collider2D target) {
        if (target.gameObject.tag == "Death" && state != 3) {
            death();
        }
    }

    /// <summary>
    /// Destroying the collider lets the body fall through everything after a 32-unit upward pop.
    /// state 3 blocks input and repeated deaths, and the gameOver prefab is spawned at z −200.
    /// </summary>
    void death() {
        Destroy(Collider2D);
        state               =   3;
        Rigidbody2D.angularDrag     =   0;
        Rigidbody2D.velocity        =   new Vector3(Rigidbody2D.velocity.x, 32f, 0);
        
        soundManager.instance.playSound(deathSound);
        Instantiate(Resources.Load<GameObject>("Prefabs/gameOver"), new Vector3(0, 0, -200), Quaternion.identity);
        
    }
}
