using UnityEngine;

/// <summary>
/// An enemy's fire: while its object is active and the player is within range, it hurts the player
/// through GameManager.CalculatePlayerHealth once every fireRate seconds of game time.
/// </summary>
public class EnemyFire : MonoBehaviour
{
	public float range = 10f;
	public float damage = 10f;
	public float fireRate = 2f;
	private float next;

	void Update()
	{
		next -= Time.deltaTime;
		if (next <= 0 && Vector3.Distance(transform.position, GameObject.FindWithTag("Player").transform.position) <= range)
		{
			next = fireRate;
			GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", damage);
		}
	}
}
