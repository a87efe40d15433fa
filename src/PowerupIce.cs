/*
 * Chills an enemy. It marks the move modifier Cold (and also Statue when freezeMove is set), then
 * halves its StateMachine speed or sets it to zero. It shows a cool overlay with an optional
 * attached effect. OnStop removes the same modifiers, doubles the speed back, destroys this
 * powerup and the effect, and kills the target when kill is set.
 */
using UnityEngine;

public class PowerupIce : PowerupWithDuration {
    public GameObject attachPrefab;
    private GameObject attachPrefabInstance;
    public bool freezeMove;
    public bool kill;

    protected override void OnStart() {
        if (attachPrefab != null) {
            attachPrefabInstance = GameObject.Instantiate(attachPrefab);
            attachPrefabInstance.transform.SetParent(target.transform, false);
        }

        var stats = target.GetComponent<EnemyStats>();
        if (stats != null) {
            stats.moveModifier.AppendModifier(ModifiedState.Cold);
            if (freezeMove) {
                stats.moveModifier.AppendModifier(ModifiedState.Statue);
            }
        }

        var stateMachine = target.GetComponent<StateMachine>();
        if (freezeMove) {
            stateMachine.Speed = 0f; 
        } else {
            stateMachine.Speed /= 2; 
        }
        target.GetComponent<ShaderOverlayAnim>().OnCool(duration);
    }

    protected override void OnStop() {
        var stats = target.GetComponent<EnemyStats>();
        if (stats != null) {
            stats.moveModifier.RemoveModifier(ModifiedState.Cold);
            if (freezeMove) {
                stats.moveModifier.RemoveModifier(ModifiedState.Statue);
            }
        }
        var stateMachine = target.GetComponent<StateMachine>();

        stateMachine.Speed *= 2;
        Destroy(gameObject);
        if (attachPrefabInstance != null) {
            Destroy(attachPrefabInstance);
        }

        if (kill) {
            target.GetComponent<EnemyDeath>().Kill(true, null);
        }

        // Doubling zero leaves a frozen target at 0, so its speed is set to 1 here.
        if (freezeMove) {
            stateMachine.Speed = 1f;
        }
    }
}
