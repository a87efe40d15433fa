/*
 * Plays its clip once on start and removes its object after the clip's length, or removes it at
 * once when ShouldPlay rejects the current scene, level or boss health state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BossSounds : MonoBehaviour {

    public AudioClip clip;
    bool shouldPlay;

	// Use this for initialization
	void Start () {
	    if (ShouldPlay())
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
            StartCoroutine(DestroyRoutine(clip.length));
        }
        else
        {
            Destroy(this.gameObject);    
        }
    }
	
    bool ShouldPlay()
    {
        bool result = true;
        // In the _OUTRO scene only notInD matters; elsewhere a BossLogic must exist. On level A15,
        // notInA mutes health states A and B and notInB mutes C and D; on B15, notInC and notInD
        // do the same; on other levels the clip plays whenever a boss exists.
        if (SceneManager.GetActiveScene().name == "_OUTRO")  {
            result = !notInD;
        } else {
            LevelEntry currLevelEnt = Singleton<GameLogic>.Instance.CurrentLevelDescriptor;
            BossLogic bl = FindObjectOfType<BossLogic>();
            if (bl == null)
            {
                result = false;
            }
            else
            {
                BossHealthState currHealthState = bl.currentHealthState;
                if (currLevelEnt.levelID == LevelIDs.A15) {
                    result &= !(notInA && (currHealthState == BossHealthState.A || currHealthState == BossHealthState.B));
                    result &= !(notInB && (currHealthState == BossHealthState.C || currHealthState == BossHealthState.D));
                } else if (currLevelEnt.levelID == LevelIDs.B15) {
                    result &= !(notInC && (currHealthState == BossHealthState.A || currHealthState == BossHealthState.B));
                    result &= !(notInD && (currHealthState == BossHealthState.C || currHealthState == BossHealthState.D));
                }    
            }
        }
        return result;
    }

    IEnumerator DestroyRoutine(float delay)
    {
        // Destroy after the delay
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }

    public GameObject bjb;

    public bool notInA;
    public bool notInB;
    public bool notInC;
    public bool notInD;

}
