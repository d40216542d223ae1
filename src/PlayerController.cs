/*
 * Drives one of two players from keyboard input. Each frame it reads that player's horizontal axis
 * and translates the object along x, and on the player's jump key it adds an upward force to its
 * Rigidbody. A jump clears canJump, and PlayerPhysic sets it again from a ground raycast.
 * freezeAll stops all input handling.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    //Dependency
    [Header("Dependencies")]
    public AudioEffect effectsSource;

    //Status
    [Header("Status")]
    public Player player;

    //Stats
    [Header("Base")]
    public float moveSpeed;
    public float jumpForce;

    //Axis
    [Header("Axis")]
    public float horizontal;

    //Constraints
    [Header("Constraints")]
    public bool freezeAll;

    //Components
    [Header("Components")]
    Rigidbody rigid;

    public bool canMove = true;
    public bool canJump = true;

    public enum Player
    {
        playerOne,
        playerTwo
    }

    private void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if(freezeAll)
        {
            return;
        }

        // With canMove false the previous horizontal value is kept, though MovePlayer then ignores
        // it.
        if (canMove)
        {
            if (player == Player.playerOne)
            {
                horizontal = Input.GetAxis("PlayerOneHorizontal");
            }
            else
            {
                horizontal = Input.GetAxis("PlayerTwoHorizontal");
            }
        }

        MovePlayer();
        JumpPlayer();
    }

    private void MovePlayer()
    {
        if(!canMove)
        {
            return;
        }

        // The axis value, in -1 to 1, scales moveSpeed; for example, moveSpeed 5 at full input
        // moves 5 units per second.
        Vector3 direction = new Vector3(horizontal * moveSpeed, 0, 0);

        transform.Translate(direction * Time.deltaTime);
    }

    private void JumpPlayer()
    {
        if (!canJump)
        {
            return;
        }

        // Z jumps playerOne and UpArrow jumps playerTwo; GetKeyDown is true only on the frame the
        // key is pressed.
        if ((Input.GetKeyDown(KeyCode.Z) && player == Player.playerOne) ||
            (Input.GetKeyDown(KeyCode.UpArrow) && player == Player.playerTwo))
        {
            canJump = false;

            effectsSource.PlayOneShot(AudioEffect.Names.jumpSound);
            rigid.AddForce(Vector3.up * jumpForce);
        }
    }
}
