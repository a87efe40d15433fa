/*
 * After a one-second DOTween delay, Rot scales every EnemyAvatar below this object by
 * scaleMultiplier and gives it an ARTurnToCamera aimed at lookAt. Each call scales the avatars
 * again and adds another turner.
 */
using UnityEngine;
using DG.Tweening;

public class ARAvatarRotate : MonoBehaviour
{
    public Transform lookAt;
    public Vector3 eangle;

    public float scaleMultiplier;

    public void Rot()
    {
        Sequence s = DOTween.Sequence();
        s.AppendInterval(1f);
        s.AppendCallback(() =>
        {
            EnemyAvatar[] enemyAvatars = GetComponentsInChildren<EnemyAvatar>();
            foreach (EnemyAvatar ea in enemyAvatars)
            {
                ea.transform.localScale *= scaleMultiplier;
                ARTurnToCamera turner = ea.gameObject.AddComponent(typeof(ARTurnToCamera)) as ARTurnToCamera;
                turner.target = lookAt;

                turner.startLooking = true;
            }

        });


    }

}
