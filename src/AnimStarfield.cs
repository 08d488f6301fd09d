/*
 * Scrolls the renderer's main texture each frame by adding speed times elapsed seconds to the
 * offset read once at start.
 */
using UnityEngine;

public class AnimStarfield : MonoBehaviour 
{
	public Vector2 speed = Vector2.zero;
	private Material material = null;
	private Vector2 offset = Vector2.zero;
	
	void Start () 
	{
		material = GetComponent<Renderer>().material;
		offset = material.GetTextureOffset ("_MainTex");
	}
	
	void Update () 
	{
		offset += speed * Time.deltaTime;
		material.SetTextureOffset ("_MainTex", offset);
	}
}
