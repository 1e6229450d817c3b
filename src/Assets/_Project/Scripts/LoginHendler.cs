/*
 * Drives the login screen: it checks the ID and password fields, saves or clears the remembered
 * user, sends the login request over the socket, and swaps to the main menu on success. The static
 * Inst lets other code call back in, such as LoginScuccesRes after a reply. Status text blinks
 * through one coroutine, guarded by shared GlobalData flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginHendler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts should not use it before this object has woken.
    /// </summary>
    public static LoginHendler Inst;
    [SerializeField] internal InputField Input_UserName;
    [SerializeField] internal InputField Input_Password;
    [SerializeField] private Toggle Rem_Pass_Toggle;
    [SerializeField] internal Text resTxt;
    [SerializeField] internal GameObject LoginScreen, MainManu,SplashScreen;
    [SerializeField] private Image checkAuthButtonImage;
    bool flagCheckAuthButton;

    private void Awake()
    {
        Inst = this;
    }
    private void Start()
    {
        flagCheckAuthButton = true;
        StartCoroutine(blinkAuthButton());
    }
    /// <summary>
    /// Flips the image's alpha between 0 and 1 every 0.2 seconds for as long as flagCheckAuthButton
    /// stays true, then leaves it fully opaque.
    /// </summary>
    IEnumerator blinkAuthButton()
    {
        while (flagCheckAuthButton) {

            if (checkAuthButtonImage.color.a == 1)
            {
                checkAuthButtonImage.color = new Color(1f, 1f, 1f, 0f); 
            }
            else
            {
                checkAuthButtonImage.color = new Color(1f, 1f, 1f, 1f);
            }
            yield return new WaitForSeconds(0.2f);
        }

        if (!flagCheckAuthButton)
        {
            checkAuthButtonImage.color = new Color(1f, 1f, 1f, 1f);
        }

    }
    /// <summary>
    /// Resetting the count restarts a blink that is already running, and the isBlinkMsg flag keeps
    /// a second coroutine from starting.
    /// </summary>
    internal void blinkMsg()
    {
        GlobalData.blinkMsgCount = 0;
        if (!GlobalData.isBlinkMsg)
        {
            GlobalData.isBlinkMsg = true;
            StartCoroutine(blinkMsgText());
        }
    }
    IEnumerator blinkMsgText()
    {
        // The count runs from 0 to 16, so the text toggles 17 times, about 3.4 seconds in all.
        while (GlobalData.blinkMsgCount <= 16 && GlobalData.isBlinkMsg)
        {
            yield return new WaitForSeconds(.2f);
            GlobalData.blinkMsgCount++;
            resTxt.enabled = !resTxt.enabled;
        }

        // An odd number of toggles would leave the text hidden, so it is forced back on here.
        resTxt.enabled = true;
        GlobalData.isBlinkMsg = false;
    }

    public void LOGIN()
    {
        // The ID must be exactly 8 characters long. The password only needs to be non-empty.
        if (Input_UserName.text.Length != 8)
        {
            resTxt.text = "Please Enter Ten Digit LoginID";
            blinkMsg();
            return;
        }
        else if (Input_Password.text.Length == 0)
        {
            resTxt.text = "Please Enter correct Password";
            blinkMsg();
            return;
        }

        if (Rem_Pass_Toggle.isOn)
        {
            // Only the username goes into PlayerPrefs. The password is kept only in
            // GS.Inst._userData.
            PlayerPrefs.SetString("username", Input_UserName.text);
            GS.Inst._userData.UID = Input_UserName.text;
            GS.Inst._userData.UPASS = Input_Password.text;
        }
        else
        {
            PlayerPrefs.DeleteKey("username");
            PlayerPrefs.DeleteKey("userpass");
            GS.Inst._userData.UID = "";
            GS.Inst._userData.UPASS = "";
        }

        SocketHandler.Inst.SendData(SocketEventManager.Inst.AppLunchDetails(Input_UserName.text, Input_Password.text));
    }

    public void BTNCLOSE()
    {
        Application.Quit();
    }

    internal void LoginScuccesRes()
    {
        resTxt.text = "Login Successfull";
        LoginScreen.SetActive(false);
        MainManu.SetActive(true);
        if (GKManuManager.Instance != null)
        { 
            GKManuManager.Instance.membIdText.text = "GK" + GS.Inst._userData.Name;
            // The custom format ".00" gives 12.5 as "12.50" and 0.5 as ".50", with no leading
            // zero.
            GKManuManager.Instance.pointText.text = GS.Inst._userData.TotalChips.ToString(".00");
            SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSACTIONS_LIST());
        }

    }

    internal void LoginActive()
    {
        LoginScreen.SetActive(true);
        MainManu.SetActive(false);
    }
    internal void FirstLogin()
    {
        // CloseSplash hides the splash again right away, in the same call.
        SplashScreen.SetActive(true);
        CloseSplash();

    }
    void CloseSplash()
    {
        SplashScreen.SetActive(false);
        DontDestroyOnLoads.Inst.locationObject.SetActive(true);
        resTxt.text = "Please Now Login";
        blinkMsg();
    }
}
