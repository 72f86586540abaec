/*
 * Shows a line of text and one button on this object; both are found lazily on first use, from the
 * child named "hint_text" and the first Button in the children.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint :MonoBehaviour
{
    private Text hint_text;

    private Text Hint_text
    {
        get
        {
            if (hint_text==null)
            {
                hint_text = transform.Find("hint_text").GetComponent<Text>();
            }

            return hint_text;
        }
    }
    private Button signIn;

    private Button SignIn
    {
        get
        {
            if(signIn==null)
            {
                signIn = GetComponentInChildren<Button>();
            }
            return signIn;
        }
    }

    public void SetData(string des,System.Action action)
    {
        Hint_text.text = des;
        // Clearing listeners first keeps only the newest action when SetData is called more than
        // once.
        SignIn.onClick.RemoveAllListeners();
        SignIn.onClick.AddListener(() =>
        {
            action?.Invoke();
        });
    }
}
