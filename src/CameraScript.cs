using UnityEngine;

/// <summary>
/// Keeps the piece in view: every move carries the piece and the tiles 0.4 along x or z, so the
/// camera keeps the x and z offset that it had from the piece at Start. Its own height stays.
/// </summary>
public class CameraScript : MonoBehaviour
{
    public Transform piramid;

    float offsetX;
    float offsetZ;
    bool gameOver = false;

    void Start()
    {
        offsetX = transform.position.x - piramid.position.x;
        offsetZ = transform.position.z - piramid.position.z;
    }

    void Update()
    {
        if (!gameOver)
            transform.position = new Vector3(piramid.position.x + offsetX, transform.position.y, piramid.position.z + offsetZ);
    }

    /// <summary>
    /// True stops the following; the game-over screen calls it.
    /// </summary>
    public void SetGameOver(bool value)
    {
        gameOver = value;
    }
}
