/*
 * Hooks its Button's click so that it stores Language in LanguageSelectionString, raises
 * OnClickEvent and then loads "mainStory". The value is stored before the load, so it is already
 * set when the next scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ScriptableCore;

public class LanguageButton : MonoBehaviour
{
    public StringVariable LanguageSelectionString;
    public string Language;
    public GameEvent OnClickEvent;
    private Button FlagButton;
    private void Start()
    {

        FlagButton = GetComponent<Button>();
        FlagButton.onClick.AddListener(OnClick);


    }

    void OnClick()
    {
        LanguageSelectionString.SetValue(Language);
        OnClickEvent.Raise();

        SceneManager.LoadScene("mainStory");
    }
}
