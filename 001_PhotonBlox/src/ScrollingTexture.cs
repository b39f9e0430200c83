/*
 * Scrolls the renderer's main texture vertically over time and keeps the horizontal offset read at
 * Start. Mathf.Repeat wraps the offset into 0 to 1, so scrollSpeed 0.5 at 3 seconds gives 1.5,
 * which wraps to 0.5.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour
{
	// Reference:
	// https://docs.unity3d.com/ScriptReference/Renderer-sharedMaterial.html
	// https://docs.unity3d.com/ScriptReference/Material.SetTextureOffset.html
	// https://docs.unity3d.com/ScriptReference/Material.GetTextureOffset.html


	public float scrollSpeed;
	private Vector2 savedOffset;
	private Renderer rendr;
	
	void Start()
	{
		rendr = GetComponent<Renderer>();
		savedOffset = rendr.material.GetTextureOffset("_MainTex");
	}

	void Update()
	{
		float x = Mathf.Repeat(Time.time * scrollSpeed, 1);
		Vector2 offset = new Vector2(savedOffset.x, x);
		rendr.material.SetTextureOffset("_MainTex", offset);
	}
}
