/*
 * Lazily created singleton that owns the UI root, an orthographic UI camera on the "UIClass"
 * layer, and the static pixel-to-world scales. Each frame a GUIManager calls Clear to hide every
 * cached mesh renderer, then elements re-enable what they draw. UpdateCam keeps other cameras from
 * rendering the UI layer and recomputes the scales when the screen size changes. GenerateAtlas
 * gathers textures from a manager's fields into AtlasBuffers. The nested classes wrap created
 * GameObjects and map pixel positions, measured from the top left with y pointing down, into world
 * space.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class UIController : MonoBehaviour
{
	private static UIController instance;
	private static GameObject ui_root;
	private static Camera ui_camera;
	
	/* Camera Cullong Mask Control Variables */	
	private int cameraCount=0;

	/// <summary>
	/// -1 means not looked up yet; NameToLayer also returns -1 for an unknown name, and in that
	/// case the lookup repeats on every read.
	/// </summary>
	private int ui_layer = -1;
	
	/// <summary>
	/// Reset in Update, so Clear hides renderers at most once between two Update calls of this
	/// component, even when several managers call it.
	/// </summary>
	private bool canClear = true;

	/// <summary>
	/// Last screen size seen by UpdateCam; starting at zero makes the first call with a real screen
	/// compute the scales.
	/// </summary>
	private Vector2 screenSize = Vector2.zero;
	/// <summary>
	/// Mesh renderers under the UI root, inactive ones included; each Create refreshes it, and
	/// Clear disables every entry.
	/// </summary>
	public Component[] renders = new Component[]{};
	
	public  int UILayer {
		get {

			if(ui_layer == -1) {
				ui_layer = LayerMask.NameToLayer("UIClass");
			}

			return ui_layer;
		}
	}
	
	/// <summary>
	/// Created on first access as "UI_Controller" under the root; Unity's overloaded null check
	/// treats a destroyed instance as missing, so a new one is made then.
	/// </summary>
	public static UIController Instance
	{
		get {

			if (instance == null)
			{
				GameObject oUT_Instance = new GameObject("UI_Controller");
				oUT_Instance.transform.parent = UIRoot.transform;
				oUT_Instance.AddComponent(typeof(UIController));
				instance = oUT_Instance.GetComponent<UIController>();
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// Every UI object, the controller and the camera are parented under this root.
	/// </summary>
	public static GameObject UIRoot
	{
		get
		{
			if (ui_root == null)
			{
				ui_root = new GameObject("UTSystem_Panel");
			}
			return ui_root;
		}
	}

	/// <summary>
	/// Built on first access: orthographic size 1 makes the view 2 world units high, clearing only
	/// depth at depth 10 draws it over other cameras, and the culling mask keeps only UIClass.
	/// </summary>
	public static Camera UICamera
	{
		get
		{
			if (ui_camera == null)
			{
				GameObject oUTCamera = new GameObject("UISystem_Camera");

				// Takes the MainCamera tag only when no other object carries it.
				if(!GameObject.FindGameObjectWithTag("MainCamera")) {
					oUTCamera.tag = "MainCamera";
				}
				oUTCamera.AddComponent(typeof(Camera));
				oUTCamera.GetComponent<Camera>().renderingPath = RenderingPath.VertexLit;
				oUTCamera.GetComponent<Camera>().orthographic = true;
				oUTCamera.GetComponent<Camera>().orthographicSize = 1f;
				oUTCamera.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("UIClass");
				oUTCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
				oUTCamera.GetComponent<Camera>().depth = 10f;
				oUTCamera.transform.parent = UIRoot.transform;
				oUTCamera.transform.position = new Vector3(0f,0f, -10);

				// The camera sits at z -10, so points at depth 10 lie on the z = 0 plane. Screen
				// point (0,0) is the bottom left in Unity, but only distances between these points
				// are used.
				Vector3 topleft = oUTCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f,0f,10f));
				Vector3 topright = oUTCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width,0f,10f));
				Vector3 bottomleft = oUTCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f,Screen.height,10f));
				Vector3 bottomright = oUTCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height,10f));

				// World units per pixel. Example: on a 1024x768 screen the view is 2 units high
				// and about 2.667 wide, so both scales are 2/768, about 0.0026.
				UIController.UIObject.pixel_scale_x = Vector3.Distance(topleft,topright)/Screen.width;
				UIController.UIObject.pixel_scale_y = Vector3.Distance(topleft,bottomleft)/Screen.height;

				UIController.UITextObject.pixel_scale_x = UIController.UIObject.pixel_scale_x;
				UIController.UITextObject.pixel_scale_y = UIController.UIObject.pixel_scale_y;

				// Editor-only gizmo markers at the four corners of the view, parented to the
				// camera.
				GameObject b1 = new GameObject("Point00");
				GameObject b2 = new GameObject("Point10");
				GameObject b3 = new GameObject("Point01");
				GameObject b4 = new GameObject("Point11");

				b1.AddComponent(typeof(DrawBondaries));
				b2.AddComponent(typeof(DrawBondaries));
				b3.AddComponent(typeof(DrawBondaries));
				b4.AddComponent(typeof(DrawBondaries));

				b1.transform.position = topleft;
				b2.transform.position = topright;
				b3.transform.position = bottomleft;
				b4.transform.position = bottomright;

				b1.transform.parent = oUTCamera.transform;
				b2.transform.parent = oUTCamera.transform;
				b3.transform.parent = oUTCamera.transform;
				b4.transform.parent = oUTCamera.transform;

				ui_camera = oUTCamera.GetComponent<Camera>();
			}
			return ui_camera;
		}
	}

	public void UpdateCam()
	{
		// Culling masks are rewritten only when the camera count changes. The & 31 keeps the shift
		// in range; if UIClass is missing, -1 & 31 clears layer 31.
		if(Camera.allCameras.Length != cameraCount) {
			foreach(Camera cam in Camera.allCameras) {
				// The UI camera is recognised by name only, so any camera with this name keeps the
				// UI layer.
				if(!string.Equals(cam.name,"UISystem_Camera")) {
					cam.cullingMask &= ~(1 << (LayerMask.NameToLayer("UIClass") & 31));
				}
			}
			cameraCount = Camera.allCameras.Length;
		}

		// Reading UICamera here creates the camera if it does not exist yet, before the scales are
		// recomputed.
		if(screenSize.x != Screen.width || screenSize.y != Screen.height) {
			screenSize.x = Screen.width;
			screenSize.y = Screen.height;
				
			Vector3 topleft = UIController.UICamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f,0f,10f));
			Vector3 topright = UIController.UICamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width,0f,10f));
			Vector3 bottomleft = UIController.UICamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f,Screen.height,10f));
				
			UIController.UIObject.pixel_scale_x = Vector3.Distance(topleft,topright)/Screen.width;
			UIController.UIObject.pixel_scale_y = Vector3.Distance(topleft,bottomleft)/Screen.height;
				
			UIController.UITextObject.pixel_scale_x = UIController.UIObject.pixel_scale_x;
			UIController.UITextObject.pixel_scale_y = UIController.UIObject.pixel_scale_y;

		}
			
	}

	public void UpdateRenderList() {
		renders = UIRoot.GetComponentsInChildren(typeof(MeshRenderer),true);
	}

	void Update() {
		canClear = true;
	}

	/// <summary>
	/// Elements that draw this frame turn their own renderers back on after this call, as the 3D
	/// box and joystick do. The cast holds because the list is built from MeshRenderer.
	/// </summary>
	public void Clear() {

		if(!canClear) {
			return;
		}
		canClear = false;

		MeshRenderer r;

		foreach(Component c in renders) {
			r = (MeshRenderer)c;
			r.enabled = false;
		}
	}

	/// <summary>
	/// Frees assets left unreferenced after each scene load.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		Resources.UnloadUnusedAssets();
	}

	/* Gera os Atlas de forma automatica antes de renderizar um GUIManager */
	public void GenerateAtlas(GUIManager guiManager)
	{
		/* Obtem os UIAutoObjects criados anteriormente */
		List<UIAutoBase> uiObjects = new List<UIAutoBase>();
		// Every public field whose type is UIAutoBase or derived gets its field name as ui_name,
		// which the atlas later uses for lookup; a field left null throws at that assignment.
		FieldInfo[] fi = guiManager.GetType().GetFields();
		foreach(FieldInfo f in fi) {
			if(typeof(UIAutoBase).IsAssignableFrom(f.FieldType)) {
				(f.GetValue(guiManager) as UIAutoBase).ui_name = f.Name;
				uiObjects.Add(f.GetValue(guiManager) as UIAutoBase);
			}
		}


		/* Obtem as texturas referentes a cada UIAutoObject */
		List<Texture2D> texturas = new List<Texture2D>();
		foreach(UIAutoBase uiobject in uiObjects) {
			// Objects that return null add no textures.
			Texture2D[] uitextures = uiobject.getTextures();

			if(null != uitextures) {
				texturas.AddRange(uitextures);
			}
		}


		/* Calcula o tamanho aproximado do atlas e calcula a quantidade de atlas necessarios */

		/* Ordena as texturas pelo tamanho */
		int quadrado = 0;
		// Selection-style sort: after each inner loop position i holds the largest remaining
		// texture by pixel area, so the list ends in descending order, while quadrado sums the
		// total area.
		int ta = 0;
		int tb = 0;
		for(int i=0;i<texturas.Count;i++) {
			for(int j=i+1;j<texturas.Count;j++) {
				ta = (texturas[i].width*texturas[i].height);
				tb = (texturas[j].width*texturas[j].height);
				if(tb > ta) {
					Texture2D swap = texturas[i];
					texturas[i] = texturas[j];
					texturas[j] = swap;
				}
			}
			quadrado += texturas[i].width*texturas[i].height;
		}

		List<List<Texture2D>> total_atlas = new List<List<Texture2D>>();
		// One group for each 2048x2048 area started. Example: 5,000,000 pixels give two groups,
		// since subtracting 4,194,304 leaves 805,696. With no textures there are no groups and the
		// deal below does not run.
		while(quadrado > 0) {
			total_atlas.Add(new List<Texture2D>());
			quadrado -= (2048*2048);
		}

		// Deals the textures round-robin, largest first, so groups get similar mixes. With two
		// groups and textures A, B, C, D, group 0 gets A and C, and group 1 gets B and D.
		int i1 = 0;
		for(int i0=0;i0<texturas.Count;) {

			total_atlas[i1].Add(texturas[i0]);
			i0+=1;
			if(++i1>=total_atlas.Count) {
				i1=0;
			}

		}
			
		// Each group is passed to a new AtlasBuffer, then its source textures are unloaded with
		// Resources.UnloadAsset.
		foreach(List<Texture2D> group in total_atlas )
		{
			new AtlasBuffer(group);
			foreach(Texture2D t in group){
				Resources.UnloadAsset(t);
			}
		}
		total_atlas.Clear();
	}
	
	/// <summary>
	/// Packs all textures into a single AtlasBuffer, with no sorting, no grouping, no unloading and
	/// no ui_name assignment.
	/// </summary>
	public void GenerateAtlas(List<UIAutoBase> uiObjects)
	{
		/* Obtem as texturas referentes a cada UIAutoObject */
		List<Texture2D> texturas = new List<Texture2D>();
		foreach(UIAutoBase uiobject in uiObjects) {
			Texture2D[] uitextures = uiobject.getTextures();
			if(null != uitextures) {
				texturas.AddRange(uitextures);
			}

		}

		new AtlasBuffer(texturas);
	}
	
	public class UI3DObject
	{
		[HideInInspector]
		public GameObject ui_object;

        /// <summary>
        /// Does nothing without a prefab. The copy goes on UIClass with shadows off under the root,
        /// and the refreshed render list lets Clear hide it too. The prefab root needs a
        /// MeshRenderer, or the shadow lines throw.
        /// </summary>
        public void Create(GameObject Element3D) {
            if (!Element3D) {
                return;
            }

            GameObject oObject = Instantiate(Element3D) as GameObject;

            oObject.layer = LayerMask.NameToLayer("UIClass"); //Define o Layer da UIClass ao GameObject
            oObject.GetComponent<MeshRenderer>().castShadows = false;
            oObject.GetComponent<MeshRenderer>().receiveShadows = false;
            oObject.transform.parent = UIController.UIRoot.transform; // Define o pai do GameObject como o UI_Root.

            ui_object = oObject;

            UIController.Instance.UpdateRenderList();
		}

        public void UpdateObject(Vector2 position, Vector3 scale, UIBase.Layer layer) {
            if (!ui_object) {
                return;
            }

            // x starts from -Screen.width/2, y is flipped because pixel y grows downward, and z =
            // -layer puts higher layers nearer the camera. Example on 1024x768: position (0, 0)
            // maps to about (-1.333, 1.0), the top left of the view.
            ui_object.transform.position = new Vector3((-Screen.width/2 + position.x) * UIController.UIObject.pixel_scale_x, (Screen.height / 2 - position.y) * UIController.UIObject.pixel_scale_y, -(int)layer);
            ui_object.transform.localScale = scale;
		}
    }
	
	public class UIObject
	{
		/// <summary>
		/// Shared by every sprite quad; set by UICamera and UpdateCam.
		/// </summary>
		public static float pixel_scale_x;
		public static float pixel_scale_y;
		
		[HideInInspector]
		public string Sprite_Name;
		
		[HideInInspector]
		public GameObject ui_object;
		
		[HideInInspector]
		public Rect ui_atlasrect;

		[HideInInspector]
		public float ui_inversescale;

		[HideInInspector]
		public bool ui_rotated;

		protected string last_ui;
		protected string last_atlas;
		protected string last_material;
		protected Rect last_grect;

		/// <summary>
		/// Named after the element; its mesh is built later, in UpdateRect.
		/// </summary>
		public void Create(string ui_name)
		{
			GameObject oObject = new GameObject(ui_name); // Cria um GameObject
			oObject.layer = UIController.Instance.UILayer; //Define o Layer da UIClass ao GameObject
			oObject.AddComponent(typeof(MeshFilter));
			oObject.AddComponent(typeof(MeshRenderer));
			oObject.GetComponent<MeshRenderer>().castShadows = false;
			oObject.GetComponent<MeshRenderer>().receiveShadows = false;
			oObject.transform.parent = UIController.UIRoot.transform; // Define o pai do GameObject como o UI_Root.
			ui_object = oObject;

			UIController.Instance.UpdateRenderList();
		}
		
		/// <summary>
		/// Looks up the buffer by element name. When it is found, the shared material and inverse
		/// scale are applied, the atlas rect is copied if present, and the call returns true even
		/// when the rect is missing, keeping the old rect. Otherwise it returns false, logging only
		/// for an active object with no material.
		/// </summary>
		public bool UpdateAtlas(string ui_name)
		{
			AtlasBuffer buffer = UIAtlasBuffer.Instance.GetBuffer(ui_name) as AtlasBuffer;
			if (buffer != null) 
			{
				UpdateMaterial(buffer);
				ui_inversescale = buffer.inverse_scale;
				Rect? atlasRect = buffer.getRect(ui_name);
				if(atlasRect.HasValue){
					this.ui_atlasrect = atlasRect.Value;
				}else{
					Debug.Log(ui_object.name + " | Atlas Rect not found. Possibly caused because specified Texture is not in the atlas");
				}
				return true;
			}else if(null != this.ui_object && this.ui_object.activeSelf && null == this.ui_object.renderer.sharedMaterial){
				Debug.Log(ui_object.name + " |AtlasBuffer not found. Possibly caused by lack of assigned texture.");
			}
			return false;
		}

		/// <summary>
		/// With a texture, loads GUITextureMaterial only when the renderer has no material, then
		/// returns true. Reading .material gives the renderer its own material copy. A null texture
		/// returns false.
		/// </summary>
		public bool FallBack(Texture2D texture) {
			if(texture != null) {
				if(ui_object.GetComponent<MeshRenderer>().material == null) {
					ui_object.GetComponent<MeshRenderer>().material = (Material)Resources.Load("GUITextureMaterial", typeof(Material));
					ui_object.GetComponent<MeshRenderer>().material.mainTexture = texture;
				}
				return true;
			}
			return false;
		}
		
		public void UpdateMaterial(AtlasBuffer buffer)
		{
			ui_object.renderer.sharedMaterial = buffer.getSharedMaterial();
		}
		
		/// <summary>
		/// Skipped until a material with a texture is assigned. The quad is built once, and the UVs
		/// are rewritten on every call.
		/// </summary>
		public void UpdateRect(Rect grect, UIBase.Layer layer)
		{
			if(!ui_object) {
				return;
			}

            Transform ui_transform = ui_object.GetComponent<Transform>();

            if(ui_object.GetComponent<MeshRenderer>().sharedMaterial && ui_object.GetComponent<MeshRenderer>().sharedMaterial.mainTexture && ui_transform) {
                Mesh ui_mesh = ui_object.GetComponent<MeshFilter>().mesh;

                // The mesh name marks a quad that is already built, so the geometry is set only
                // the first time.
                if (!string.Equals(ui_mesh.name, "UT_Panel")) {
                    ui_mesh.name = "UT_Panel";

                    // Unit quad centred on the origin, so UpdateTransform's localScale sets its
                    // world size directly.
                    Vector3[] vertices = new Vector3[] 
                {
                    new Vector3(-0.5f,-0.5f,0),
                    new Vector3( 0.5f,-0.5f,0),
                    new Vector3(-0.5f, 0.5f,0),
                    new Vector3( 0.5f, 0.5f,0)
                };
                    Vector3[] normals = new Vector3[] 
                {
                    new Vector3(0f,0f,-1f),
                    new Vector3(0f,0f,-1f),
                    new Vector3(0f,0f,-1f),
                    new Vector3(0f,0f,-1f)
                };
                    // Both triangles wind clockwise as seen from the camera on -z, which Unity
                    // renders as front faces.
                    int[] triangles = new int[] { 2,1,0, 
                                                1,2,3  };

                    ui_mesh.vertices = vertices;
                    ui_mesh.normals = normals;
                    ui_mesh.triangles = triangles;

                    Color32[] colors32 = new Color32[4];
                    colors32[0] = new Color32(255,255,255,255);
                    colors32[1] = new Color32(255,255,255,255);
                    colors32[2] = new Color32(255,255,255,255);
                    colors32[3] = new Color32(255,255,255,255);
                    ui_mesh.colors32 = colors32;
                }

                // UV corners follow the vertex order: bottom-left, bottom-right, top-left,
                // top-right. Example: atlas rect (0.5, 0, 0.25, 0.5) gives (0.5, 0), (0.75, 0),
                // (0.5, 0.5), (0.75, 0.5).
                Vector2[] UVs = new Vector2[] 
                { 
                   new Vector2(ui_atlasrect.x                      , ui_atlasrect.y),
                   new Vector2(ui_atlasrect.x + ui_atlasrect.width , ui_atlasrect.y),
                   new Vector2(ui_atlasrect.x                      , ui_atlasrect.y + ui_atlasrect.height),
                   new Vector2(ui_atlasrect.x + ui_atlasrect.width , ui_atlasrect.y + ui_atlasrect.height)
                };

                ui_mesh.uv = UVs;
            }
		}

		public void UpdateTransform(Rect grect, Vector3 rotation, UIBase.Layer layer)
		{
			//Calculo do (-Screen.Width/2 + grect.x + grect.width/2f) significa: O canto esquerdo da tela é -Width/2 então adicionamos a posição do objeto (topleft) +grect.width/2f para centralizar no pixel central do objeto. Multiplicamos o resultado disso pela escala de cada pixel sendo assim igual (x ,y em pixels) sendo x = (-Width/2 + grect.x + grect.width/2f), y = (Height/2 - grect.y - grect.height/2f)
			ui_object.transform.position = new Vector3((-Screen.width/2 + grect.x + grect.width/2f)*pixel_scale_x, (Screen.height/2 - grect.y - grect.height/2f)*pixel_scale_y, -(int)layer);
			
			// Pixel size times pixel scale gives world size; 100x50 pixels at 2/768 makes about
			// 0.26 by 0.13 units.
			ui_object.transform.localScale = new Vector3(grect.width*pixel_scale_x,grect.height*pixel_scale_y, 1);
			ui_object.transform.eulerAngles = rotation;
		}
	}
	
	public class UITextObject
	{
		public static float pixel_scale_x;
		public static float pixel_scale_y;

		[HideInInspector]
		public string Sprite_Name;
		
		[HideInInspector]
		public GameObject ui_object;

		protected Vector2 resize = Vector2.zero;

		/// <summary>
		/// The text is centred on its anchor with font size 40. Unlike the other Create methods,
		/// this one does not refresh the render list itself.
		/// </summary>
		public void Create(string ui_name)
		{
			GameObject oObject = new GameObject("TEXT"); // Cria um GameObject
			oObject.layer = LayerMask.NameToLayer("UIClass"); //Define o Layer da UIClass ao GameObject
			MeshRenderer mr = oObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			mr.castShadows = false;
			mr.receiveShadows = false;
			TextMesh tm = oObject.AddComponent<TextMesh>();
			tm.characterSize = 1f;
			tm.fontSize = 40;
			tm.anchor = TextAnchor.MiddleCenter;
			oObject.transform.parent = UIController.UIRoot.transform; // Define o pai do GameObject como o UI_Root.
			ui_object = oObject;
		}

		/// <summary>
		/// Computed only while resize is still zero: 0.5 over each half extent scales the current
		/// text to 1 unit. Empty text with zero extents gives infinite factors.
		/// </summary>
		public void UpdateResize () {
			if(this.resize == Vector2.zero) {
				Bounds bounds = ui_object.GetComponent<MeshRenderer>().bounds;
				this.resize = new Vector2(0.5f/bounds.extents.x,  0.5f/bounds.extents.y);
			}
		}

		/// <summary>
		/// grect is a single pixel point, which becomes the text's centre under the MiddleCenter
		/// anchor; the scale is fixed at 0.01.
		/// </summary>
		public void UpdateTransform(Vector2 grect, Vector3 rotation, UIBase.Layer layer)
		{
			ui_object.transform.position = new Vector3((-Screen.width/2 + grect.x)*pixel_scale_x, (Screen.height/2 - grect.y)*pixel_scale_y, -(int)layer);
			ui_object.transform.localScale = new Vector3(0.01f,0.01f, 0.01f);
			ui_object.transform.eulerAngles = rotation;
		}
	}
}
