/*
 * Routes menu button clicks to hosting, joining or quitting. Awake looks up the object named
 * NetworkManager and unlocks the cursor, which the look script locks in game.
 */
using UnityEngine;

public class menuButtonsActions : MonoBehaviour
{
    private NetworkManager_custom nM;
    void Awake()
    {
        nM = GameObject.Find("NetworkManager").GetComponent<NetworkManager_custom>();
        Cursor.lockState = CursorLockMode.None;
    }

    public void onPlayClick()
    {
        nM.StartupHost();
    }

    public void onConnectClick()
    {
        nM.JoinGame();
    }

    public void onOptionsClick()
    {
        //nada
    }

    public void onQuitClick()
    {
        Debug.Log("Aplica\u00e7ao terminada!");
        Application.Quit();
    }
}
