using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so this component does nothing each frame.
/// </summary>
public class SiblingsManager : MonoBehaviour
{
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
