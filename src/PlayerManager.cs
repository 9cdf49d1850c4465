/*
 * Sets up each spawned networked player once in Start so that only the copy this client owns is
 * driven and seen from the inside. That copy hides its body mesh and runs its camera, movement,
 * look and gun scripts, while every other copy keeps its body visible and those parts disabled.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerManager : NetworkBehaviour
{
    private MeshRenderer playerBody;
    private Camera playerCamera;
    private playerMove playerMoveScript;
    private playerLook playerLookScript;
    private gunController gunControllerScript;
    bool localPlayer;
    // Start is called before the first frame update
    void Start()
    {
        localPlayer = isLocalPlayer;
        Debug.Log(localPlayer);
        // A child MeshRenderer named playerBody must exist, because the enabled lines below
        // dereference it.
        foreach (MeshRenderer child in GetComponentsInChildren<MeshRenderer>())
        {
            if (child.gameObject.name == "playerBody")
            {
                Debug.Log("found");
                playerBody = child;
                break;
            }
        }
        playerCamera = GetComponentInChildren<Camera>();
        playerMoveScript = GetComponent<playerMove>();
        playerLookScript = GetComponentInChildren<playerLook>();
        gunControllerScript = GetComponentInChildren<gunController>();

        if (localPlayer == true)
        {
            Debug.Log("done1");
            playerBody.enabled = false;
        }
        else if (localPlayer == false)
        {
            Debug.Log("done2");
            playerBody.enabled = true;
        }
        playerCamera.enabled = localPlayer;
        playerMoveScript.enabled = localPlayer;
        playerLookScript.enabled = localPlayer;
        gunControllerScript.enabled = localPlayer;
    }

    /// <summary>
    /// Returns the isLocalPlayer value cached in Start, so it reads false before Start has run.
    /// </summary>
    public bool getLocalConfirmation
    {
        get
        {
            return localPlayer;
        }
    }
}
