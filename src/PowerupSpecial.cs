/*
 * Triggers a tower's special attack if the player's preferences allow it for that tower type.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PowerupSpecial : Powerup {
    public override bool Engage(GameObject go, Vector3 targetPos) {
        base.Engage(go, targetPos);

        bool valid = false;
        // Only objects on layer index 8 go on; the rest fall through to the hand-back as invalid.
        if (go.layer == 8) {
            TokenTypes et = TokenHandler.GetSpecialAttackToken(go.GetComponent<TowerStats>().towerType);
            ObscuredBool b = Singleton<GameLogic>.Instance.profileManager.GetBool(et);
            // When the level descriptor sets overridePrefs, its own prefs replace the profile's
            // value for the same token.
            if (Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridePrefs) {
                b = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.overridedPrefs.GetBool(et);
            }
            // A disallowed special returns early, reporting failure, before the hand-back to
            // powerupManager below.
            if (!b) {
                RaiseEngagedEvent (false);
                return false;
            }
            TowerSpecial towerSpecial = go.GetComponent<TowerSpecial>();
            // A special that is already active is not started again and counts as invalid.
            if (towerSpecial != null && !towerSpecial.SpecialActivated) {
                towerSpecial.Engage();
                valid = true;
            }
        }

        Singleton<GameLogic>.Instance.powerupManager.DestroyPowerup (this);
        RaiseEngagedEvent (valid);
        return valid;
    }
}
