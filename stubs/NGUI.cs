// Replacement for the NGUI widgets (outside code) that the scripts use; nothing is drawn.
using UnityEngine;

public class UICamera : MonoBehaviour {
	// 0 takes no UI input.
	public int eventReceiverMask = -1;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UICenterOnChild : MonoBehaviour {
	public void Recenter() { }
}

public class UIScrollBar : MonoBehaviour {
	public delegate void OnScrollBarChange(UIScrollBar sb);
	public OnScrollBarChange onChange;
	private float value;

	public float scrollValue {
		get => this.value;
		set {
			this.value = Mathf.Clamp01(value);
			this.onChange?.Invoke(this);
		}
	}
}
