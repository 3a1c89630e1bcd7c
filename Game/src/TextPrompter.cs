using System.Collections;
using System.Collections.Generic;
using ScriptableCore;
using UnityEngine;
using UnityEngine.UI;

public class TextPrompter : MonoBehaviour
{
    public Text text;
    public string contents;
    public float characterTimer;
    public GameEvent prompterDone;
    private string[] lines;

    private IEnumerator Start()
    {
        yield return null;

        // Marks a break before every ">" so each ">" starts a new page.
        contents = contents.Replace(">", "|>");
        // Drops the break before the first ">" of "> >", so a story that opens with "> >" shows a
        // "> " page first instead of an empty one.
        contents = contents.Replace("|> |>", "> |>");
        lines = contents.Split('|');

        for (var lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            for (var charIndex = 0; charIndex < lines[lineIndex].Length;)
            {
                charIndex++;
                text.text = lines[lineIndex].Substring(0, charIndex);
                // Holding the left button halves the delay, so text types twice as fast.
                yield return new WaitForSeconds(characterTimer * (Input.GetMouseButton(0) ? 0.5f : 1));
            }

            // Every page, the last included, waits for a fresh click before moving on.
            while (!Input.GetMouseButtonDown(0))
            {
                yield return null;
            }
        }

        prompterDone.Raise();
    }
}
