// Stand-in for 2D Toolkit (global namespace, as in Unity): sprites keep their id, colour, size and text,
// nothing is drawn; UI items raise their events when the host clicks them (SimulateClick) and toggle
// buttons when IsOn changes.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dTiledSprite : MonoBehaviour
{
	public Vector2 dimensions;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	string clip;
	public void Play (string name) => clip = name;
	public void Stop () => clip = null;
	public bool IsPlaying (string name) => clip == name;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	/// <summary>Would rebuild the mesh from text; nothing is drawn here.</summary>
	public void Commit () { }
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>Host side: a click on the item.</summary>
	public void SimulateClick ()
	{
		OnClick?.Invoke();
		OnClickUIItem?.Invoke(this);
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	bool isOn;
	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get => isOn;
		set
		{
			if (isOn == value) return;
			isOn = value;
			OnToggle?.Invoke(this);
		}
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;
	public float Value { get => value; set => this.value = Mathf.Clamp(value, 0, 1); }
}
