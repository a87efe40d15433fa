/*
 * Spawns collectables on a timer during a level. OnInitLevel reads the level's cooldown and finds
 * the spawn areas and the spawn bar, and OnStartLevel arms the timer. Update counts down while not
 * paused and calls SpawnCollectable when the timer runs out. Each collectable appears at the bar's
 * height above a random point in a random area, and that point becomes its Destination.
 */
using UnityEngine;

public class CollectableSpawner : MonoBehaviour, IPausable, ILevelManager
{
    public float cd;
    private GameObject[] CollectableSpawnAreas;
    private Transform CollectableSpawnBar;
    private bool initialized;
    private bool levelStarted;

    public void OnInitLevel(int level)
    {
        levelStarted = false;
        cd = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.coffeSpawnerCooldown;
        CollectableSpawnAreas = GameObject.FindGameObjectsWithTag("CoffeeSpawnArea");
        var collectableSpawnBar = GameObject.Find("CoffeeSpawnBar");
        if (collectableSpawnBar != null)
        {
            CollectableSpawnBar = collectableSpawnBar.transform;
            initialized = true;
        }
        else
        {
            // Without the bar there is no spawn height, so this component stops receiving Update.
            enabled = false;
        }
    }

    public void OnStartLevel()
    {
        if (initialized)
            levelStarted = true;
    }

	private void Update ()
	{
	    if (!levelStarted)
	        return;

	    if (Singleton<GameLogic>.Instance.pausable.Paused)
            return;
		
		if (cd >= 0)
			cd -= Time.deltaTime;
		else
		{
			// The next wait is the base cooldown plus a random offset within plus or minus the
			// bias, so a cooldown of 5 and a bias of 1 give 4 to 6 seconds.
			cd = Singleton<GameLogic>.Instance.CurrentLevelDescriptor.coffeSpawnerCooldown +
				 UnityEngine.Random.Range(-Singleton<GameLogic>.Instance.CurrentLevelDescriptor.coffeSpawnerBias, Singleton<GameLogic>.Instance.CurrentLevelDescriptor.coffeSpawnerBias);
			SpawnCollectable(Singleton<GameLogic>.Instance.CurrentLevelDescriptor.coffePrefab);
		}
	}

    public void SpawnCollectable(GameObject collectablePrefab)
    {
        // Random.Range with int arguments excludes the upper bound, so every area can be picked.
        // With no areas, Length is 0 and the lookup below throws.
        var index = UnityEngine.Random.Range(0, CollectableSpawnAreas.Length);
        var spawnArea = CollectableSpawnAreas[index];
        var pos = spawnArea.GetComponent<Renderer>().bounds.center;
        pos.x += UnityEngine.Random.Range(-spawnArea.GetComponent<Renderer>().bounds.extents.x,
                                          spawnArea.GetComponent<Renderer>().bounds.extents.x);
        pos.y += UnityEngine.Random.Range(-spawnArea.GetComponent<Renderer>().bounds.extents.y,
                                          spawnArea.GetComponent<Renderer>().bounds.extents.y);
        // pos is the landing point inside the area. pos2 is the spawn point: pos moved to the
        // bar's y and to the z offset for the layer of the level's collectable prefab.
        var pos2 = pos;
        pos2.z = Singleton<GameLogic>.Instance.zOffsetManager.GetLayerOffset(LayerMask.LayerToName(Singleton<GameLogic>.Instance.CurrentLevelDescriptor.coffePrefab.layer));
        pos2.y = CollectableSpawnBar.transform.position.y;
        var collectable = Instantiate(collectablePrefab,
                                                   pos2,
                                                   Quaternion.identity);
        var collectableComponent = collectable.GetComponent<Collectable>();
        // A prefab without Collectable gets its Destination through the first MonoBehaviour that
        // implements ICollectable. If none does, no destination is set.
        if (collectableComponent == null)
        {
            var components = collectable.GetComponents<MonoBehaviour>();
            foreach (var comp in components)
            {
                var iCollectable = comp as ICollectable;
                if (iCollectable == null) continue;
                iCollectable.Destination = pos;
                break;
            }
        }
        else
        {
            collectableComponent.Destination = pos;
        }
    }

    public void Pause()
    {

    }

    public void Resume()
    {

    }
}
