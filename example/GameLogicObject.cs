/*
 * Builds the persistent GameLogic hierarchy at most once per call. Ensure reuses any GameLogic
 * already in the scene, and otherwise runs Make through Engine.Build. Make creates the root, adds
 * one child object per manager, and writes the global descriptor, the z-order prefab, the
 * achievement list and the toast. It calls Prefabs.FillGameLogic last, so that call sees
 * everything set before it. Fade and Achievement are small factories that Make calls while it
 * fills those fields.
 */
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The persistent GameLogic object as the first scene would hold it: its managers on children, the global
    /// settings, the achievement database and toast (CanvasAchievement) and the z-order descriptor; the level entries, the tower, power and enemy
    /// databases, the common waves and the coffee and cash prefabs come from Prefabs.FillGameLogic.
    /// </summary>
    public static class GameLogicObject
    {
        /// <summary>Makes the GameLogic object unless one exists (it is kept across scene loads).</summary>
        public static GameObject Ensure()
        {
            // An existing GameLogic is returned as is, so repeated calls never stack a second set
            // of managers.
            GameLogic existing = Object.FindObjectOfType<GameLogic>();
            if (existing != null)
                return existing.gameObject;
            GameObject go = null;
            // go is written inside the lambda, so Ensure returns a non-null object only if
            // Engine.Build runs the delegate before returning.
            Engine.Build(() => go = Make());
            return go;
        }

        /// <summary>
        /// The child is named after the type, so Manager&lt;Money&gt; gives a child "Money", and
        /// its T component is read back and returned.
        /// </summary>
        static T Manager<T>(GameObject parent) where T : Component
        {
            return Scenes.Obj(typeof(T).Name, parent.transform, typeof(T)).GetComponent<T>();
        }

        static GameObject Make()
        {
            // For each of the 32 layers the ignore flag is true except when the layer is
            // CoffeeLayer itself, so pickups still collide with one another.
            GameObject go = new GameObject("GameLogic");
            // The project's layer collision matrix: dropped coffee and cash meet no other layer; they are collected by taps.
            for (int layer = 0; layer < 32; layer++)
                Physics2D.IgnoreLayerCollision(Prefabs.CoffeeLayer, layer, layer != Prefabs.CoffeeLayer);
            GameLogic gl = go.AddComponent<GameLogic>();
            // Each manager sits on its own child of the root, and these fields are the only links
            // GameLogic gets to them.
            gl.achievementManager = Manager<AchievementManager>(go);
            gl.moneyManager = Manager<Money>(go);
            gl.zOffsetManager = Manager<ZOffsetManager>(go);
            gl.cameraManager = Manager<CameraManager>(go);
            gl.coffeManager = Manager<CoffeeManager>(go);
            gl.starManager = Manager<StarManager>(go);
            gl.pauseManager = Manager<PauseManager>(go);
            gl.levelAudioManager = Manager<LevelAudioManager>(go);
            gl.towerManager = Manager<TowerManager>(go);
            gl.powerupManager = Manager<PowerupManager>(go);

            // Nothing here assigns gl.globalDescriptor, so it must already hold a descriptor once
            // AddComponent returns; the lines below fill it in place.
            GlobalDescriptor d = gl.globalDescriptor;
            // Each Fade call builds its own screen prefab, so the fade-in and fade-out launchers
            // share nothing.
            d.fadeInPrefab = Fade("FadeIn", LoadingScreen.FadeType.In);
            d.fadeOutPrefab = Fade("FadeOut", LoadingScreen.FadeType.Out);
            GameObject loose = Scenes.UIPrefab("Canvas_Loose");
            Scenes.Label(loose.transform, "You lost! Tap to retry");
            d.looseLabel = loose;
            d.masterMixer = new AudioMixer("MasterMixer", "Master", "Master/Music", "Master/SFX");
            d.masterMixer.SetFloat("MusicVolume", 0f);
            d.masterMixer.SetFloat("SFXVolume", 0f);
            d.spawnCashChances = new[] { 50f, 70f, 85f, 95f, 99f };
            d.initialCoffeSpawnerCooldown = 3f;
            d.respawnTowerDelay = 5f;
            d.tapeLockMaterial = Blank.Material("TapeLock");
            d.tapeLockColor = new Color(0.4f, 0.4f, 0.4f, 1f);
            // The chained assignment gives all three star bonuses the same value, 50.
            d.moneyRewards.starBalloonBonus = d.moneyRewards.starTablesBonus = d.moneyRewards.starWorkersBonus = 50;
            d.mapAnimationTimes.common = 0.5f;
            // Only AudioClip fields that are still null get a blank clip, so any clip already set
            // on these sound groups is kept.
            Blank.Clips(d.gUISounds);
            Blank.Clips(d.mapCupButtonSounds);
            Blank.Clips(d.encyclopediaSounds);

            // Every layer listed gets the same offset of -1.
            GameObject z = Engine.NewPrefab("ZOrderDescriptor", typeof(ZOrderDescriptor));
            z.GetComponent<ZOrderDescriptor>().zOffsets = new[]
            {
                new ZOrderEntry { layerName = "Default", offset = -1f }, new ZOrderEntry { layerName = "Tower", offset = -1f },
                new ZOrderEntry { layerName = "Enemy", offset = -1f }, new ZOrderEntry { layerName = "Projectile", offset = -1f },
                new ZOrderEntry { layerName = "Coffee", offset = -1f }, new ZOrderEntry { layerName = "UI_Drag", offset = -1f }
            };
            gl.zOrderDescriptor = z.GetComponent<ZOrderDescriptor>();

            // The database is made like the managers, as a child named "AchievementDatabase".
            gl.achievementDatabase = Manager<AchievementDatabase>(go);
            // The first four entries have amount 0 and name a check token; the star and money
            // entries carry their threshold as amount (30, 60, 90 stars; 1000, 2000, 3000 money).
            gl.achievementDatabase.achievements = new[]
            {
                Achievement("achiv_01_id_hipsters", TokenTypes.AllHipsters, 0, TokenTypes.Enemy_Poet),
                Achievement("achiv_02_id_workers", TokenTypes.AllWorkers, 0, TokenTypes.Tower_CEO),
                Achievement("achiv_03_id_powers", TokenTypes.AllPowers, 0, TokenTypes.Powerup_Special),
                Achievement("achiv_04_id_upgrades", TokenTypes.AllUpgrades, 0, TokenTypes.Upgrade_Power_Slot_2),
                Achievement("achiv_05_id_stars_30", TokenTypes.Stars30, 30),
                Achievement("achiv_06_id_stars_60", TokenTypes.Stars60, 60),
                Achievement("achiv_07_id_stars_90", TokenTypes.Stars90, 90),
                Achievement("achiv_08_id_money_1k", TokenTypes.Money1000, 1000),
                Achievement("achiv_09_id_money_2k", TokenTypes.Money2000, 2000),
                Achievement("achiv_10_id_money_3k", TokenTypes.Money3000, 3000),
                Achievement("achiv_11_id_boss_a15", TokenTypes.BossA15, 0),
                Achievement("achiv_12_id_boss_b15", TokenTypes.BossB15, 0)
            };

            // The achievement toast stays with GameLogic, so an unlock (end of a level, a prize) shows in any scene.
            CanvasAchievement toast = Scenes.UI("Canvas_Achievement", go.transform, typeof(Canvas), typeof(CanvasAchievement)).GetComponent<CanvasAchievement>();
            // The window is built before the image and label, because both are parented to it.
            toast.window = Scenes.UI("Window_Achievement", toast.transform, typeof(Image)).GetComponent<RectTransform>();
            toast.aImage = Scenes.UI("Image", toast.window, typeof(Image)).GetComponent<Image>();
            toast.aText = Scenes.Label(toast.window, "");
            toast.moveTime = 0.35f;
            toast.duration = 2f;
            // The window starts at sourcePos, (0, 300), which is the same value assigned once to
            // both.
            toast.window.anchoredPosition = toast.sourcePos = new Vector2(0f, 300f);

            // This runs last, so it can rely on every manager and descriptor field set above.
            Prefabs.FillGameLogic(gl);
            return go;
        }

        /// <summary>A fade launcher (LoadingScreen) and the screen it puts under the canvas (LoadingScreenHandler
        /// with one black Image that is faded).</summary>
        static GameObject Fade(string name, LoadingScreen.FadeType type)
        {
            // The screen is created before the launcher so that loadingScreenPrefab can point at
            // it.
            GameObject screen = Scenes.UIPrefab("LoadingScreen", typeof(LoadingScreenHandler));
            Scenes.UI("Black", screen.transform, typeof(Image)).GetComponent<Image>().color = Color.black;
            GameObject launcher = Engine.NewPrefab(name, typeof(LoadingScreen));
            LoadingScreen ls = launcher.GetComponent<LoadingScreen>();
            ls.fadeType = type;
            ls.loadingScreenPrefab = screen;
            return launcher;
        }

        /// <summary>
        /// Name and description keys come from the enum name; for example, TokenTypes.Stars30 gives
        /// "achiv_Stars30_name" and "achiv_Stars30_desc". Each entry gets its own pair of blank
        /// sprites, and check defaults to None.
        /// </summary>
        static Achievement Achievement(string id, TokenTypes token, int amount, TokenTypes check = TokenTypes.None)
        {
            return new Achievement
            {
                achievementID = id, profileToken = token, amount = amount, checkToken = check,
                nameToken = "achiv_" + token + "_name", descToken = "achiv_" + token + "_desc",
                imgNo = Blank.Sprite("achiv_no"), imgYes = Blank.Sprite("achiv_yes")
            };
        }
    }
}
