// Stand-in for the PermissionGranter plug-in: a desktop has no runtime permission dialog, so a
// request is only logged.
using UnityEngine;

public enum PermissionType
{
    File
}

public class PermissionCheckAgent
{
    public void Request(PermissionType permission) => Debug.Log("[PermissionGranter] Request: " + permission);
}

public static class PermissionGranter
{
    public static PermissionCheckAgent Agent { get; } = new PermissionCheckAgent();
}
