using UnityEngine;

/// <summary>
/// Receives FPSInputController's fire messages on "MP5KA4" and "RPG". Each shot casts a ray forward
/// from the player's view.
/// </summary>
public class Weapon : MonoBehaviour
{
	public float blastRadius = 6f;

	// The machine gun kills the enemy it hits.
	void machineGunFire()
	{
		RaycastHit hit;
		if (Shoot(out hit) && hit.transform.gameObject.tag == "Enemy")
		{
			hit.transform.gameObject.SetActive(false);
			GameObject.Find("GameManager").SendMessage("TotalKill", 1);
		}
	}

	// The grenade launcher kills every enemy within blastRadius of the point it hits.
	void grenadeLauncherFIre()
	{
		RaycastHit hit;
		if (!Shoot(out hit))
			return;
		int kills = 0;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			if (Vector3.Distance(enemy.transform.position, hit.point) <= blastRadius)
			{
				enemy.SetActive(false);
				kills++;
			}
		}
		if (kills > 0)
		{
			GameObject.Find("GameManager").SendMessage("TotalKill", kills);
		}
	}

	bool Shoot(out RaycastHit hit)
	{
		Transform view = GameObject.FindWithTag("Player").transform;
		return Physics.Raycast(view.position, view.forward, out hit);
	}
}
