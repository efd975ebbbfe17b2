/*
 * Keeps one pending action: pushing a new action first pops and invokes the one stored before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class EasyAnimateManager
{
    static Stack<Action> panels = new Stack<Action>();

    public static void Push(Action panel)
    {
        if (panels.Count > 0)
            panels.Pop().Invoke();
        panels.Push(panel);
    }
}
