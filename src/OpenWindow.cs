/// <summary>
/// Reactivates the assigned window and modal dialog when OnClick runs, undoing CloseWindow.
/// </summary>
[System.Serializable]
public class OpenWindow : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject window;
	public UnityEngine.GameObject modalDialog;

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void OnClick () {
		// The recursive call also reactivates children that were switched off on their own.
		window.SetActiveRecursively(true);
		modalDialog.SetActiveRecursively(true);
	}

	public virtual void Main () {
	}
}
