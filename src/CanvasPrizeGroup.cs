/*
 * Holds Inspector-assigned references for a prize panel. Each condition object (noHipster,
 * noDeath, allBalloons) has a paired _X object. The class has no behavior of its own.
 */
using UnityEngine;

public class CanvasPrizeGroup : MonoBehaviour {
    public GameObject noHipster;
    public GameObject noHipster_X;
    public GameObject noDeath;
    public GameObject noDeath_X;
    public GameObject allBalloons;
    public GameObject allBalloons_X;
    public GameObject evaluation;
    public GameObject prizeType;
    public GameObject prizeName;
    public GameObject prizeDesc;
    public GameObject seal;
    public GameObject photo1;
    public GameObject photo2;
    public GameObject photo3;
}
