using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {
	
	protected List<UIBase> UTObjects;
	
	public bool perFrameRecalculation = true;
	public int virtualScreenWidth = 1024;
	public int virtualScreenHeight = 768;

	/* Controla as chamadas para iniciar os Processos do GUIManager */
	public virtual void Start()
	{
		/* Faz o controle dos UTObjects que forem criados*/
		UTObjects = new List<UIBase>();
		// Reflection collects every public field whose type is UIBase or derived, and names each
		// object after its field.
		FieldInfo[] fi = this.GetType().GetFields();
		 
		foreach(FieldInfo f in fi)	
		{
			if(typeof(UIBase).IsAssignableFrom(f.FieldType))
			{
				UIBase myObject = f.GetValue(this) as UIBase;
				UTObjects.Add(myObject);
				myObject.ui_name = f.Name;
			}
		}
		

		// The UI camera and pixel scales must exist before atlas building and rect calculation
		// read them.
		UIController.Instance.UpdateCam();

		GenerateAtlas();
		CalculateRects();
		UIController.Instance.UpdateRenderList();

		// Releases textures unloaded during atlas building, then forces one collection after
		// setup.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
	}

	//Calculate Relative Positions of Layouts
	protected void CalculateRects()
	{
		UIBase.bwidth = virtualScreenWidth;
		UIBase.bheight = virtualScreenHeight;
		
		foreach(UIBase u in UTObjects) {
			u.Calcule();
		}
		return;
	}

	//Generates the Atlas from the textures passed on the inspector
	protected void GenerateAtlas()
	{
		UIController.Instance.GenerateAtlas(this);
	}

	/* Controla as chamadas de recalculamento e posicionamento dos elementos da GUI */
	public virtual void Update () {

		foreach(UIBase u in UTObjects) {
			u.updateTweens();
		}
		if(perFrameRecalculation)
			CalculateRects();
		// Hides all UI renderers once per frame; elements whose Draw runs afterwards turn their
		// own renderer back on.
		UIController.Instance.Clear();
		UIController.Instance.UpdateCam();
	}
}
