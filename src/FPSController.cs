using UnityEngine;

/// <summary>
/// Turns and walks the player for FPSInputController: Aim turns it about y by x and tilts the view
/// by y, Move walks along its heading (the turn about y).
/// </summary>
public class FPSController : MonoBehaviour
{
	public float speed = 5f;
	private float turn;
	private float tilt;

	public void Aim(Vector2 delta)
	{
		turn += delta.x;
		tilt += delta.y;
		transform.rotation = Quaternion.Euler(tilt, turn, 0);
	}

	public void Move(Vector3 direction)
	{
		transform.position += Quaternion.Euler(0, turn, 0) * direction * speed * Time.deltaTime;
	}
}
