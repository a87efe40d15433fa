/*
 * On Start, replaces itself with one cash prefab picked at random, weighted by each entry's
 * chance. It passes its own Destination on to the spawned collectable.
 */
using UnityEngine;

[System.Serializable]
public class CashSpawnEntry
{
	public GameObject cashPrefab;
	public float chance;
}

public class CashSpawn : MonoBehaviour, ICollectable {

	public CashSpawnEntry[] cashEntries;
	private Vector2 destination;

	void Start () {
		float rand = Random.Range (0.0f, 1.0f);
		float sum = 0;

		foreach (CashSpawnEntry cse in cashEntries)
		{
			sum += cse.chance;
		}

		// Scaling by the sum lets the chances be any weights. With chances 1 and 3 the sum is 4,
		// so rand 0.5 becomes 2. That skips the first entry (acc 1) and picks the second (acc 4).
		rand *= sum;

		float acc = 0;
		
		for (int i = 0; i < cashEntries.Length; i++)
		{
			acc += cashEntries[i].chance;
			if (rand < acc)
			{
				GameObject cash = Instantiate(cashEntries[i].cashPrefab);
				cash.transform.position = transform.position;
				cash.GetComponent<Collectable>().Destination = destination;
				Destroy(gameObject);
				return;
			}
		}
	}

	public void IncreaseResource()
	{

	}

	public Vector2 Destination {
		get {
			return destination;
		}
		set {
			destination = value;
		}
	}
}
