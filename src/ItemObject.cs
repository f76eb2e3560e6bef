/*
 * Animates a grid item sliding into a new square and plays its destruction effect. MoveItemStart
 * runs the MoveItem coroutine, which first links the item and the square to each other, then eases
 * the object toward the square's position frame by frame. While it moves, the shared
 * GamePlay.countDropingItems counter stays raised. DestroyParticles spawns a short-lived particle
 * prefab and then hands removal to the Item script.
 */
using UnityEngine;
using System.Collections;

public class ItemObject : MonoBehaviour {

	public Item itemScript;

	[Tooltip("используется для подсчёта очков миссии при уничтожении объекта")]
	public MissionType missionType;

	[HideInInspector]
	public Animator animator;

	Vector3 newPosition;


	[Tooltip("камень собирается в 3вряд, если нет, то находящиеся рядом 3 и более камней не уничтожаются")]
	public bool combinedMatch3 = true;


	// Use this for initialization
	void Awake () {

		animator = gameObject.GetComponent<Animator>();


	}
	float multValue=1;
	void Start () {

		// Each frame the item closes this fraction of the remaining gap. Until Start runs, the
		// value is 1, so the whole gap is covered in one step.
		multValue = 0.33f;
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}


	public void ItemDestroy()
	{
	}


	
	public void MoveItemStart(Square square)
	{
		StartCoroutine(MoveItem(square));
	}

	IEnumerator MoveItem(Square square)
	{
		
		// This exit comes before the counter increment, so the counter stays balanced.
		if(square==null|| itemScript==null) yield break;
		newPosition = square.Position;

		square.item = itemScript;
        itemScript.staySquare = square;

		SoundEffect.Instance.PlaySoundRandom(SoundEffect.Drop);

		// The increment is undone at the end of the coroutine, so the counter equals the number of
		// moves still running.
		GamePlay.Instance.countDropingItems++;

		while(true)
		{
			if(Mathf.Abs(newPosition.x - transform.localPosition.x)>0.1f || Mathf.Abs(newPosition.y - transform.localPosition.y)>0.1f)
			{

				// With a 0.9 gap on x, the steps are about 0.297, then 0.199, and so on, until the
				// gap falls to 0.1 or less. The position then snaps to the target.
				transform.Translate((newPosition.x-transform.localPosition.x)*multValue, (newPosition.y-transform.localPosition.y)*multValue, 0, Space.Self);
			
			}
			else
			{
				break;
			}
			yield return null;
		}
		gameObject.transform.localPosition = newPosition;
		GamePlay.Instance.countDropingItems--;
	}

	public void DestroyParticles()
	{
		//у бомб и ракет частицы другие
		string itemParticleName;
		// Every bomb type shares the grey particles. Other items load a prefab whose name ends
		// with their type.
		if(Map.Instance.listBombTypes.Contains(itemScript.type))
		{
			itemParticleName="itemParticlesGrey";
		}
		else
		{
			itemParticleName="itemParticles"+itemScript.type;
		}
		GameObject itemParticles=(GameObject)Instantiate(Resources.Load("Prefabs/Particles/"+itemParticleName));
		itemParticles.GetComponent<Renderer>().sortingLayerName = "stones";
		itemParticles.transform.position = new Vector3(transform.position.x, transform.position.y, 5);
		Destroy(itemParticles, 0.5f);

		itemScript.DestroyGameObject();
	}
}
