/*
 * Scrolls a mesh's texture in step with the object's x position and sets its sorting order once.
 */
using UnityEngine;

public class OgettiScorrevoli : MonoBehaviour {

	public float scrollSpeed;
	public float textureTiling;
	
	public int Order;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingOrder = Order;
	}
	
	// Update is called once per frame
	void Update () {
		
		MeshRenderer mr = GetComponent<MeshRenderer>();
		Material mat = mr.material;
		Vector2 offset = mat.mainTextureOffset;
		mat.mainTextureScale = new Vector2(textureTiling,textureTiling);
		// The offset is x*scrollSpeed/100; for example, x 50 with speed 10 gives 5.
		offset.x = transform.position.x * scrollSpeed/100;
		offset.y = 0;
		mat.mainTextureOffset = offset;
	}
}
