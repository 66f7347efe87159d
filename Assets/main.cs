/*
 * Unity component with a static ads value that starts at 1; its Start, Update and Main methods are
 * empty.
 */
using UnityEngine;

[System.Serializable]
public partial class main : MonoBehaviour {
	public static int ads;
	static main() {
		ads = 1;
	}
	public virtual void Start() {
	}
	public virtual void Update() {
	}
	public virtual void Main() {
	}
}
