/*
 * Runs the pause menu. The Cancel button toggles a full-screen panel spawned under the Canvas,
 * freezes time and mutes audio through SoundManager. The static isPaused flag is shared with other
 * scripts, such as the cursor code. Start has to run before any pause, because it creates the
 * panel and fills boutons with the IconInv and IconNotes buttons, which are disabled while paused.
 * The menu buttons are wired by their child index on the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class Pause : MonoBehaviour
{
    public static bool isPaused;
    public GameObject panelPref;
    private GameObject currentPanel;
    private Image panelImg;
    [HideInInspector]
    public Button[] boutons;

    void Start()
    {
        // Needs a Canvas-tagged object in the scene, plus objects named IconInv and IconNotes that
        // each have a Button.
        currentPanel = Instantiate(panelPref, GameObject.FindGameObjectWithTag("Canvas").transform);
        panelImg = currentPanel.GetComponent<Image>();
        // The panel stays in the scene fully transparent, with its children hidden, until LaPause
        // shows it.
        panelImg.color = new Color(0, 0, 0, 0);
        foreach (Transform transf in panelImg.transform)
        {
            transf.gameObject.SetActive(false);
        }

        // The hidden array is sized here, since the inspector can't size it.
        boutons = new Button[2];
        boutons[0] = GameObject.Find("IconInv").GetComponent<Button>();
        boutons[1] = GameObject.Find("IconNotes").GetComponent<Button>();
    }

    void Update()
    {
        // Ignored while the inventory or notes are open, so Cancel never pauses over them.
        if(Input.GetButtonUp("Cancel") && !Dat_Game.isOpen && !Dat_Game.notesOpen)
        {
            if(!isPaused)
            {
                LaPause();
            }
            else
            {
                UnPause();
            }
        }
    }

    public void LaPause()
    {
        isPaused = true;
        SoundManager.Instance.MuteAll();
        // With timeScale at 0, Time.deltaTime is 0 and WaitForSeconds never ends, so scaled-time
        // fades and delays stop until UnPause sets it back to 1.
        Time.timeScale = 0;
        panelImg.color = new Color(0, 0, 0, 0.9f);
        foreach (Transform transf in panelImg.transform)
        {
            transf.gameObject.SetActive(true);
        }

        // Removing each listener before adding it keeps it registered once, even though LaPause
        // runs on every pause. Children 1 to 4 must be the Options, MainMenu, Quitter and UnPause
        // buttons, in that order.
        currentPanel.transform.GetChild(1).GetComponent<Button>().onClick.RemoveListener(Options);
        currentPanel.transform.GetChild(2).GetComponent<Button>().onClick.RemoveListener(MainMenu);
        currentPanel.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(Quitter);
        currentPanel.transform.GetChild(4).GetComponent<Button>().onClick.RemoveListener(UnPause);
        currentPanel.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Options);
        currentPanel.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(MainMenu);
        currentPanel.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(Quitter);
        currentPanel.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(UnPause);
        foreach (Button bouton in boutons)
        {
            bouton.interactable = false;
        }
    }

    public void UnPause()
    {
        isPaused = false;
        SoundManager.Instance.UnMuteAll();
        Time.timeScale = 1;
        panelImg.color = new Color(0, 0, 0, 0);
        foreach (Transform transf in panelImg.transform)
        {
            transf.gameObject.SetActive(false);
        }
        foreach (Button bouton in boutons)
        {
            bouton.interactable = true;
        }
    }
    public void MainMenu()
    {
        // Unpauses first so timeScale and volumes are restored before loading. The current scene's
        // name goes into ActiveScene.activename, and an ActiveScene component is added to a new
        // object named Scene.
        UnPause();
        GameObject act = new GameObject("Scene");
        act.AddComponent<ActiveScene>();
        ActiveScene.activename = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Menu");
    }

    public void Quitter()
    {
        // Saves through the SaveScript object's SaveData before quitting; Application.Quit has no
        // effect in the editor.
        GameObject.Find("SaveScript").GetComponent<SaveScript>().SaveData();
        Application.Quit();
    }

    public void Options()
    {
        UnPause();
        GameObject act = new GameObject("Scene");
        act.AddComponent<ActiveScene>();
        ActiveScene.activename = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Options");
    }
}
