// Stand-in for NGUI's widgets: the sprite name, tint and text that the host shows.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
	public string text;
}
