/*
 * Writes a chapter and level label into the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour {
    string sceneName;
    string chapter;
    string chapterNum;
    string levelNO;
    Text text;

    void Start() {
        text = GetComponent<Text>();

        sceneName = Application.loadedLevelName;

        //CAPITULO
        chapter = sceneName.Substring(0, 1);
        // The numeral comes from the first letter of the scene name. Example: a scene starting
        // with B and levelNumber 4 gives "CHAPTER II - LEVEL 4". Any other letter leaves the
        // numeral empty.
        if (chapter == "A") {
            chapterNum = "I";
        } else if (chapter == "B") {
            chapterNum = "II";
        } else if (chapter == "C") {
            chapterNum = "III";
        }

        //NIVEL NUMBER
        levelNO = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.levelNumber;

        text.text = string.Format("{0}{1}{2}{3}", "CHAPTER ", chapterNum, " - LEVEL ", levelNO);
    }
}
