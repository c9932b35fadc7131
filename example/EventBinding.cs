using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene's click binding, as set on a control in the editor: a click calls a public method of a
/// component.
/// </summary>
public class EventBinding : MonoBehaviour
{
    public Component target;
    public string method;

    void OnClick()
    {
        target.GetType().GetMethod(method).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
