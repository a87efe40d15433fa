/// <summary>
/// Twelve achievement kinds as named constants, from AllHipsters to BossB15.
/// </summary>
public enum AchievementType
{
	AllHipsters,
	AllWorkers,
	AllPowers,
	AllUpgrades,
	Money1000,
	Money2000,
	Money3000,
	Stars30,
	Stars60,
	Start90,
	BossA15,
	BossB15
}
