using UnityEngine;

public class GroundBehav : MonoBehaviour {

    Rigidbody2D rb;
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!Global_Sky.GameOver)
        {
            rb.velocity = new Vector2(0, -MoveShootedCharacter.speed);
        }
        else
        {
            rb.velocity = new Vector2(0, 0);
        }
        
    }
}
