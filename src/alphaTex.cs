using UnityEngine;

/// <summary>
/// While the button is held, the brush's grayscale lowers the alpha of the touched texture region;
/// alpha is only ever lowered, so painting the same spot again keeps the most transparent value.
/// </summary>
public class alphaTex : MonoBehaviour {

	public Texture2D texture;
	public Texture2D alphaTexture;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
			
		if (Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity))
			{
				Vector2 pixelUV = new Vector2();
				// UV comes from world x and z against the collider bounds, so this only holds for
				// a flat object lying in the XZ plane.
				pixelUV.x = (hit.point.x - hit.collider.bounds.min.x) / hit.collider.bounds.size.x;
				pixelUV.y = (hit.point.z - hit.collider.bounds.min.z) / hit.collider.bounds.size.z;
				Debug.Log(pixelUV);
				texture = (Texture2D)this.GetComponent<Renderer>().material.mainTexture;
				Color[] textCol; 
				// The 50-pixel offset centres the patch on the touch only when the brush is 100 by
				// 100. Near an edge the patch and the brush are cut to the part inside the texture.
				int x = (int) (pixelUV.x * texture.width) - 50, y = (int) (pixelUV.y * texture.height) - 50;
				int x0 = Mathf.Max(x, 0), y0 = Mathf.Max(y, 0);
				int w = Mathf.Min(x + alphaTexture.width, texture.width) - x0, h = Mathf.Min(y + alphaTexture.height, texture.height) - y0;
				textCol = texture.GetPixels(x0, y0, w, h);
				Color[] alphaCol;
				alphaCol = alphaTexture.GetPixels(x0 - x, y0 - y, w, h);
				for(int i=0;i<alphaCol.Length;i++)
				{
					if(textCol[i].a>=1.0f-alphaCol[i].grayscale)
					textCol[i].a = 1.0f - alphaCol[i].grayscale;
				}
				texture.SetPixels(x0, y0, w, h, textCol);
				texture.Apply();
				this.GetComponent<Renderer>().material.mainTexture = texture;
			}
		}
	}
}
