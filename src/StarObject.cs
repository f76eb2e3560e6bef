using UnityEngine;

/// <summary>
/// Turns a star gold once the level score reaches its threshold. The flag stops the animation from
/// being triggered again.
/// </summary>
public class StarObject : MonoBehaviour {

	public int starNumber;
	public int score;
	bool starActivated;

	Animator anim;

	// Use this for initialization
	void Start () {

		anim = gameObject.GetComponent<Animator>();
		starActivated = false;
	
	}

	public void SetActiveStar(int curLevelScore)
	{
		if(!starActivated && curLevelScore>=score)
		{
			anim.SetBool("gold", true);
			starActivated = true;
		}
	}

	public bool GetStarActiveStatus()
	{
		return starActivated;
	}
}
