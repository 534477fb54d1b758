using UnityEngine;

/// <summary>
/// Receives UIController's "swapGun": switches which of the two guns is active.
/// </summary>
public class WeaponManager : MonoBehaviour
{
	public GameObject machineGun;
	public GameObject grenadeLauncher;

	void swapGun()
	{
		bool machineGunActive = machineGun.activeSelf;
		machineGun.SetActive(!machineGunActive);
		grenadeLauncher.SetActive(machineGunActive);
	}
}
