/*
 * At start, fills this object's Text with the text manager's string for stringToken.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetResourceText : MonoBehaviour
{
    public string stringToken;

    // Use this for initialization
    private void Start()
    {
        string s = Singleton<GameLogic>.Instance.textManager.GetString(stringToken);
        GetComponent<Text>().text = s;
    }
}
