using UnityEngine;

public class BackgroundSizeScript : MonoBehaviour
{
	// The pitch is a grid of cells; column 0, row 0 is the cell at this object's position.
	public float cellWidth = 2f;
	public float cellHeight = 2f;

	public Vector2 GetPosition (int column, int row)
	{
		return new Vector2 (transform.position.x + column * cellWidth, transform.position.y + row * cellHeight);
	}
}
