/*
 * When a collider tagged Player enters this trigger, sets AnimateX on the Player's Animator, which
 * is found in Start, and logs the result.
 */
using UnityEngine;

public class AnimateTest : MonoBehaviour {

	Animator animator;
	public string objeto= string.Empty;
	// Use this for initialization

	void Start () {
		
		// Throws if no object is tagged Player.
		animator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)// Función que se llama cuando ya toco el objeto
	{
		if(other.tag == "Player") // si el colisionador llamado "other" tiene la etiqueta de "Player"
		{
			Debug.Log("AQUI " + other.name);

			animator.SetBool("AnimateX", true);

			Debug.Log("funciona");

		}
		else
		{
			Debug.Log("no funciona");
		}
	}
}
