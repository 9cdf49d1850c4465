/*
 * Turns the view from mouse input each frame: vertical motion pitches this transform within a
 * clamped range, and horizontal motion yaws playerBody.
 */
using UnityEngine;

public class playerLook : MonoBehaviour
{
    public string mouseXInputName;
    public string mouseYInputName;

    public float mouseSensitivity;

    public float minXAxisAngle;
    public float maxXAxisAngle;

    private float xAxisClamp;

    public Transform playerBody;

    void Awake()
    {
        LockCursor();
        xAxisClamp = 0.0f;
    }
    void Update()
    {
        cameraRotation();
    }

    void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    void cameraRotation()
    {
        float mouseX = Input.GetAxis(mouseXInputName)* mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis(mouseYInputName) * mouseSensitivity * Time.deltaTime;

        // xAxisClamp tracks the total pitch applied so far, starting at 0 in Awake.
        xAxisClamp += mouseY;

        // Example: with a max of 90, a total of 85 and mouseY 10, the total reaches 95, mouseY
        // drops to 5 and the total is set to 90.
        if (xAxisClamp > maxXAxisAngle)
        {
            // Turning only up to the limit keeps the real rotation in step with the clamped total.
            mouseY -= xAxisClamp - maxXAxisAngle;
            xAxisClamp = maxXAxisAngle;
        }
        else if (xAxisClamp < minXAxisAngle) 
        {
            mouseY -= xAxisClamp - minXAxisAngle;
            xAxisClamp = minXAxisAngle;
        }

        transform.Rotate(Vector3.left * mouseY);
        playerBody.Rotate(Vector3.up * mouseX);
    }
}
