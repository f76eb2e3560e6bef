// Результат пройденного уровня
[System.Serializable]
public class LevelStatistic
{
	/// <summary>
	/// Level number, which GamePlay.Win uses to find an existing record.
	/// </summary>
	public int level;
	/// <summary>
	/// Best stars and best score, kept by GamePlay.Win across replays.
	/// </summary>
	public int stars;
	public int score;

	public LevelStatistic(int level, int stars, int score)
	{
		this.level = level;
		this.stars = stars;
		this.score = score;
	}

	override public string ToString()
	{
		return "level " + level + ": stars " + stars + ", score " + score;
	}
}
