using UnityEngine;

/// <summary>
/// Guarantees the Controller2D that DefineReferences fetches.
/// </summary>
[RequireComponent(typeof(Controller2D))]

public class PlayerMovement : MonoBehaviour
{
    //elementary physics of movement of player character


    [Space(10)]
    [SerializeField] private bool dampening = true;
    [SerializeField] private float walkSpeed = 4.0f; //strafe speed
    [SerializeField] private float runSpeed = 8.0f; //forwards backwards speed, shift
    private float moveSpeed;
    public float WalkSpeed {
        get { return walkSpeed; }
    }
    public float MoveSpeed {
        get { return moveSpeed;  }
    }

    /// <summary>
    /// 8 / 4 = 2 with the defaults; PlayerSound uses it as the running pitch.
    /// </summary>
    public float MoveRatio { //for audio
        get { return runSpeed / walkSpeed; }
    }


    [Space(10)]
    [SerializeField] private float jumpHeight = 4.0f;
    [SerializeField] private float timeToJumpApex = .4f;

    private float accelerationTimeAirborne = .2f;
    private float accelerationTimeGrounded = .1f;

    private float gravity; //9.81 but in game height
    private float jumpVelocity;

    //these 2 method stuff and less jittery animation
    private float velocityXSmoothing;


    //for climbables
    [Space(10)]
    [SerializeField] private float climbSpeed;
    [SerializeField] private TriggerCollider triggerCollide;
    private bool inLadder;

    //internal variables
    private Vector2 input;
    public Vector2 MovementInput {
        get { return input; }
    }
    private Vector3 velocity;


    private Controller2D controller; //own version of charactir controller, 2D
    public bool Grounded //for sprite animator
    {
        get { return controller.Collisions.below; }
    }
    public bool Climbing
    {
        get { return inLadder; }
    }


    private void Start()
    {
        DefineReferences();
    }


    void DefineReferences()
    {
        controller = GetComponent<Controller2D>();
        moveSpeed = walkSpeed; //running movement speed
        // With jumpHeight 4 and timeToJumpApex 0.4, gravity is -50 and jumpVelocity is 20, which
        // reaches 4 units in 0.4s.
        gravity = -(2 * jumpHeight) / Mathf.Pow(timeToJumpApex, 2); //elementary physics eqns
        jumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
    }



    private void Update()
    {
        input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        inLadder = triggerCollide.InLadder;

        // Move only sets velocity.x. Climb or Jump applies the whole velocity, so there is one
        // controller.Move per frame.
        Move();
        if (inLadder) //can climb
        {
            Climb();
        }
        else
        {
            Jump();
        }
        
    }


    void Move() //horizontal movement, with some smoothing, need to find way to make it delayed based on space already travelled
    {
        if (Input.GetKeyDown(KeyCode.LeftShift)) //runnnn
        {
            moveSpeed = runSpeed;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift)) //to run is to gain speed, to walk is to lose speed
        {
            moveSpeed = walkSpeed; //walk back
        }

        if (dampening)
        {
            float targetVelocityX = input.x * moveSpeed;
            // Air control is slower: 0.2s to reach target speed against 0.1s on the ground.
            float smoothTime = controller.Collisions.below ? accelerationTimeGrounded : accelerationTimeAirborne; //if grounded or in air
            velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, smoothTime); 
        } else
        {
            velocity.x = input.x * moveSpeed;
        }      
    }


    void Jump() //vertical movement
    {
        // Zeroing on ceiling contact also ends an upward jump early.
        if (controller.Collisions.above || controller.Collisions.below) //to prevent gravity from building through the ground,etc
        {
            velocity.y = 0;
        }

        // GetKey, not GetKeyDown: holding Space jumps again on each landing.
        if (Input.GetKey(KeyCode.Space) && controller.Collisions.below) //jump
        {
            velocity.y = jumpVelocity;
            GetComponent<PlayerSound>().PlaySoundJump();
        }

        if (Input.GetKeyUp(KeyCode.Space)) //jump stahp
        {
            GetComponent<PlayerSound>().StopSoundJump();
        }

        velocity.y += gravity * Time.deltaTime; //g building

        controller.Move(velocity * Time.deltaTime);
    }


    void Climb()
    {
        // Vertical velocity is replaced, not accumulated. After the ladder, gravity builds from
        // this value.
        velocity.y = climbSpeed * input.y; //no gravity when climbing
        controller.Move(velocity * Time.deltaTime);
    }


}
