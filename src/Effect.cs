using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so this component adds no behaviour.
/// </summary>
public class Effect : MonoBehaviour
{
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
