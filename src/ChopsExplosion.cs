/*
 * Removes the explosion object from the scene once chopsExplosionCompleted runs.
 */
using UnityEngine;

public class ChopsExplosion : MonoBehaviour
{
	private void chopsExplosionCompleted()
	{
		Destroy(gameObject);
	}
}
