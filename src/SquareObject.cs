using UnityEngine;

/// <summary>
/// Removes a square's object from the scene and plays particles chosen by its GameObject name.
/// </summary>
public class SquareObject : MonoBehaviour {
	
	public Square squareScript;

	[Tooltip("используется для подсчёта очков миссии при уничтожении объекта")]
	public MissionType missionType;


	public void DestroyAction()
	{
		string squareName = gameObject.name;
		//эффект поражения частиц
		if(squareName.IndexOf("stone")>-1 || squareName.IndexOf("tool")>-1)
		{
			

			GameObject itemParticles=(GameObject)Instantiate(Resources.Load("Prefabs/Particles/itemParticlesGrey"));
			itemParticles.GetComponent<Renderer>().sortingLayerName = "stones";
			itemParticles.transform.position = new Vector3(transform.position.x, transform.position.y, 5);
			// Each particle instance sits at z 5 on the "stones" layer and is removed after half a
			// second.
			Destroy(itemParticles, 0.5f);
		}
		else if(squareName.IndexOf("chain")>-1)
		{
			GameObject itemParticles=(GameObject)Instantiate(Resources.Load("Prefabs/Particles/squareParticlesChain"));
			itemParticles.GetComponent<Renderer>().sortingLayerName = "stones";
			itemParticles.transform.position = new Vector3(transform.position.x, transform.position.y, 5);
			Destroy(itemParticles, 0.5f);
		}

		// The object is destroyed whether or not particles were shown.
		Destroy(gameObject);
	}
}
