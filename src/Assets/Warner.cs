/*
 * Shows a short-lived text popup on screen over a world position. It is destroyed after Timed
 * seconds of GAME state, or at once in any other state.
 */
using UnityEngine;

public class Warner : MonoBehaviour {
    public GUIText warner;
    public float fontSize;
    public string valured = ("+000");
    public float Timed = 0.25f;
    private Vector3 pscreen;

	// Use this for initialization
	void Start () {
        // Scales the font to the screen height: if Screen.height is twice UIBase.bheight, a
        // fontSize of 20 becomes 40.
        warner.fontSize = (int)(fontSize * ((float)Screen.height / UIBase.bheight));
	}
	
	// Update is called once per frame
	void Update () {
        if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
        {
            Timed -= Time.deltaTime;
            if (Timed <= 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
	}

    public void SetScreen(Vector3 position,string valured)
    {
        pscreen = Camera.main.WorldToScreenPoint(position);
        // Divides the pixel point by the screen size to get 0–1 fractions, so the GUIText lands
        // over the world position.
        transform.localPosition = new Vector3(pscreen.x / Screen.width, pscreen.y / Screen.height, 2);
        warner.text = valured;
    }
}
