using UnityEngine;

/// <summary>
/// Hides the assigned notice object when its button handler runs.
/// </summary>
public class Close_notice : MonoBehaviour {
    public GameObject notice_object;
	public void close() {
        notice_object.SetActive(false);
    }
}
