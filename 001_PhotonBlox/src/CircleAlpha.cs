/*
 * Fades this object's sprite in over one second when it is enabled, and hides it instantly when it
 * is disabled.
 */
using UnityEngine;
using DG.Tweening;

public class CircleAlpha : MonoBehaviour
{
	public CircleAlpha ()
	{
	}
	
	void OnEnable()
	{
		this.GetComponent<SpriteRenderer>().DOFade(1f, 1f);
	}
	
	void OnDisable()
	{
		this.GetComponent<SpriteRenderer>().DOKill();
		this.GetComponent<SpriteRenderer>().DOFade(0f, 0f);
	}
}
