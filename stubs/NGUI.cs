// Stand-in for the NGUI widget kit: labels, sprites and panels keep their state and print what
// changes on screen; NGUITools.SetActive shows or hides a widget.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string shown = "";
	public string text
	{
		get => shown;
		set { if (value != shown) Engine.Say($"[label] {name}: {value}"); shown = value; }
	}
	internal override string State => "label " + shown;
}

public class UISprite : MonoBehaviour
{
	string sprite = "";
	public Color color = Color.white;
	public int width = 48, height = 48;
	public string spriteName
	{
		get => sprite;
		set { if (value != sprite) Engine.Say($"[sprite] {name}: {value}"); sprite = value; }
	}
	internal override string State => $"sprite {sprite}, colour {color}, {width}x{height}";
}

public class UIPanel : MonoBehaviour
{
	float visible = 1;
	public Vector2 clipOffset;
	/// <summary>Kept within 0 to 1.</summary>
	public float alpha
	{
		get => visible;
		set { value = Mathf.Clamp01(value); if (value != visible) Engine.Say($"[panel] {name} alpha {value:0.##}"); visible = value; }
	}
	internal override string State => $"panel alpha {visible:0.##}, clip offset {clipOffset}";
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}
