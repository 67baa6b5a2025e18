/*
 * Builds a screen overlay from textured quads sized to the main camera's view at distance
 * gui_depth: a full-view vignette, four corner pieces and a damage flash. Awake, on the instance,
 * copies inspector values into statics, computes the view size and creates parent objects. The
 * static setup then builds the quads from those statics, so Awake must run before setup.
 * set_hit_feedback raises hit_alpha, and Update fades it back toward zero, switching the flash
 * object on and off.
 */
using UnityEngine;

[System.Serializable]
public class vignetteController : MonoBehaviour {
	public float gui_depth;
	public float vingette_opacity=0.5f;
	public float corner_size=0.5f;
	public static float global_gui_depth;
	public static float global_vingette_opacity;
	public static float global_corner_size;
	public Texture vignette_texture;
	public Texture corner_texture;
	public Texture error_texture;
	public static Texture global_vignette_texture;
	public static Texture global_corner_texture;
	public static Texture global_error_texture;
	public static GameObject vignette;
	public static GameObject corner_topleft;
	public static GameObject corner_topright;
	public static GameObject corner_bottomleft;
	public static GameObject corner_bottomright;
	public static float frustrum_width;
	public static float frustrum_height;
	public Shader UnlitAlphaWithFade;
	public static Shader globalUnlitAlphaWithFade;
	public static float hit_alpha;
	public static GameObject hit_feedback;
	public static float hit_feedback_decay_rate=0.4f;
	public static GameObject parentObject;
	public static GameObject cornerParent;
	
	public void Awake () {
		// Visible height at distance d is 2·d·tan(fov/2). A fov of 60° and gui_depth of 1 give
		// 2·1·tan30° ≈ 1.155, and width = height × aspect gives 1.155 × 16/9 ≈ 2.05.
		frustrum_height =2.0f * gui_depth * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		frustrum_width = frustrum_height * Camera.main.aspect;
		global_vignette_texture=vignette_texture;
		global_corner_texture=corner_texture;
		global_error_texture=error_texture;
		hit_alpha=0;
		globalUnlitAlphaWithFade=UnlitAlphaWithFade;
		global_gui_depth=gui_depth;
		global_vingette_opacity=vingette_opacity;
		global_corner_size=corner_size;
		// Every quad hangs under these parents at this object's origin, so each quad's local z
		// sets its depth.
		parentObject=new GameObject("VignetteComponents");
		cornerParent=new GameObject("corners");
		parentObject.transform.parent=transform;
		cornerParent.transform.parent=parentObject.transform;
		parentObject.transform.localPosition=new Vector3(0,0,0);
		cornerParent.transform.localPosition=new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Every step here reads the statics and parents that Awake sets up.
	/// </summary>
	public static void setup(){
		setup_vignette();
		setup_corners();
		setup_hit_feedback();
	}
	
	/// <summary>
	/// Fading runs only while hit_alpha is non-zero, so an idle flash costs no material work each
	/// frame.
	/// </summary>
	public void Update () {
		if (hit_alpha!=0){
			manage_hit_alpha();
		}
	}
	
	public void manage_hit_alpha (){
		// Fades 0.4 per second, so a full flash at 1 reaches 0 after 2.5 s. The clamp makes it
		// land exactly on 0, which then stops Update calling this method.
		hit_alpha=Mathf.Clamp(hit_alpha-Time.deltaTime*hit_feedback_decay_rate,0,1);
		if(hit_alpha!=0 && !hit_feedback.activeInHierarchy){
			hit_feedback.SetActive(true);
		}
		Color temp=hit_feedback.renderer.material.color;
		temp.a=hit_alpha;
		hit_feedback.renderer.material.color=temp;
		// Deactivates only once alpha is exactly 0, in the same frame the fade finishes.
		if(hit_alpha==0 && hit_feedback.activeInHierarchy){
			hit_feedback.SetActive(false);
		}
	}
	
	/// <summary>
	/// Adds to the current alpha rather than replacing it, so repeated hits stack up to 1. A
	/// negative level lowers it, stopping at 0.
	/// </summary>
	public static void set_hit_feedback (float level){
		hit_alpha=Mathf.Clamp(hit_alpha+level,0,1);
	}
	
	public static void setup_hit_feedback (){
		hit_feedback=get_plane(frustrum_width,frustrum_height,"hit_feedback");
		hit_feedback.renderer.material.SetTexture("_MainTex",global_error_texture);
		hit_feedback.renderer.material.shader=globalUnlitAlphaWithFade;
		Color temp=hit_feedback.renderer.material.color;
		temp.a=hit_alpha;
		hit_feedback.renderer.material.color=temp;
		hit_feedback.transform.parent=parentObject.transform;
		// Sits 0.01 closer to the parent origin than the vignette and corners at gui_depth. It
		// starts inactive with alpha 0.
		hit_feedback.transform.localPosition=new Vector3(0,0,global_gui_depth-0.01f);
		hit_feedback.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
		Quaternion rotation=hit_feedback.transform.localRotation;
		Vector3 euler=rotation.eulerAngles;
		// Turns the quad 180° about y so its front face is seen from the parent origin. The
		// mirrored UVs in get_plane keep the texture unflipped after the turn.
		euler.y=180;
		rotation.eulerAngles=euler;
		hit_feedback.transform.localRotation=rotation;
		hit_feedback.SetActive(false);
	}
	
	public static void setup_vignette (){
		GameObject vignette= get_plane(frustrum_width,frustrum_height,"vignette_plane");
		vignette.renderer.material.SetTexture("_MainTex",global_vignette_texture);
		vignette.renderer.material.shader=globalUnlitAlphaWithFade;
		Color temp=vignette.renderer.material.color;
		temp.a=global_vingette_opacity;
		vignette.renderer.material.color=temp;
		vignette.transform.parent=parentObject.transform;
		Quaternion rotation=vignette.transform.localRotation;
		Vector3 euler=rotation.eulerAngles;
		euler.y=180;
		rotation.eulerAngles=euler;
		vignette.transform.localRotation=rotation;
		vignette.transform.localPosition=new Vector3(0,0,global_gui_depth);
		vignette.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
	}
	
	public static void setup_corners (){
		// The corners are square, with sides equal to frustrum_width × corner_size. The default
		// 0.5 gives half the view width.
		float corner_width=frustrum_width*global_corner_size;
		corner_topleft= get_plane(corner_width,corner_width,"corner_topleft");
		corner_topright=get_plane(corner_width,corner_width,"corner_topright");
		corner_bottomright=get_plane(corner_width,corner_width,"corner_bottomright");
		corner_bottomleft=get_plane(corner_width,corner_width,"corner_bottomleft");
		GameObject[] component = new GameObject[] {corner_topleft,corner_topright,corner_bottomright,corner_bottomleft};
		foreach (GameObject corner in component){
			corner.renderer.material.SetTexture("_MainTex",global_corner_texture);
			corner.renderer.material.shader=globalUnlitAlphaWithFade;
			Color temp=corner.renderer.material.color;
			temp.a=1;
			corner.renderer.material.color=temp;
			corner.transform.parent=cornerParent.transform;
			corner.transform.localPosition=new Vector3(0,0,global_gui_depth);
			corner.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
			Quaternion cornerRotation=corner.transform.localRotation;
			Vector3 cornerEuler=cornerRotation.eulerAngles;
			cornerEuler.y=180;
			cornerRotation.eulerAngles=cornerEuler;
			corner.transform.localRotation=cornerRotation;
		}
		Vector3 position;
		Quaternion rotation;
		Vector3 euler;
		// Each corner is inset half its own size from both edges. With width 2.05, height 1.155
		// and corner 1.025, top-left gets x = -1.025 + 0.5125 = -0.5125 and y = 0.5775 − 0.5125 =
		// 0.065.
		float x_position=-(frustrum_width*0.5f)+corner_width*0.5f;
		position=corner_topleft.transform.localPosition;
		position.x=x_position;
		corner_topleft.transform.localPosition=position;
		float y_position=frustrum_height*0.5f-corner_width*0.5f;
		position=corner_topleft.transform.localPosition;
		position.y=y_position;
		corner_topleft.transform.localPosition=position;
		// Twists about z by 90, 180 and 270 for three of the corners, with top-left left at 0, so
		// one texture serves all four. These use world-space rotation with only z replaced, so the
		// world x and y angles are kept.
		rotation=corner_topright.transform.rotation;
		euler=rotation.eulerAngles;
		euler.z=90;
		rotation.eulerAngles=euler;
		corner_topright.transform.rotation=rotation;
		x_position=frustrum_width*0.5f-corner_width*0.5f;
		position=corner_topright.transform.localPosition;
		position.x=x_position;
		corner_topright.transform.localPosition=position;
		y_position=frustrum_height*0.5f-corner_width*0.5f;
		position=corner_topright.transform.localPosition;
		position.y=y_position;
		corner_topright.transform.localPosition=position;
		rotation=corner_bottomright.transform.rotation;
		euler=rotation.eulerAngles;
		euler.z=180;
		rotation.eulerAngles=euler;
		corner_bottomright.transform.rotation=rotation;
		x_position=frustrum_width*0.5f-corner_width*0.5f;
		position=corner_bottomright.transform.localPosition;
		position.x=x_position;
		corner_bottomright.transform.localPosition=position;
		y_position=-(frustrum_height*0.5f)+corner_width*0.5f;
		position=corner_bottomright.transform.localPosition;
		position.y=y_position;
		corner_bottomright.transform.localPosition=position;
		rotation=corner_bottomleft.transform.rotation;
		euler=rotation.eulerAngles;
		euler.z=270;
		rotation.eulerAngles=euler;
		corner_bottomleft.transform.rotation=rotation;
		x_position=-(frustrum_width*0.5f)+corner_width*0.5f;
		position=corner_bottomleft.transform.localPosition;
		position.x=x_position;
		corner_bottomleft.transform.localPosition=position;
		y_position=-(frustrum_height*0.5f)+corner_width*0.5f;
		position=corner_bottomleft.transform.localPosition;
		position.y=y_position;
		corner_bottomleft.transform.localPosition=position;
	}
	
	/// <summary>
	/// The vertices span −width..width and −height..height, which is twice the requested size, so
	/// callers apply a 0.5 scale. The U coordinate runs from 1 to 0 left to right, and two
	/// triangles, 0-1-2 and 0-2-3, cover the quad. The mesh goes only to the MeshFilter, and
	/// callers set the material.
	/// </summary>
	public static GameObject get_plane (float width, float height, string name){
		Mesh m = new Mesh ();
		m.name =name+"_mesh";
		m.vertices = new Vector3[] {
			new Vector3(-width, -height, 0.01f),
			new Vector3(width, -height, 0.01f),
			new Vector3(width, height, 0.01f),
			new Vector3(-width, height, 0.01f)
		};
		m.uv = new Vector2[] {
			new Vector2 (1, 0),
			new Vector2 (0, 0),
			new Vector2 (0, 1),
			new Vector2 (1, 1)
		};
		m.triangles = new int[] { 0, 1, 2, 0, 2, 3};
		m.RecalculateNormals();
		GameObject plane=new GameObject(name, typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshCollider));
		(plane.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = m;
		return plane;
		}
}
