/*
 * Each public method sets the AnimateX bool on the Animator of the object tagged Player, which
 * Start looks up once; all three set the same parameter.
 */
using UnityEngine;

public class AnimacionScript : MonoBehaviour {

	Animator animator;

	void Start () {
		animator = GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator>();
	
	}

	public void AnimacionIDLE()
	{
		animator.SetBool ("AnimateX", true);

	}

	public void AnimacionCaminar(){
		animator.SetBool ("AnimateX", true);

	}

	public void AnimacionAtacar()
	{
		animator.SetBool ("AnimateX", true);


	}
}
