/*
 * Shows help by writing text into the attached TextMeshPro label and hides it by clearing that
 * label.
 */
using TMPro;
using UnityEngine;

public class HelpPopup : MonoBehaviour {
    TextMeshProUGUI textMesh;

    void Awake() {
        textMesh = GetComponent<TextMeshProUGUI>();
        closeHelp();
    }

    public void openHelp(string textVal) {
        textMesh.text = textVal;
    }
    public void closeHelp() {
        textMesh.text = "";
    }
}
