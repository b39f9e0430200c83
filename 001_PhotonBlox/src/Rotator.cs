/*
 * Spins the object about its local z axis at RotateSpeed degrees per second.
 */
using UnityEngine;


public class Rotator : MonoBehaviour {
	
	public float RotateSpeed = 10.0f;

	private Transform _cachedTransform;

	void Awake() {
		this._cachedTransform = transform;
	}

	void Update() {

		this._cachedTransform.Rotate(0, 0, Time.deltaTime * this.RotateSpeed);
	}
}
