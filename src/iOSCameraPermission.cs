/*
 * A static permission check that takes an object name and a callback name; its body is empty.
 */
using UnityEngine;

public static class iOSCameraPermission {
    public static void VerifyPermission(string gameObjectName, string callbackName) {}
}
