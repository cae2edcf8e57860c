using UnityEngine;

public class MoveTransform : MonoBehaviour {
    public Vector3 direction;
    public float Speed = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves in local space at Speed units per second along direction.
        transform.Translate(direction * Time.deltaTime * Speed);
    }
}
