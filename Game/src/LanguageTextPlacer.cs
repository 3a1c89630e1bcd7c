/*
 * In Awake, fetches TextID for the selected language from LocalisationManager.GetString. It writes
 * the result into Prompter.contents, or straight into Text when UsePrompter is false.
 */
using UnityEngine;
using UnityEngine.UI;
using ScriptableCore;

public class LanguageTextPlacer : MonoBehaviour
{
    public string TextID;
    public bool UsePrompter = true;
    public StringReference LanguageSelection;
    public TextPrompter Prompter;
    [Tooltip("If not using prompter.")]
    public Text Text;

    private void Awake()
    {
        if (UsePrompter)
        {
            // An unknown language or ID yields the ID itself, so a missing entry shows up as its
            // raw key.
            Prompter.contents = LocalisationManager.GetString(LanguageSelection.Value, TextID);
        }
        else
        {
            Text.text = LocalisationManager.GetString(LanguageSelection.Value, TextID);
        }
    }
}
