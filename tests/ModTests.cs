/*
 * Tests the mod against the Park map that the stubs build in code. The constructor runs before
 * each test and clears the static event handler, the waiting coroutines and the scene, so no state
 * carries over between tests. Each test then starts the mod through StartMod, which follows the
 * host's order: create, late init, scene load, then map ready. One test checks named slots against
 * metal, wood or untouched materials. Another adds display parts after start and checks that they
 * turn wood. The last checks that a scene other than Park keeps every slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CharredPark;
using Game;
using MelonLoader;
using RumbleModdingAPI;
using UnityEngine;
using Xunit;

namespace CharredPark.Tests
{
    public class ModTests
    {
        private const string DisplayPath = "Logic/HeinhouserProducts/Parkboard/PrimaryDisplay";

        public ModTests()
        {
            Calls.onMapInitialized = null;
            MelonCoroutines.StopAll();
            ParkMap.Load();
        }

        private static void StartMod(string sceneName)
        {
            // The MelonInfo attribute on the mod's assembly gives the type to create. Looking it
            // up from the main class's assembly needs no file path.
            MelonMod mod = (MelonMod)Activator.CreateInstance(typeof(main).Assembly.GetCustomAttribute<MelonInfoAttribute>().SystemType);
            mod.OnLateInitializeMelon();
            mod.OnSceneWasLoaded(1, sceneName);
            // Task.Run throws if no handler subscribed. A handler that runs longer than ten
            // seconds fails the assert instead of hanging the test run.
            Assert.True(Task.Run(Calls.onMapInitialized).Wait(TimeSpan.FromSeconds(10)), "map ready did not return");
        }

        private static MeshRenderer Renderer(string path)
        {
            return GameObject.Find(path).GetComponent<MeshRenderer>();
        }

        /// <summary>
        /// Yields depth-first, each renderer before those of its children. A transform without a
        /// renderer is passed over, but its children are still visited.
        /// </summary>
        private static IEnumerable<MeshRenderer> AllRenderers(IEnumerable<Transform> transforms)
        {
            foreach (Transform transform in transforms) {
                MeshRenderer renderer = transform.GetComponent<MeshRenderer>();
                if (renderer != null) {
                    yield return renderer;
                }
                foreach (MeshRenderer child in AllRenderers(Enumerable.Range(0, transform.childCount).Select(transform.GetChild))) {
                    yield return child;
                }
            }
        }

        [Fact]
        public void ParkGetsMetalAndWoodOnTheNamedSlots()
        {
            // M is the metal, W the wood, and . the slot's own material.
            var patterns = new Dictionary<string, string> {
                ["Scene/Park/SubStaticGroup/Slide/Slide"] = "MMM.",
                ["Scene/Park/MainStaticGroup/Wood/Plank001"] = "W",
                ["Scene/Park/SubStaticGroup/Station/Platform/Platform"] = "MMW",
                ["Scene/Park/MainStaticGroup/Arenas/Arena3/Arena3Base"] = ".MM",
                ["Scene/Park/MainStaticGroup/Arenas/Arena1/Arena1Part2"] = "..",
                ["Scene/Park/MainStaticGroup/Arenas/Arena1/Arena1Part3"] = "MW",
                ["Logic/ParkToys/BoulderBallHoop1"] = "MMMMW",
                ["Logic/ParkToys/Tetherball0"] = "MMWM",
                ["Logic/ParkToys/MatchCounter/Scoreboard/Digit9"] = "M",
                ["Logic/HeinhouserProducts/Parkboard/Model"] = "WM",
            };
            Material metal = Renderer("Scene/Park/MainStaticGroup/Root/RootBaseMesh005_2").material;
            // Slot 3 of the Slide is the only material ParkMap names Wood. The metal comes from
            // slot 0 of the root mesh.
            Material wood = Renderer("Scene/Park/SubStaticGroup/Slide/Slide").materials[3];
            // Each array is a clone taken before the mod runs, so a "." slot can be compared by
            // reference with the object it held at first.
            var before = patterns.Keys.ToDictionary(path => path, path => Renderer(path).materials);

            StartMod("Park");

            foreach (var (path, pattern) in patterns) {
                Material[] slots = Renderer(path).materials;
                Assert.Equal(pattern.Length, slots.Length);
                for (int i = 0; i < pattern.Length; i++) {
                    // For example, "MMW" on Platform needs metal in slots 0 and 1 and wood in slot
                    // 2. ".MM" on Arena3Base needs slot 0 to still be its own original material.
                    Material expected = pattern[i] == 'M' ? metal : pattern[i] == 'W' ? wood : before[path][i];
                    Assert.True(ReferenceEquals(expected, slots[i]), $"{path} slot {i} holds {slots[i].name}, not {expected.name}");
                }
            }
            // ParkMap gives these two materials different Shader objects, so this passes only once
            // the mod has set one shared shader on both.
            Assert.Equal(metal.shader.Pointer, wood.shader.Pointer);
        }

        [Fact]
        public void LateDisplayPartsBecomeWoodOnceTheGameAddsThem()
        {
            Material wood = Renderer("Scene/Park/SubStaticGroup/Slide/Slide").materials[3];
            StartMod("Park");
            for (int i = 0; i < 3; i++) {
                MelonCoroutines.FixedUpdate();
            }
            // Row0 is still empty here, so the wood checked below can only come from handling that
            // happens after start.
            Assert.Equal(0, GameObject.Find(DisplayPath + "/Row0").transform.childCount);

            ParkMap.AddLateDisplayParts();
            MelonCoroutines.FixedUpdate();

            MeshRenderer[] parts = AllRenderers(new[] { GameObject.Find(DisplayPath).transform }).ToArray();
            // That is four Row0 parts and one Row2 part. Row1 and PrimaryDisplay itself have no
            // renderer.
            Assert.Equal(5, parts.Length);
            // Each late part has a single slot, so material is that slot.
            Assert.All(parts, part => Assert.Same(wood, part.material));
        }

        [Fact]
        public void OtherScenesKeepEveryMaterial()
        {
            Transform[] roots = GameObject.sceneRootObjects.Select(root => root.transform).ToArray();
            // These are cloned arrays that still hold the same Material objects. The assert below
            // compares them element by element, so any slot that is swapped or resized fails.
            List<Material[]> before = AllRenderers(roots).Select(renderer => renderer.materials).ToList();

            StartMod("Gym");
            // One tick lets any coroutine the mod started take a step before the check.
            MelonCoroutines.FixedUpdate();

            Assert.Equal(before, AllRenderers(roots).Select(renderer => renderer.materials).ToList());
        }
    }
}
