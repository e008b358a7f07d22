/*
 * Fades every vertex colour of the element's mesh to one target colour over a set time. The
 * constructor first makes all vertices share one colour: white if the mesh has no colours,
 * otherwise the per-channel average, which becomes the starting colour. Update then writes the
 * same interpolated colour to every vertex until the progress reaches 1.
 */
using UnityEngine;

public sealed class Tween_UniformColor : Tween
{
	private Color32 beginColor;
	private Color32 endColor;
	private float stepRate;
	private float totalStep;
	private Mesh objectMesh;
	public Tween_UniformColor(UIAutoBase targetObject, Color32 targetColor, float tweenTime)
		: base(targetObject)
	{
		// The element's scene object must already exist, so Calcule has to have run before this
		// tween is built.
		objectMesh = targetObject.u_linker.ui_object.GetComponent<MeshFilter>().mesh;
		Color32[] meshcolor = objectMesh.colors32;
		if (meshcolor.Length == 0)
		{
			meshcolor = new Color32[objectMesh.vertices.Length];
			for (int i = 0; i < meshcolor.Length; i++) meshcolor[i] = new Color32(255, 255, 255, 255);
			objectMesh.colors32 = meshcolor;
		}
		else
		{
			// Averages each channel with integer division: two vertices with red 255 and 0 give
			// 127.
			int rr = 0, gg = 0, bb = 0, aa = 0;
			foreach (Color32 color in objectMesh.colors32)
			{
				rr += color.r;
				gg += color.g;
				bb += color.b;
				aa += color.a;
			}
			rr = rr / objectMesh.colors32.Length;
			gg = gg / objectMesh.colors32.Length;
			bb = bb / objectMesh.colors32.Length;
			aa = aa / objectMesh.colors32.Length;
			Color32[] newColors = new Color32[objectMesh.colors32.Length];
			for (int i = 0; i < newColors.Length; i++)
			{
				newColors[i] = new Color32((byte)rr, (byte)gg, (byte)bb, (byte)aa);
			}
			objectMesh.colors32 = newColors;
		}
		// tweenTime 0.5 gives 2 per second; totalStep starts at 0 and is compared with 1 in
		// Update.
		stepRate = (1.0f / tweenTime);
		beginColor = objectMesh.colors32[0];
		endColor = targetColor;
	}
	public override void Update()
	{
		// Unlike Tween_LinearTransform, this Update does not check isActive.
		if (!isCompleted)
		{
			Color32[] newColors = new Color32[objectMesh.colors32.Length];
			for (int i = 0; i < newColors.Length; i++)
			newColors[i] = Color32.Lerp(beginColor, endColor, totalStep);
			objectMesh.colors32 = newColors;
			totalStep += stepRate * Time.deltaTime;
			if (totalStep >= 1.0f) isCompleted = true;
		}
	}
}
