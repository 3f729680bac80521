using System.Collections;
using UnityEngine;

/// <summary>
/// A command whose work runs as a coroutine; StartExecute is what listeners register.
/// </summary>
public abstract class CoroutineCommand : MonoBehaviour
{
    public void StartExecute()
    {
        StartCoroutine(Execute());
    }

    protected abstract IEnumerator Execute();
}
