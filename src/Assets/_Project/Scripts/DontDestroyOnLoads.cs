/*
 * Keeps one persistent object across scene loads. The first instance becomes Inst, blanks the
 * saved credentials and starts the login flow, and later copies destroy themselves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyOnLoads : MonoBehaviour
{
    public static DontDestroyOnLoads Inst;
    public GameObject data, locationObject;
    void Awake()
    {
        if (Inst == null)
        {
            Inst = this;
            PlayerPrefs.SetString("username", "");
            PlayerPrefs.SetString("userpass", "");
            LoginHendler.Inst.LoginActive();
            LoginHendler.Inst.FirstLogin();
        }
        else
            Destroy(gameObject);
    }

    public void ChangeResolution(int width, int height, bool fullscreen)
    {
        // True gives a borderless full-screen window, false a normal window.
        Screen.SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
    }
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        data.SetActive(true);
    }

    internal void JoinGame()
    {
        // Invoke finds ReturnToHome by its name string, so renaming that method stops the scene
        // load without a compile error.
        Invoke("ReturnToHome", 0.2f);
    }
    void ReturnToHome()
    {
        SceneManager.LoadScene("FunGameScene");
    }
}
