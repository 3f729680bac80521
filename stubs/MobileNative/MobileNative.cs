// Stand-in for the MobileNative plug-in (device dialogs and share sheet): an alert prints itself
// and stays open until the host answers one of its buttons.
using System;
using System.Linq;
using UnityEngine;

public static class MobileNative
{
    private static Action[] alertActions = new Action[0];

    static MobileNative()
    {
        StandIn.Engine.Resetting += Close;
    }

    // Not Unity API: the labels of the open alert's buttons, empty when none is open.
    public static string[] AlertButtons { get; private set; } = new string[0];

    // Not Unity API: whether an alert waits for an answer.
    public static bool IsAlertOpen => AlertButtons.Length > 0;

    public static void Alert(string title, string message, string button1, Action action1 = null, string button2 = null,
        Action action2 = null, string button3 = null, Action action3 = null)
    {
        var buttons = new[] { (button1, action1), (button2, action2), (button3, action3) }
            .Where(b => b.Item1 != null).ToArray();
        AlertButtons = buttons.Select(b => b.Item1).ToArray();
        alertActions = buttons.Select(b => b.Item2).ToArray();
        Debug.Log("[MobileNative] Alert: " + title + " | " + message + " | "
            + string.Join(" | ", AlertButtons.Select(b => "[" + b + "]")));
    }

    // Not Unity API: presses the open alert's button with that label (closing the alert, then
    // running its action); false when there is no such button.
    public static bool Answer(string label)
    {
        int index = Array.IndexOf(AlertButtons, label);
        if (index < 0)
        {
            return false;
        }
        Action action = alertActions[index];
        Close();
        Debug.Log("[MobileNative] Alert answered: " + label);
        action?.Invoke();
        return true;
    }

    private static void Close()
    {
        AlertButtons = new string[0];
        alertActions = new Action[0];
    }

    public static void ShareMessage(string message) => Debug.Log("[MobileNative] Share: " + message);

    public static void ShowLoading() => Debug.Log("[MobileNative] Loading shown");

    public static void HideLoading() => Debug.Log("[MobileNative] Loading hidden");
}
