/*
 * Moves a player with a CharacterController from two named input axes, but only while it is
 * selected. Each frame it turns its camera and audio listener on or off to match selected.
 * Movement follows the player's facing, is scaled by walkSpeed and frame time, and drives the Walk
 * animation and the walking sound. BarrowInteracting cuts speed to a quarter of the starting speed
 * and hides the body while pushing; stopping restores both.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public Camera thisCamera;
    public Camera seccondCamera;

    public AudioListener thisListener;

    public GameObject body;


    [SerializeField]
    private string horizontalInputName;
    [SerializeField]
    private string verticalInputName;
    [SerializeField]
    private float walkSpeed;
    [SerializeField]
    private AudioSource walkSound;

    private CharacterController charController;

    public bool selected;

    public Animator animator;

    float horizInput;
    float vertInput;
    float startSpeed;



    private void Awake()
    {
        charController = GetComponent<CharacterController>();
        // startSpeed keeps the configured speed, so ending a push always restores it, e.g. 4 goes
        // to 1 while pushing and back to 4.
        startSpeed = walkSpeed;
    }
    private void Update()
    {
        if (selected)
        {
            thisCamera.enabled = true;
            thisListener.enabled = true;
            PlayerMovement();
        }
        else
        {
            thisCamera.enabled = false;
            thisListener.enabled = false;
        }
    }

    private void PlayerMovement()
    {
        horizInput = Input.GetAxis(horizontalInputName);
        vertInput = Input.GetAxis(verticalInputName);

        // Horizontal input maps to x and vertical to z. TransformDirection turns this local
        // direction into world space. Diagonal input is not normalized, so (1, 0, 1) moves about
        // 1.41 times walkSpeed.
        Vector3 forwardMovement = new Vector3(horizInput, 0, vertInput);
        forwardMovement = transform.TransformDirection(forwardMovement);

        forwardMovement *= walkSpeed;

        // Multiplying by deltaTime makes walkSpeed a per-second rate.
        charController.Move(forwardMovement * Time.deltaTime);

        SetAnimator();

    }
    private void SetAnimator()
    {
        // Walk and the walking sound stay on until both axes read exactly 0.
        if (vertInput != 0 || horizInput != 0)
        {
            animator.SetBool("Walk", true);
            walkSound.enabled = true;
        }
        else if (vertInput == 0 && horizInput == 0)
        {
            animator.SetBool("Walk", false);
            walkSound.enabled = false;
        }
    }

    public void BarrowInteracting(bool pushing)
    {
        if (pushing)
        {
            walkSpeed *= 0.25f;
            body.SetActive(false);
        }
        else
        {
            walkSpeed = startSpeed;
            body.SetActive(true);
        }
    }
}
