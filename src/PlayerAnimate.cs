using UnityEngine;

/// <summary>
/// Picks the player sprite each frame. Climbing takes priority over grounded, and grounded over
/// airborne.
/// </summary>
public class PlayerAnimate : MonoBehaviour
{
    [SerializeField] private SpriteRenderer playerSprite; //sprite rendererm of the player, presumablt only one

    [Space(10)]
    [SerializeField] private Sprite idle; //idle and move to be changed

    [SerializeField] private Sprite[] walkingAnimation; //now just hands,arm and head animation

    [SerializeField] private Sprite[] walkingGunAnimation; //animation when holding both hands down
    [SerializeField] private Sprite[] walkingGunUpAnimation; //animation when holding hands at aim pos
    [SerializeField] private Sprite[] walkingKnifeAnimation; //animatuon when idling at knife

    //air sprites
    [Space(10)]
    [SerializeField] private Sprite midAir;

    //climb sprites
    [Space(10)]
    [SerializeField] private Sprite climbingIdle;
    [SerializeField] private Sprite[] climbingAnimation;


    private Camera cam;
    private Transform holdSlot;
    private PlayerMovement playerMove;
    private float animSpeed = 0.05f; //animation changes speed, dependent on the character's speed

    
    private void Start()
    {
        cam = Camera.main;
        // Needs PlayerPickup and PlayerMovement on the same object.
        holdSlot = GetComponent<PlayerPickup>().HoldSlotTransform;
        playerMove = GetComponent<PlayerMovement>();
    }


    private void Update()
    {
        //player may be climbing, grounded or airborne
        if (playerMove.Climbing) 
        {
            AnimateClimb();
        }
        else if (playerMove.Grounded)
        {
            AnimateWalk();
        }
        else
        {
            AnimateJump();
        }
    }



    private void AnimateWalk()
    {
        var currentFirst = idle;
        Sprite[] currentAnimation = walkingAnimation;

        // The cursor's world position, compared against the player's position below.
        Vector2 aimDirection = cam.ScreenToWorldPoint(Input.mousePosition);

        // Unarmed, the player faces the move direction, and zero input keeps the last facing.
        if (holdSlot.childCount == 0) //if no weapon equpip
        {
            currentFirst = idle;
            currentAnimation = walkingAnimation;

            //normal movement sprite flip
            if (playerMove.MovementInput.x > 0) {playerSprite.flipX = true;}

            if (playerMove.MovementInput.x < 0) {playerSprite.flipX = false;}

            //moving left and right now handsd down
        }
        else //if weapon in hand
        {
            // Matched by object name, so renaming the Flute object changes its pose.
            if (holdSlot.GetChild(0).name == "Flute") //if special weapon
            {
                // Frame 4 is the idle pose, so each weapon array needs at least five sprites.
                currentFirst = walkingKnifeAnimation[4];
                currentAnimation = walkingKnifeAnimation;
            }
            else //if modded rfiles
            {
                // A cursor above the player uses the raised-arm set.
                if (aimDirection.y > transform.position.y) //fun aim
                {
                    currentFirst = walkingGunUpAnimation[4];
                    currentAnimation = walkingGunUpAnimation;
                } 
                else //normie aim
                {
                    currentFirst = walkingGunAnimation[4];
                    currentAnimation = walkingGunAnimation;
                }
            }
            //player sprite flip follow cursor more than running direction
            //to allow strafe
            if (aimDirection.x > transform.position.x) {playerSprite.flipX = true;}

            if (aimDirection.x < transform.position.x) {playerSprite.flipX = false;}
        }
        
        

        // Idle returns before the frame index is used, so the walk cycle never shows at zero
        // input.
        if (playerMove.MovementInput.x == 0) //if player idles, their hands are in iconic idle pose, vartes by gun type
        {
            playerSprite.sprite = currentFirst;
            return;
        }

        //running animation, whith changes speed based on movement speed
        int index = Mathf.FloorToInt(Time.frameCount * animSpeed * playerMove.MoveSpeed);

        playerSprite.sprite = currentAnimation[index % currentAnimation.Length];
    }

    private void AnimateJump()
    {
        if (playerMove.Grounded) //if grounded it idles
        {
            playerSprite.sprite = idle;
            return;
        }
        playerSprite.sprite = midAir; //amir sprite
    }

    private void AnimateClimb()
    {
        // With zero vertical input the player holds the idle climb sprite.
        if (playerMove.MovementInput.y == 0) //if no input, idles
        {
            playerSprite.sprite = climbingIdle;
            return;
        }

        // Uses MoveSpeed too, so holding shift also speeds up the climb animation.
        int index = Mathf.FloorToInt(Time.frameCount * animSpeed * playerMove.MoveSpeed);

        playerSprite.sprite = climbingAnimation[index % climbingAnimation.Length]; //running animation
    }
}
