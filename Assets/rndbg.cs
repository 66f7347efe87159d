/*
 * While the parent's z is below −37, rerolls local y every frame: 1.1 or 0.25 about evenly, and
 * −10.1 in 9 of 100 draws.
 */
using UnityEngine;

[System.Serializable]
public class rndbg : MonoBehaviour {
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
