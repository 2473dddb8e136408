/// <summary>
/// A component whose Start and Update do nothing.
/// </summary>
public class Change_Defence_ViewCardPosition : UnityEngine.MonoBehaviour
{
    void Start() {
    }
	
    void Update() {
    }
}
