/*
 * Keeps the camera at a fixed z offset from a target set through SetCamera, while leaving its x
 * and y unchanged.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    private static CameraFollow instance;
    private Transform target;
    public float smooth = 1;
    public float distance = -10;

    #region agregar
    public static CameraFollow Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }
    #endregion

	// Update is called once per frame
	void LateUpdate () {
        if (target != null)
        {
            // With the default distance of -10 and a target at z = 50, the camera's z becomes 40.
            transform.localPosition = new Vector3(transform.position.x, transform.position.y, target.position.z + distance);
        }
	}

    public void SetCamera(Transform target)
    {
        this.target = target;
    }
}
