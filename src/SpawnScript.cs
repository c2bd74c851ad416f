/*
 * Debug spawner driven by keys: A clones SpawnObject at (0, 80, 0), Z clones and activates
 * MonsterObject there, and B lifts the platform's rigidbody by 10 units.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour {

	public GameObject SpawnObject;
	public GameObject MonsterObject;
	public GameObject PlatformObject;
	public int SPAWN_COUNT;
	public Sprite[] Images;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.A)) {
			SpawnLittle();
		}
		if (Input.GetKeyDown(KeyCode.Z)) {
			SpawnBig();
		}
		if (Input.GetKeyDown(KeyCode.B)) {
			Boom();
		}
		// SPAWN_COUNT drops by one every frame, whatever keys are pressed.
		SPAWN_COUNT--;
	}

	public void SpawnLittle() {
		GameObject t = Instantiate(SpawnObject) as GameObject;
		t.transform.localPosition = new Vector3(0,80,0);
	}

	public void SpawnBig() {
		GameObject t = Instantiate(MonsterObject) as GameObject;
		t.transform.localPosition = new Vector3(0, 80, 0);
		// The clone is activated explicitly, so it appears even if MonsterObject is inactive.
		t.SetActive(true);

	}

	public void Boom() {
		Rigidbody2D rigid = PlatformObject.GetComponent<Rigidbody2D>();
		// MovePosition moves the rigidbody through physics instead of setting the transform
		// directly.
		rigid.MovePosition(new Vector2(rigid.position.x, rigid.position.y + 10));
	}

}
