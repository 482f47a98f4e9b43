/*
 * Moves and turns the player from two on-screen touch sticks and keeps the main camera trailing at
 * a fixed offset. Awake caches the animator and rigidbody, and Start finds the sticks and the
 * camera. Each physics step then runs camera follow, movement, turning and the walk animation in
 * that order, all reading the sticks' current positions.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
    [Header("Touch Controller")]
    SimpleTouchController leftController;
    SimpleTouchController rightController;

    Transform cam; // Main camera
    /// <summary>
    /// Fixed offset from the player: cameraHeight up and cameraDistance back along world z, i.e.
    /// (0, 16, -16) with the defaults.
    /// </summary>
    Vector3 cameraOffset;

    Vector3 movement; //direction
    Vector3 direction;
    Animator anim;
    Rigidbody playerRigidbody;

    int floorMask;
    float camRayLength = 100f;

    [Header("Movement Variables")]
    [SerializeField]
    float speed = 6f;
    [SerializeField]
    float rotationSpeed = 7f;

    [Header("Camera Position Variable")]
    [SerializeField]
    float cameraDistance = 16f;
    [SerializeField]
    float cameraHeight = 16f;
    [SerializeField]
    float cameraSmoothing = 5f;



    void Start()
    {
        cam = Camera.main.transform;
        cameraOffset = new Vector3(0, cameraHeight, -cameraDistance);
        // Scene objects named JoystickLeft and JoystickRight must exist and carry
        // SimpleTouchController, or Start throws.
        leftController = GameObject.Find("JoystickLeft").GetComponent<SimpleTouchController>();
        rightController = GameObject.Find("JoystickRight").GetComponent<SimpleTouchController>();
    }


    void Awake()
    {
        floorMask = LayerMask.GetMask("Floor");
        anim = GetComponent<Animator>();
        playerRigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        setCamera();
        MoveWithTouchPad();
        TurningWithTouchPad();
        AnimatingWithTouchPad();
    }

    /// <summary>
    /// The camera always follows the player and is locked
    /// </summary>
    void setCamera()
    {
        Vector3 camPosition = playerRigidbody.transform.position + cameraOffset;
        // The Lerp factor is cameraSmoothing * deltaTime, e.g. 5 * 0.02 = 0.1, so the camera
        // closes 10% of the gap each step and lags slightly behind fast moves.
        cam.position = Vector3.Lerp(cam.position, camPosition, cameraSmoothing * Time.deltaTime);
        cam.LookAt(playerRigidbody.transform);
    }

    void Move(float h, float v)
    {
        movement.Set(h, 0, v);
        movement = movement.normalized * speed * Time.deltaTime;
        playerRigidbody.MovePosition(transform.position + movement);
    }

    void MoveWithTouchPad()
    {
        movement.Set(leftController.GetTouchPosition.x, 0, leftController.GetTouchPosition.y);
        // Normalising makes speed independent of how far the stick is pushed. For example, (0.3,
        // 0.4) becomes (0.6, 0, 0.8) and moves 6 * 0.02 = 0.12 units per step. A centred stick
        // gives a zero vector and no movement.
        movement = movement.normalized * speed * Time.deltaTime;
        playerRigidbody.MovePosition(transform.position + movement);
    }

    void Turning()
    {
        //Get the position of the mouse into a ray
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit floorHit;
        if (Physics.Raycast(camRay, out floorHit, camRayLength, floorMask))
        {
            Vector3 playerToMouse = floorHit.point - transform.position;
            playerToMouse.y = 0f;
            Quaternion newRotation = Quaternion.LookRotation(playerToMouse);
            playerRigidbody.MoveRotation(newRotation);
        }
    }

    void TurningWithJoystick()
    {
        //facing to the movement direction
        float directionX = Input.GetAxisRaw("DirectionX");
        float directionY = Input.GetAxisRaw("DirectionY");
        Vector3 targetDirection = new Vector3(directionX, 0, directionY);

        if (targetDirection != Vector3.zero)
        {
            transform.forward = Vector3.Lerp(transform.forward, targetDirection.normalized, rotationSpeed * Time.deltaTime);
        }
    }


    void TurningWithTouchPad()
    {
        //facing to the movement direction
        float directionX = rightController.GetTouchPosition.x;
        float directionY = rightController.GetTouchPosition.y;

        Vector3 targetDirection = new Vector3(directionX, 0, directionY);

        if (targetDirection != Vector3.zero)
        {
            // The right stick sets facing only, so the player can move one way and aim another. A
            // released stick keeps the last facing.
            transform.forward = Vector3.Lerp(transform.forward, targetDirection.normalized, rotationSpeed * Time.deltaTime);
        }
    }

    void Animating(float h, float v)
    {
        bool walking = h != 0f || v != 0f;

        anim.SetBool("IsWalking", walking);
    }

    void AnimatingWithTouchPad()
    {
        // Walking follows the left stick alone, so turning on the spot keeps the idle animation.
        bool walking = leftController.GetTouchPosition.y != 0 || leftController.GetTouchPosition.x != 0;

        anim.SetBool("IsWalking", walking);
    }

    /// <summary>
    /// Overwrites the value MoveWithTouchPad reads on the next physics step.
    /// </summary>
    public void setSpeed(float f)
    {
        speed = f;
    }

    public float getSpeed()
    {
        return speed;
    }
}
