using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The level's encyclopedia (J26): the HUD panel "Canvas_Button_Enc" (shown with Upgrade_Encyclopedia) is the
    /// EncyclopediaButton, and "Canvas_Encyclopedia" under the canvas is where the opened encyclopedia slides in.
    /// Tap Canvas_Button_Enc to open (the game pauses), Button_Workers / Button_Hipsters / Button_Powers and the
    /// entries (Entry_Basic, ...) to browse, Button_Resume to close. Each wave enters its hipsters in the profile
    /// (Enemy_* flags, by SetBoolToken objects it instantiates), so their entries open. A08 starts with the tutorial
    /// step "Tut_A08_Encyclopedia": the button glows, a pointer shows it, and the step ends once the encyclopedia has
    /// been closed.
    /// </summary>
    public static class LevelEncyclopedia
    {
        public static void Build(Transform canvas)
        {
            GameObject button = canvas.Find("Group_Canvas_Button_Enc/Canvas_Button_Enc").gameObject;
            button.AddComponent<Image>();
            button.AddComponent<EncyclopediaButton>().encyclopediaPrefab = Encyclopedia.Prefab();
            Encyclopedia.Place(canvas);

            Transform waves = GameObject.FindGameObjectWithTag(Tags.Waves.ToString()).transform;
            foreach (Wave w in waves.GetComponentsInChildren<Wave>())
                w.instantiatePrefabs = w.instantiatePrefabs.Concat(w.enemyTypes.Select(e => TokenHandler.GetToken(e.enemyType)).Distinct()
                    .Where(t => t != TokenTypes.None).Select(Token)).ToArray();
            if (Application.loadedLevelName == "A08")
            {
                TutorialWave step = Prefabs.WaveParts(Scenes.Obj("Tut_A08_Encyclopedia", waves, typeof(TutorialWave)).GetComponent<TutorialWave>());
                step.transform.SetAsFirstSibling();
                step.tutorialToken = "tut_a08_1";
                step.demageCondition = 1f;
                step.delayIn = 0.5f;
                step.checkEncyclopedia = true;
                step.hintActivation = HintActivation.Encyclopedia;
                step.canvasPointerHandActivation = PointerHandActivation.A08_Encyclopedia;
            }
        }

        static GameObject Token(TokenTypes token)
        {
            GameObject go = Engine.NewPrefab("Token_" + token, typeof(SetBoolToken));
            go.GetComponent<SetBoolToken>().token = token;
            go.GetComponent<SetBoolToken>().value = true;
            return go;
        }
    }
}
