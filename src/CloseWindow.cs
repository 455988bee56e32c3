/// <summary>
/// Deactivates the assigned window and modal dialog, with every child object, whenever OnClick
/// runs.
/// </summary>
[System.Serializable]
public class CloseWindow : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject window;
	public UnityEngine.GameObject modalDialog;

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void OnClick () {
		// An unassigned field makes this call fail.
		window.SetActiveRecursively(false);
		modalDialog.SetActiveRecursively(false);
	}

	public virtual void Main () {
	}
}
