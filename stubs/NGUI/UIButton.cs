// Stand-ins for NGUI's UIButton and EventDelegate (global namespace, as NGUI), written for this
// project's scripts and the host's click wiring: a button runs its onClick list when it gets OnClick.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (!enabled) return;
        foreach (EventDelegate d in onClick.ToArray())
            if (d != null) d.Execute();
    }
}

/// <summary>A method of a behaviour, named as the inspector saves it: target + methodName.</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    /// <summary>
    /// Calls target.methodName (public or not, declared on its class or a base class); parameters, if the
    /// method has any, get their default values (false, 0, null). False when there is nothing to call.
    /// </summary>
    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo found = null;
            foreach (MethodInfo m in t.GetMethods(flags))
                if (m.Name == methodName && (found == null || m.GetParameters().Length < found.GetParameters().Length)) found = m;
            if (found == null) continue;
            ParameterInfo[] ps = found.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
        return false;
    }
}
