using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    [Space(10)]
    [SerializeField] private LogoFade logoPanel; //intro logo
    [SerializeField] private GameObject mainPanel; //main menu gameobj
    [SerializeField] private GameObject bgMusic;
    [SerializeField] private GameObject credits; //credits gameobj

    private bool starting;
    private bool loading;
    private bool showCredits;


    private void Start() //intro anim
    {
        logoPanel.Play();
    }


    private void Update() //main menu
    {
        // starting never goes back to false, so the menu does not return after Enter.
        if (!starting)
        {
            if (logoPanel.played) //if the intro has played, show the buttons
            {
                // Enter is ignored until the intro reports played.
                mainPanel.SetActive(true);

                //to start game, start the intro anim
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    // Hides the menu, swaps the music for the start sound, then fades out before
                    // loading.
                    mainPanel.SetActive(false);
                    bgMusic.SetActive(false);
                    GetComponent<AudioSource>().Play();
                    logoPanel.Fade();
                    starting = true;
                }
            }
        }
        else
        {
            if (logoPanel.faded && !loading) //on the intro fading, when ready, load the game scene once
            {
                loading = true;
                SceneManager.LoadSceneAsync("GameScene");
            }
        }
        
    }

    public void toggleCredits() //show creditss
    {
        // Starts false, so the first call shows the credits.
        showCredits = !showCredits;
        credits.SetActive(showCredits);
    }
}
