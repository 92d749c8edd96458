// Stand-in for the Daikon Forge GUI controls that the scripts use. The host raises a control's
// mouse events with Click, MouseDown and MouseUp; they bubble up to the parents, as in Daikon Forge.
using UnityEngine;

public class dfMouseEventArgs
{
}

public class dfControl : MonoBehaviour
{
	public bool IsVisible = true;

	public void Click()
	{
		Raise("OnClick");
	}

	public void MouseDown()
	{
		Raise("OnMouseDown");
	}

	public void MouseUp()
	{
		Raise("OnMouseUp");
	}

	/// <summary>Calls the event on this control's scripts, then on each parent's; a hidden control takes none.</summary>
	private void Raise(string eventName)
	{
		if (!IsVisible) return;
		dfMouseEventArgs args = new dfMouseEventArgs();
		for (Transform t = transform; t != null; t = t.parent)
			foreach (MonoBehaviour b in t.gameObject.components.FindAll(c => c is MonoBehaviour))
				Host.Call(b, eventName, this, args);
	}
}

public class dfButton : dfControl
{
}

public class dfTextureSprite : dfControl
{
}

public class dfLabel : dfControl
{
	public string Text = string.Empty;
}

public class dfProgressBar : dfControl
{
	private float value;

	/// <summary>Kept within 0..1.</summary>
	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}
}
