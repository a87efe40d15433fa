/*
 * On Awake, sets each unlock token to true and each lock token to false in the player profile.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LevelPrize : MonoBehaviour {
    public ObscuredString[] lockTokens;
    public ObscuredString[] unlockTokens;

    void Awake() {
        foreach (var token in unlockTokens) {
            Singleton<GameLogic>.Instance.profileManager.SetBool(token, true);
        }

        // Locks are applied after unlocks, so a token that appears in both lists ends up false.
        foreach (var token in lockTokens) {
            Singleton<GameLogic>.Instance.profileManager.SetBool(token, false);
        }
    }
}
