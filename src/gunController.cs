/*
 * Moves the gun between a hip position and an aim position, and zooms the camera while the right
 * mouse button is held, easing both each frame. Update first reads the button into isAiming, then
 * Adjusts steps the position and field of view toward the matching target. getIsAiming exposes the
 * same flag to the movement code.
 */
using UnityEngine;

public class gunController : MonoBehaviour
{
    private Transform gunTransform;
    private Camera mainCam; 

    [Header("Tranforms dos marcadores")]
    public Transform sideMarker;
    public Transform aimMarker;

    private bool isAiming;

    public float gunMoveSpeed = 2;
    public float camZoomSpeed = 2;
    [Header("FieldOfView Minimo")]
    public float minFOV = 30.0f;
    private float resetFOV = 60.0f;
    void Awake()
    {
        mainCam = GetComponentInParent<Camera>();
        gunTransform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        gunCommand();
        Adjusts();
    }

    void gunCommand()
    {
        if (Input.GetMouseButton(1))
        {
            isAiming = true;
        }
        else
        {
            isAiming = false;
        }
    }

    void Adjusts()
    {
        if (!isAiming)
        {
            if (Vector3.Distance(gunTransform.position, sideMarker.position) > 0.001f)
            {
                // Lerping by Time.deltaTime * gunMoveSpeed covers a fraction of the remaining gap
                // each frame (at speed 2 and 0.02 s, 4 percent), so the motion slows near the
                // marker, and within 0.001 units it snaps onto it.
                gunTransform.position = Vector3.Lerp(gunTransform.position, sideMarker.position, Time.deltaTime * gunMoveSpeed);
            }
            else
            {
                gunTransform.position = sideMarker.position;
            }
            if (mainCam.fieldOfView < resetFOV)
            {
                // Field of view eases back to 60 the same way and snaps once it reaches or passes
                // that value.
                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, resetFOV, Time.deltaTime * camZoomSpeed);
            }
            else
            {
                mainCam.fieldOfView = resetFOV;
            }
        }
        else
        {
            if (Vector3.Distance(gunTransform.position, aimMarker.position) > 0.001f)
            {
                gunTransform.position = Vector3.Lerp(gunTransform.position, aimMarker.position, Time.deltaTime * gunMoveSpeed);
            }
            else 
            {
                gunTransform.position = aimMarker.position;
            }
            if (mainCam.fieldOfView > minFOV)
            {
                mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, minFOV, Time.deltaTime * camZoomSpeed);
            }
            else
            {
                mainCam.fieldOfView = minFOV;
            }
        }
    }

    public bool getIsAiming
    {
        get { return isAiming; }
    }
}
