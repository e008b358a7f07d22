/*
 * Base for pooled level objects; subclasses override Activate and Deactivate to move between the
 * play area and gamepool.
 */
using UnityEngine;

public class GameElement : MonoBehaviour
{
    protected Vector3 gamepool = new Vector3(-120f,0f,0f);
    public bool isActive;

    public virtual void Activate(Vector3 position)
    {
    }

    public virtual void SetSpeed(float speed)
    {
    }

    public virtual void Deactivate()
    {
    }

    public virtual void CallDestroy()
    {
    }
}
