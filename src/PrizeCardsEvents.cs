using UnityEngine;

/// <summary>
/// Representa el evento de relleno de sellos, con porsí o no, de prize
/// </summary>
public class PrizeCardsEvents : MonoBehaviour
{
	protected AudioSource asource;

	public GameObject yesPrefab;
	public GameObject noPrefab;
	public GameObject boxBalloonPosition;
	public GameObject boxWorkersPosition;
	public GameObject boxTablesPosition;

	/// <summary>
	/// The audio source may be absent; PlaySound checks for null instead of failing.
	/// </summary>
	private void Start ()
	{	
		asource = GetComponent<AudioSource> ();
	}

    /// <summary>
    /// Evento del estado; rellenar casilla del globo
    /// </summary>
    public void FillBoxBalloons()
    {
        // The balloon box shows "no" when the balloon goal was missed, otherwise "yes".
        GameObject instance = Instantiate(Singleton<GameLogic>.Instance.starManager.BalloonUntouched ? noPrefab : yesPrefab);
        // Passing false keeps the prefab's local layout, so it is placed relative to the box and
        // not to the world.
        instance.transform.SetParent(boxBalloonPosition.transform, false);
        instance.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Evento del estado; rellenar casilla de los trabajadores
    /// </summary>
    public void FillBoxWorkers()
    {
        GameObject instance = Instantiate(Singleton<GameLogic>.Instance.starManager.TowerDestroyed ? noPrefab : yesPrefab);
        instance.transform.SetParent(boxWorkersPosition.transform, false);
        instance.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Evento del estado; rellenar casilla de las mesas
    /// </summary>
    public void FillBoxTables()
    {
        GameObject instance = Instantiate(Singleton<GameLogic>.Instance.starManager.TableTaken ? noPrefab : yesPrefab);
        instance.transform.SetParent(boxTablesPosition.transform, false);
        instance.transform.localPosition = Vector3.zero;
    }

    public void PlaySound(AudioClip sound)
    {
        if (asource != null)
            asource.PlayOneShot(sound);
    }
}
