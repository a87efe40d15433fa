/*
 * Decides which local achievements are earned and mirrors them to Google Play Games. OnInitGame
 * caches the profile and text managers and activates the Play Games platform. Only after
 * authentication succeeds does it subscribe a handler, which reports an achievement as complete
 * when its profile flag is set. UpdateAchievements walks the current database and checks each
 * unearned entry by its own rule. It sets the flag, queues a notification and passes the entry to
 * that handler, then shows the queue and clears the boss flags. OnInitGame must run first, because
 * UpdateAchievements reads pm and tm.
 */
using UnityEngine;
using GooglePlayGames;
using System;

public class AchievementManager : MonoBehaviour, IGameManager
{
    /// <summary>
    /// Stays null unless authentication succeeds. While it is null, UpdateAchievements skips all
    /// platform reporting.
    /// </summary>
    public Action<TokenTypes,string> updateSocialAchievementsHandler;

    #region GPGS specifics
    ProfileManager pm;

    [HideInInspector]
    public bool boosDefeatedA15;
    [HideInInspector]
    public bool boosDefeatedB15;

    public void OnInitGame()
    {
        pm = Singleton<GameLogic>.Instance.profileManager;

        PlayGamesPlatform platform = PlayGamesPlatform.Activate();

        platform.Authenticate(platform.localUser, (bool isAuthenticated, string authMessage )=> 
        {
            if (isAuthenticated)
            {
                Debug.Log("SOCIAL: Successfully authenticated!");

                updateSocialAchievementsHandler+= (TokenTypes token, string id)=>
                {
                    if (pm.GetBool(token))
                    {
                        // A progress of 100 marks the achievement as fully unlocked. The report
                        // result is ignored.
                        platform.ReportProgress(id, 100, (bool isReported) => 
                        {
                            
                        });
                    }
                };
            }
            else
            {
                Debug.LogError("SOCIAL: Authentication failed!");
            }

            Debug.Log(authMessage);
        });

        // tm is assigned right after Authenticate is started, so it does not wait for the
        // authentication callback.
        tm = Singleton<GameLogic>.Instance.textManager;
    }
    #endregion

    TextManager tm;

	public void UpdateAchievements() 
	{
        for (int j = 0; j < Singleton<GameLogic>.Instance.CurrentAchievementDatabase.achievements.Length; j++)
        {
            Achievement achievement = Singleton<GameLogic>.Instance.CurrentAchievementDatabase.achievements[j];

            // Only achievements whose profile flag is still false are evaluated. Earned ones are
            // skipped entirely, including social reporting.
            if (!pm.GetBool(achievement.profileToken))
            {
                switch (achievement.profileToken)
                {
                    case TokenTypes.AllHipsters:
                    case TokenTypes.AllWorkers:
                    case TokenTypes.AllPowers:
                    case TokenTypes.AllUpgrades:
                    case TokenTypes.TestAchievement:
                        // These achievements unlock once their checkToken flag is already set in
                        // the profile.
                        if (pm.GetBool(achievement.checkToken.ToString()))
                        {
                            pm.SetBool(achievement.profileToken.ToString(), true);
                            CanvasAchievement.Instance.listToShow.Add(new CanvasAchievementEntry(tm.GetString(achievement.nameToken),achievement.imgYes));
                        }
                        break;
                    case TokenTypes.Stars30:
                    case TokenTypes.Stars60:
                    case TokenTypes.Stars90:
                        int starCount = 0;

                        // Sums the stored star counts for every level from A01 through B15 by enum
                        // value. For example, a total of 31 meets an entry whose amount is 30.
                        for (int i = (int)LevelIDs.A01; i <= (int)LevelIDs.B15; i++)
                        {
                            starCount+= (int)pm.GetLevelInteger((LevelIDs)i, LevelInfoTokens.Stars);
                        }

                        if (starCount >= achievement.amount)
                        {
                            pm.SetBool(achievement.profileToken.ToString(), true);
                            CanvasAchievement.Instance.listToShow.Add(new CanvasAchievementEntry(tm.GetString(achievement.nameToken), achievement.imgYes));
                        }
                        break;
                    case TokenTypes.Money1000:
                    case TokenTypes.Money2000:
                    case TokenTypes.Money3000:

                        // Unlocks once the profile's Money integer reaches amount; for example,
                        // 1200 passes a threshold of 1000.
                        if (Singleton<GameLogic>.Instance.profileManager.GetInteger(TokenTypes.Money) >= achievement.amount)
                        {

							pm.SetBool(achievement.profileToken.ToString(), true);
                            CanvasAchievement.Instance.listToShow.Add(new CanvasAchievementEntry(tm.GetString(achievement.nameToken), achievement.imgYes));
                        }
						break;
					case TokenTypes.BossA15:
                        if (boosDefeatedA15)
                        {
                            pm.SetBool(achievement.profileToken.ToString(), true);
                            CanvasAchievement.Instance.listToShow.Add(new CanvasAchievementEntry(tm.GetString(achievement.nameToken), achievement.imgYes));
                        }
                        break;
					case TokenTypes.BossB15:
                        if (boosDefeatedB15)
                        {
                            pm.SetBool(achievement.profileToken.ToString(), true);
                            CanvasAchievement.Instance.listToShow.Add(new CanvasAchievementEntry(tm.GetString(achievement.nameToken), achievement.imgYes));
                        }
                        break;

				}
                // Runs for every achievement that was unearned at the start of this pass. The
                // handler reports it only if its flag was just set above.
                if (updateSocialAchievementsHandler != null)
                {
                    string translatedID = TranslateAchievementID(achievement.achievementID);
                    Debug.Log("SOCIAL: Translated id: " + translatedID);

                    updateSocialAchievementsHandler(achievement.profileToken, translatedID);
                }

            }
        }
        // Shows all notifications queued during this pass together.
        CanvasAchievement.Instance.ShowAchievementNotifications();

        // The boss flags reset after every pass, so a defeat unlocks its achievement only if it
        // was flagged before this evaluation.
        boosDefeatedA15 = false;
        boosDefeatedB15 = false;
    }

    /// <summary>
    /// Maps a local achievement ID to its Play Games ID. Any unlisted ID yields null, which is
    /// still passed to the handler.
    /// </summary>
    private static string TranslateAchievementID(string localAchievementID)
    {
        switch (localAchievementID)
        {
            case "achiv_01_id_hipsters":
                return "ACHIEVEMENT_ID_01_PLACEHOLDER";
            case "achiv_02_id_workers":
                return "ACHIEVEMENT_ID_02_PLACEHOLDER";
            case "achiv_03_id_powers":
                return "ACHIEVEMENT_ID_03_PLACEHOLDER";
            case "achiv_04_id_upgrades":
                return "ACHIEVEMENT_ID_04_PLACEHOLDER";
            case "achiv_05_id_stars_30":
                return "ACHIEVEMENT_ID_05_PLACEHOLDER";
            case "achiv_06_id_stars_60":
                return "ACHIEVEMENT_ID_06_PLACEHOLDER";
            case "achiv_07_id_stars_90":
                return "ACHIEVEMENT_ID_07_PLACEHOLDER";
            case "achiv_08_id_money_1k":
                return "ACHIEVEMENT_ID_08_PLACEHOLDER";
            case "achiv_09_id_money_2k":
                return "ACHIEVEMENT_ID_09_PLACEHOLDER";
            case "achiv_10_id_money_3k":
                return "ACHIEVEMENT_ID_10_PLACEHOLDER";
            case "achiv_11_id_boss_a15":
                return "ACHIEVEMENT_ID_11_PLACEHOLDER";
            case "achiv_12_id_boss_b15":
                return "ACHIEVEMENT_ID_12_PLACEHOLDER";
            default:
                break;
        }
        return null;
    }
}
