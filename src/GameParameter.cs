using UnityEngine;
// game parameter for create array for improved returninf any result
public class GameParameter<T>
{
	public GameParameter(string name, T val)
	{
		this.nameParam = name;
		this.valueParam = val;
	}

	public string nameParam
	{ get; set; }
	
	private T valueParam
	{ get; set; }

	public T GetValue()
	{
		return valueParam;
	}

	public override string ToString()
	{
		return string.Empty + nameParam + ": " + valueParam;
	}

}
