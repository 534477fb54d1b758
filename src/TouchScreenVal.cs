using UnityEngine;

/// <summary>
/// An on-screen control: an area, in the touches' screen coordinates, and the image drawn there.
/// Each reading is zero while no touch is in the area.
/// </summary>
[System.Serializable]
public class TouchScreenVal
{
	public Rect area;
	public Texture2D image;

	public bool OnTouchPress()
	{
		return TouchIndex() >= 0;
	}

	// The touch's offset from the area's centre.
	// inPixels: true gives screen pixels, false scales by half the area to -1..1.
	public Vector2 OnTouchDirection(bool inPixels)
	{
		int i = TouchIndex();
		return i < 0 ? Vector2.zero : Scale(Input.GetTouch(i).position - area.center, inPixels);
	}

	// The touch's movement since the last frame, read as OnTouchDirection reads inPixels.
	public Vector2 OnDragDirection(bool inPixels)
	{
		int i = TouchIndex();
		return i < 0 ? Vector2.zero : Scale(Input.GetTouch(i).deltaPosition, inPixels);
	}

	public void Draw()
	{
		GUI.DrawTexture(area, image);
	}

	private Vector2 Scale(Vector2 v, bool inPixels)
	{
		return inPixels ? v : new Vector2(v.x * 2 / area.width, v.y * 2 / area.height);
	}

	private int TouchIndex()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (area.Contains(Input.GetTouch(i).position)) return i;
		}
		return -1;
	}
}
