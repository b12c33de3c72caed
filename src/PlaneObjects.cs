using UnityEngine;

// Flat plane meshes (a plain quad, and one with a round spot) drawn in a single tint.
public class PlaneMeshObject : MonoBehaviour
{
	public Color color = Color.white;
}

public class PlaneRoundSpotObject : MonoBehaviour
{
	public Color color = Color.white;
}
