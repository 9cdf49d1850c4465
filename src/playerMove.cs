/*
 * Drives a CharacterController from axis input each frame and runs jumps as coroutines. Speed is
 * scaled by whether the child gunController reports aiming. The jump key starts a curve-driven
 * rise that lasts until the controller lands or hits something above.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerMove : MonoBehaviour
{
    public string horizontalInputName;
    public string verticalInputName;

    public float moveSpeed;
    float speedMultiplier;

    CharacterController charController;

    bool isJumping;

    public AnimationCurve jumpFallOff;
    public float jumpMultiplier;
    public KeyCode jumpKey;

    gunController gunController;

    public float speedMulti = 1.5f;

    void Awake()
    {
        charController = GetComponent<CharacterController>();
        gunController = GetComponentInChildren<gunController>();
    }

    void Update()
    {
        playerMovement();
    }

    void playerMovement()
    {
        // Aiming wins over sprint: with Shift held while aiming, the multiplier is 0.75, not
        // speedMulti.
        if (Input.GetKey(KeyCode.LeftShift)&&!gunController.getIsAiming)
        {
            speedMultiplier = speedMulti;
        }
        else if (gunController.getIsAiming)
        {
            speedMultiplier = 0.75f;
        }
        else
        {
            speedMultiplier = 1f;
        }

        float verInput = Input.GetAxis(verticalInputName)  * moveSpeed * speedMultiplier;
        float horInput = Input.GetAxis(horizontalInputName) * moveSpeed * speedMultiplier;

        Vector3 forwardMovement = transform.forward * verInput;
        Vector3 rightwardMovement = transform.right * horInput;

        // SimpleMove takes a speed in units per second and applies gravity itself, so it is called
        // once per frame with the combined vector.
        charController.SimpleMove(forwardMovement + rightwardMovement);
        JumpInput();
    }

    void JumpInput()
    {
        // isJumping blocks a second coroutine until the current jump ends.
        if (Input.GetKeyDown(jumpKey) && !isJumping)
        {
            isJumping = true;
            StartCoroutine(JumpEvent());
        }

    }

    IEnumerator JumpEvent()
    {
        charController.slopeLimit = 90.0f;
        float timeInAir = 0.0f;

        // A do-while runs at least one upward step, since the controller is still grounded when
        // the jump starts.
        do
        {
            float jumpForce = jumpFallOff.Evaluate(timeInAir);
            charController.Move(Vector3.up * jumpForce * jumpMultiplier * Time.deltaTime);
            timeInAir += Time.deltaTime;
            yield return null;
        }
        while (!charController.isGrounded && charController.collisionFlags != CollisionFlags.Above);
        charController.slopeLimit = 45.0f;
        isJumping = false;
    }
}
