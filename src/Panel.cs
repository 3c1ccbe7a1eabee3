/*
 * Close only starts the Close animation; the object is hidden only when something calls Closed.
 */
using UnityEngine;

public class Panel : MonoBehaviour {

	void Start () {
		
	}
	
	void OnEnable() {
		
	}

	void Update () {
		
	}

	public void Close() {
		GetComponent<Animator>().Play("Close");
	}

	public void Closed() {
		gameObject.SetActive(false);
	}
}
