/*
 * Handles one road segment that is reused. Activate places it, shows its mesh and asks
 * LevelManager for a coin at each StaticPowerUps point. The segment hides itself and parks at x =
 * -150 once far enough behind the player, or at GAMEOVER.
 */
using UnityEngine;

public class RoadElement : MonoBehaviour
{
    public bool isActive;
    public MeshRenderer mesh;
    public float road_space_constant;
    public Transform[] StaticPowerUps;

    public void Activate(Vector3 position)
    {
        transform.localPosition = position;
        isActive = true;
        mesh.enabled = true;
        foreach (Transform t in StaticPowerUps)
        { 
            // Uses each marker's world position, so the coins follow wherever this segment was
            // just placed.
            LevelManager.Instance.CreateCoin(t.position);
        }
    }

    private void Update()
    {
        if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
        {
            if (isActive)
            {
                // Unlike GameElement subclasses, this uses RoadController.disablerPoint and adds
                // it to the segment's own z.
                if (transform.position.z + RoadController.disablerPoint < Player.Instance.transform.position.z)
                {
                    Deactivate();
                }
            }
        }
        else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
        {
            Deactivate();
        }
    }

    public void Deactivate()
    {
        transform.position = new Vector3(-150f, 0, 0);
        isActive = false;
        mesh.enabled = false;
    }
}
