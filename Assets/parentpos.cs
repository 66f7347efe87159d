/*
 * Each frame while the parent's z is below −37, sets local y to 1.1 (49 of 100 draws) or 0.25,
 * then to −10.1 in 9 of 100 draws.
 */
using UnityEngine;

[System.Serializable]
public class parentpos : MonoBehaviour {

	public void Start () {}

	public void Update () {

		if (transform.parent.position.z < -37) 
		{
			Vector3 position = transform.localPosition;
			if(Random.Range(0,100) > 50) position.y = 1.1f;
			else position.y = 0.25f;
			transform.localPosition = position;
			
			if(Random.Range(0,100) > 90)
			{
				position = transform.localPosition;
				position.y = -10.1f;
				transform.localPosition = position;
			}
		} 
	} 
}
