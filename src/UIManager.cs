/*
 * Publishes itself through a static Instance set in Start and forwards help open and close calls
 * to one HelpPopup.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
    public static UIManager Instance;
    [SerializeField]
    HelpPopup helpBubble;

    void Start() {
        Instance = this;
    }

    public void openHelp(string textVal) {
        helpBubble.openHelp(textVal);
    }
    public void closeHelp() {
        helpBubble.closeHelp();
    }
}
