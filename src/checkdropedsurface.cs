/*
 * Fails the level when this untagged object collides with one tagged "Plan".
 */
using UnityEngine;

public class checkdropedsurface : MonoBehaviour {

    public GameCompleteScript gamecond;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnCollisionEnter(Collision coll)
    {
        // Once this object carries any tag, contact with "Plan" is ignored.
        if (coll.gameObject.tag == "Plan" && this.tag == "Untagged")
        {
            gamecond.LevelFail();
           
        }
    }
}
