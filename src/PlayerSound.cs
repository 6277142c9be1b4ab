/*
 * Plays the player's footstep, jump and climb clips through one shared AudioSource. Update picks
 * climb or walk sounds from the movement state and plays nothing while airborne; PlayerMovement
 * calls PlaySoundJump and StopSoundJump directly. Since every clip uses the same source, starting
 * one cuts off whatever was playing, and the isPlaying checks let a clip run to its end before it
 * is started again.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    [SerializeField] private AudioClip walkAudio;
    [SerializeField] private AudioClip jumpAudio;
    [SerializeField] private AudioClip climbAudio;

    private AudioSource audioSource;
    private PlayerMovement playerMove;
    private bool jumpPlayed; //to prevent sound overlapping in spam jump on air

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        playerMove = GetComponent<PlayerMovement>();
        jumpPlayed = false;
    }


    private void Update()
    {
        if (playerMove.Climbing) //climbing
        {
            PlaySoundClimb();
        }
        else if (playerMove.Grounded)
        {
            PlaySoundMove();
        }
    }

    private void PlaySoundMove() //when walking
    {
        // Touching ground re-arms the jump sound, so the next jump plays it once.
        jumpPlayed = false;

        if (playerMove.MovementInput.x == 0)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
            return;
        }
        if (!audioSource.isPlaying)
        {
            //diff level of walking sound based on speed
            if (playerMove.MoveSpeed == playerMove.WalkSpeed)
            {
                audioSource.pitch = 1.0f;
            } else
            {
                // Running raises the walk clip's pitch by runSpeed/walkSpeed, e.g. 8/4 = 2 with
                // the default speeds.
                audioSource.pitch = playerMove.MoveRatio;
            }         

            audioSource.clip = walkAudio;
            audioSource.Play();
        }
    }

    public void PlaySoundJump() //sound when jump
    {
        if (!jumpPlayed)
        {
            jumpPlayed = true;
            audioSource.Stop();
            audioSource.pitch = 1.0f;
            audioSource.clip = jumpAudio;
            audioSource.Play();
        }
    }

    public void StopSoundJump() //sound of landing
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }

    private void PlaySoundClimb() //sounds when climb
    {
        if (playerMove.MovementInput.y == 0)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
            return;
        }
        if (!audioSource.isPlaying)
        {
            audioSource.pitch = 0.3f; //slower than run speed
            audioSource.clip = climbAudio;
            audioSource.Play();
        }
    }
}
