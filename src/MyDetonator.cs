using UnityEngine;

/// <summary>
/// Explodes an object: makeExplosion puts an explosion at explosionposition.
/// </summary>
public class MyDetonator : MonoBehaviour
{
	public Vector3 explosionposition;

	public void makeExplosion()
	{
		Instantiate(Resources.Load("particles/Explosion/Explosion"), explosionposition, transform.rotation);
	}
}
