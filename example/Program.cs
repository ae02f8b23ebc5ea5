// Plays the host's part: loads the mod as the loader does, and the Park as the game does, then prints every material slot.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Game;
using MelonLoader;
using RumbleModdingAPI;
using UnityEngine;

string sceneName = args.Length > 0 ? args[0] : "Park";

Assembly modAssembly = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "CharredPark.dll"));
// The assembly-level MelonInfo attribute names the mod class, which is created through its
// parameterless constructor as a loader would.
MelonMod mod = (MelonMod)Activator.CreateInstance(modAssembly.GetCustomAttribute<MelonInfoAttribute>().SystemType);
mod.OnLateInitializeMelon();

ParkMap.Load();
mod.OnSceneWasLoaded(1, sceneName);
// The event is raised only if something subscribed. Three fixed updates let any waiting coroutine
// advance before the late display parts exist, and one more runs after they are added.
Calls.onMapInitialized?.Invoke();
for (int i = 0; i < 3; i++) {
    MelonCoroutines.FixedUpdate();
}
ParkMap.AddLateDisplayParts();
MelonCoroutines.FixedUpdate();

foreach (GameObject root in GameObject.sceneRootObjects) {
    Print(root.transform, root.name);
}

// Walks the tree depth-first and prints each renderer's slots with its shader pointer, so slots
// that share one Shader object show the same number.
static void Print(Transform transform, string path)
{
    MeshRenderer renderer = transform.GetComponent<MeshRenderer>();
    if (renderer != null) {
        Console.WriteLine(path + ": " + string.Join(", ", renderer.materials.Select(material => material.name + " (shader " + material.shader.Pointer + ")")));
    }
    for (int i = 0; i < transform.childCount; i++) {
        Transform child = transform.GetChild(i);
        Print(child, path + "/" + child.gameObject.name);
    }
}
