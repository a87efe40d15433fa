/// <summary>
/// Serializable pair of an EnemyTypes value and an integer amount.
/// </summary>
[System.Serializable]
public struct BinocularEntry
{
	public EnemyTypes enemyType;
	public int amount;
}
