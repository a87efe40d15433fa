using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The outro: camera and "MinViewport" (CameraManager's _OUTRO branch runs the dialogue), the canvas with
    /// "Canvas_Black_Screen" and the touch catcher "Canvas_Dialogue_Touch" (tap it to go on), and "DialogueManager"
    /// whose stages bring the CEO in, let him talk, walk and talk again, then fade to black and load the map.
    /// </summary>
    public static class OutroScene
    {
        public static void Build()
        {
            Scenes.MainCamera();
            Scenes.Obj("MinViewport", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(20f, 10f);
            GameObject canvas = Scenes.Canvas();
            Image black = Scenes.UI("Canvas_Black_Screen", canvas.transform, typeof(Image)).GetComponent<Image>();
            black.color = new Color(0f, 0f, 0f, 0f);
            GameObject stages = Dialogue(canvas.transform);
            Transform dm = stages.transform.parent;
            Transform left = Scenes.Obj("Spot_Left", dm).transform, right = Scenes.Obj("Spot_Right", dm).transform;
            left.position = new Vector3(-4f, -2f, 0f);
            right.position = new Vector3(2f, -2f, 0f);

            GameObject ceo = Character("Outro_CEO");
            Stage(stages, "Stage_Create", StageType.Create, StageAdvanceType.Immediate).Set(s => { s.characterPrefab = ceo; s.position = left; });
            Stage(stages, "Stage_Talk1", StageType.Talk, StageAdvanceType.TouchInput).Set(s => s.triggerName = "Talk");
            Stage(stages, "Stage_Walk", StageType.Move, StageAdvanceType.TweenBased).Set(s => { s.triggerName = "Walk"; s.position = right; s.duration = 1f; });
            Stage(stages, "Stage_Talk2", StageType.Talk, StageAdvanceType.TouchInput).Set(s => s.triggerName = "Talk");
            DialogueStage end = Stage(stages, "Stage_End", StageType.None, StageAdvanceType.Immediate);
            end.stageActions = new DialogueStage.StageActions();
            end.stageActions.AddListener(end.FadeIn);
            end.stageActions.AddListener(end.LoadMap);
        }

        /// <summary>The touch catcher "Canvas_Dialogue_Touch" on the canvas and "DialogueManager" (AudioSource);
        /// returns its "Stages", whose children are the stages in order.</summary>
        internal static GameObject Dialogue(Transform canvas)
        {
            Scenes.UI("Canvas_Dialogue_Touch", canvas, typeof(Image), typeof(DialogueCanvasInput));
            GameObject dm = Scenes.Obj("DialogueManager", null, typeof(DialogueManager), typeof(AudioSource));
            GameObject stages = Scenes.Obj("Stages", dm.transform);
            dm.GetComponent<DialogueManager>().stages = stages;
            return stages;
        }

        internal static DialogueStage Stage(GameObject stages, string name, StageType type, StageAdvanceType advance)
        {
            DialogueStage s = Scenes.Obj(name, stages.transform, typeof(DialogueStage)).GetComponent<DialogueStage>();
            s.stageType = type;
            s.advanceType = advance;
            return s;
        }

        internal static DialogueStage Set(this DialogueStage s, System.Action<DialogueStage> set)
        {
            set(s);
            return s;
        }

        /// <summary>A dialogue character: the root moves, child "Body" holds the Animator, DialogueCharacterEvents
        /// and an AudioSource. Walk leaves into Moving (starting the move), the move's end sets ReachedDestination,
        /// and leaving Arrived moves the dialogue on.</summary>
        internal static GameObject Character(string name)
        {
            GameObject root = Engine.NewPrefab(name);
            GameObject body = Scenes.Obj("Body", root.transform, typeof(SpriteRenderer), typeof(Animator), typeof(DialogueCharacterEvents), typeof(AudioSource));
            body.GetComponent<AudioSource>().playOnAwake = false;
            var c = new AnimController(name);
            c.State("Idle", 1f, true);
            c.State("Talk", 2f, true);
            c.State("Walk", 0.2f).Behaviour(new DialogueStates { functionType = FunctionType.StartMove });
            c.State("Moving", 1f, true);
            c.State("Arrived", 0.2f).Behaviour(new DialogueStates { functionType = FunctionType.SetNextDialogueStage });
            c.AnyState("Talk").Trigger("Talk");
            c.AnyState("Idle").Trigger("Idle");
            c.AnyState("Walk").Trigger("Walk");
            c.Transition("Walk", "Moving").ExitTime();
            c.Transition("Moving", "Arrived").Bool("ReachedDestination");
            c.Transition("Arrived", "Idle").ExitTime();
            body.GetComponent<Animator>().runtimeAnimatorController = c;
            return root;
        }
    }
}
