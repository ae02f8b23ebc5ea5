/*
 * Recolours the Park map by copying two materials found in the scene onto many other renderers. A
 * scene-load callback records the current scene name, and when the modding API's map-initialized
 * event fires, Loaded starts the ReskinPark coroutine only if that name is "Park". ReskinPark
 * takes a metal material from a base mesh and builds a wood material from the slide. It then walks
 * fixed object paths and child indices, replacing all or selected material slots through the
 * ReskinMeshRenderer helpers. Each helper builds a new array and assigns it back, so slots it does
 * not target keep their materials.
 */
using MelonLoader;
using RumbleModdingAPI;
using UnityEngine;

[assembly: MelonInfo(typeof(CharredPark.main), nameof(CharredPark), "1.0.0", "")]

namespace CharredPark
{
    /// <summary>
    /// MelonLoader entry type; the loader creates it from the MelonInfo attribute above and calls
    /// its overrides.
    /// </summary>
    public class main : MelonMod
    {
        /// <summary>
        /// Name of the most recently loaded scene, shared between OnSceneWasLoaded and Loaded. It
        /// starts as "Loader" so a map event fired before any scene load does not match "Park".
        /// </summary>
        private string currentScene = "Loader";

        /// <summary>
        /// Subscribes once after initialization; Loaded then runs each time the map-initialized
        /// event fires, not only the first time.
        /// </summary>
        public override void OnLateInitializeMelon()
        {
            Calls.onMapInitialized += Loaded;
        }
        /// <summary>
        /// Keeps currentScene up to date so Loaded can tell which map just initialized.
        /// </summary>
        public override void OnSceneWasLoaded(int buildIndex, string sceneName)
        {
            currentScene = sceneName;
        }

        /// <summary>
        /// Event handler for map initialization. It starts the reskin only in the Park scene, so
        /// other maps are left untouched. Exceptions from starting the coroutine are logged instead
        /// of escaping into the event's caller.
        /// </summary>
        private void Loaded()
        {
            try {
                if (currentScene == "Park") {
                    MelonCoroutines.Start(ReskinPark());
                }
            } catch (System.Exception ex) {
                MelonLogger.Msg(ex);
            }
        }

        /// <summary>
        /// Runs as a coroutine so it can wait on frames for the parkboard display, which is retried
        /// until its children can be found. Every earlier step runs on the first pass using fixed
        /// hierarchy paths and child indices, so a missing object throws and the remaining steps do
        /// not run.
        /// </summary>
        System.Collections.IEnumerator ReskinPark() {
            // The metal look comes from the first material of this base mesh's renderer; that same
            // Material object is then assigned to every metal slot below.
            Material metalMaterial = Calls.GameObjects.Park.Scene.Park.MainStaticGroup.Root.RootBaseMesh005_2.GetGameObject().GetComponent<MeshRenderer>().material;

            // Slots 0, 1 and 2 of the slide become metal, while slot 3 is kept and reworked into
            // the wood material.
            MeshRenderer slide = Calls.GameObjects.Park.Scene.Park.SubStaticGroup.Slide.Slide_.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0and1and2(slide, metalMaterial);
            // Swaps slot 3's shader for the metal material's shader, wrapping the same native
            // shader pointer in a new Shader object.
            slide.materials[3].shader = new Shader(metalMaterial.shader.Pointer);
            // Read after the shader change, this slot 3 material becomes the wood material used by
            // every later wood slot.
            Material woodMaterial = slide.materials[3];

            MeshRenderer plank0MeshRenderer = Calls.GameObjects.Park.Scene.Park.MainStaticGroup.Wood.Plank000.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(plank0MeshRenderer, woodMaterial);

            MeshRenderer plank1MeshRenderer = Calls.GameObjects.Park.Scene.Park.MainStaticGroup.Wood.Plank001.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(plank1MeshRenderer, woodMaterial);

            MeshRenderer plank2MeshRenderer = Calls.GameObjects.Park.Scene.Park.MainStaticGroup.Wood.Plank002.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(plank2MeshRenderer, woodMaterial);

            // The station platform gets metal in slots 0 and 1 and wood in slot 2; the two calls
            // touch different slots, so their order does not matter.
            MeshRenderer stationFloor = Calls.GameObjects.Park.Scene.Park.SubStaticGroup.Station.Platform.Platform_.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0and1(stationFloor, metalMaterial);
            ReskinMeshRendererMaterials2(stationFloor, woodMaterial);

            // Arenas is indexed by child position. The loop covers each arena's first child, and
            // the lines after it reach into arenas 0 to 5 by fixed indices, so the group needs at
            // least six children with those sub-children present.
            GameObject arenas = Calls.GameObjects.Park.Scene.Park.MainStaticGroup.Arenas.GetGameObject();
            for (int i = 0; i < arenas.transform.GetChildCount(); i++) {
                // GetChild(0) of each arena must carry a MeshRenderer; its slots 1 and 2 become
                // metal, while slot 0 and any later slots are kept.
                var arena = arenas.transform.GetChild(i).GetChild(0).GetComponent<MeshRenderer>();

                ReskinMeshRendererMaterials1and2(arena, metalMaterial);
            }
            // Arenas 0 and 5 each have their second child turned fully metal.
            ReskinMeshRenderer(arenas.transform.GetChild(0).GetChild(1).GetComponent<MeshRenderer>(), metalMaterial);
            ReskinMeshRenderer(arenas.transform.GetChild(5).GetChild(1).GetComponent<MeshRenderer>(), metalMaterial);
            // Arenas 1 to 5 each have one child whose slot 0 becomes metal and slot 1 wood; the
            // child index is 3 for arenas 1 and 5 and 2 for arenas 2 to 4. Each pair of calls
            // fetches the renderer again, and the second call builds on the array the first one
            // assigned.
            ReskinMeshRendererMaterials0(arenas.transform.GetChild(1).GetChild(3).GetComponent<MeshRenderer>(), metalMaterial);
            ReskinMeshRendererMaterials1(arenas.transform.GetChild(1).GetChild(3).GetComponent<MeshRenderer>(), woodMaterial);
            ReskinMeshRendererMaterials0(arenas.transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>(), metalMaterial);
            ReskinMeshRendererMaterials1(arenas.transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>(), woodMaterial);
            ReskinMeshRendererMaterials0(arenas.transform.GetChild(3).GetChild(2).GetComponent<MeshRenderer>(), metalMaterial);
            ReskinMeshRendererMaterials1(arenas.transform.GetChild(3).GetChild(2).GetComponent<MeshRenderer>(), woodMaterial);
            ReskinMeshRendererMaterials0(arenas.transform.GetChild(4).GetChild(2).GetComponent<MeshRenderer>(), metalMaterial);
            ReskinMeshRendererMaterials1(arenas.transform.GetChild(4).GetChild(2).GetComponent<MeshRenderer>(), woodMaterial);
            ReskinMeshRendererMaterials0(arenas.transform.GetChild(5).GetChild(3).GetComponent<MeshRenderer>(), metalMaterial);
            ReskinMeshRendererMaterials1(arenas.transform.GetChild(5).GetChild(3).GetComponent<MeshRenderer>(), woodMaterial);



            // Both hoops use slots 0 to 3 for metal and slot 4 for wood. A hoop renderer with
            // fewer than five slots skips the wood step, since the helpers only visit existing
            // indices.
            MeshRenderer hoop0 = Calls.GameObjects.Park.Logic.ParkToys.BoulderBallHoop0.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0and1and2and3(hoop0, metalMaterial);
            ReskinMeshRendererMaterials4(hoop0, woodMaterial);

            MeshRenderer hoop1 = Calls.GameObjects.Park.Logic.ParkToys.BoulderBallHoop1.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0and1and2and3(hoop1, metalMaterial);
            ReskinMeshRendererMaterials4(hoop1, woodMaterial);

            // The tetherballs are split differently: slots 0, 1 and 3 become metal, with slot 2
            // between them wood.
            MeshRenderer tetherball0 = Calls.GameObjects.Park.Logic.ParkToys.Tetherball0.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0and1and3(tetherball0, metalMaterial);
            ReskinMeshRendererMaterials2(tetherball0, woodMaterial);

            MeshRenderer tetherball1 = Calls.GameObjects.Park.Logic.ParkToys.Tetherball1.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0and1and3(tetherball1, metalMaterial);
            ReskinMeshRendererMaterials2(tetherball1, woodMaterial);

            // The four bag planks are wood in every slot.
            MeshRenderer bagPlank0 = Calls.GameObjects.Park.Logic.ParkToys.Bags.Plank0.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(bagPlank0, woodMaterial);

            MeshRenderer bagPlank1 = Calls.GameObjects.Park.Logic.ParkToys.Bags.Plank1.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(bagPlank1, woodMaterial);

            MeshRenderer bagPlank2 = Calls.GameObjects.Park.Logic.ParkToys.Bags.Plank2.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(bagPlank2, woodMaterial);

            MeshRenderer bagPlank3 = Calls.GameObjects.Park.Logic.ParkToys.Bags.Plank3.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(bagPlank3, woodMaterial);

            GameObject scoreboard = Calls.GameObjects.Park.Logic.ParkToys.MatchCounter.Scoreboard.GetGameObject();
            // Turns the first ten children of the scoreboard fully metal, so the scoreboard needs
            // at least ten children, each with a MeshRenderer.
            for(int i = 0; i < 10; i++) {
                ReskinMeshRenderer(scoreboard.transform.GetChild(i).gameObject.GetComponent<MeshRenderer>(), metalMaterial);
            }

            // The parkboard model reverses the usual order: slot 0 becomes wood and slot 1 metal.
            MeshRenderer parkboardModel = Calls.GameObjects.Park.Logic.HeinhouserProducts.Parkboard.Model.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRendererMaterials0(parkboardModel, woodMaterial);
            ReskinMeshRendererMaterials1(parkboardModel, metalMaterial);
            
            MeshRenderer parkboardRotatingScreen = Calls.GameObjects.Park.Logic.HeinhouserProducts.Parkboard.RotatingScreen.GetGameObject().GetComponent<MeshRenderer>();
            ReskinMeshRenderer(parkboardRotatingScreen, woodMaterial);

            // The primary display's children may not exist yet when the map event fires, so its
            // lookups are retried.
            GameObject parkboardPrimaryDisplay = Calls.GameObjects.Park.Logic.HeinhouserProducts.Parkboard.PrimaryDisplay.GetGameObject();
            // Set only after all five display renderers are reskinned; any exception during the
            // attempt leaves it false.
            bool done = false;
            while (done == false) {
                try {
                    // Children 0 to 3 of the display's first child, then child 0 of its third
                    // child, all become wood.
                    for (int i = 0; i < 4; i++) {
                        ReskinMeshRenderer(parkboardPrimaryDisplay.transform.GetChild(0).GetChild(i).gameObject.GetComponent<MeshRenderer>(), woodMaterial);
                    }
                    ReskinMeshRenderer(parkboardPrimaryDisplay.transform.GetChild(2).GetChild(0).gameObject.GetComponent<MeshRenderer>(), woodMaterial);
                    done = true;
                } catch { }
                if (done == false) {
                    yield return new WaitForFixedUpdate();
                }
            }


        }

        /// <summary>
        /// Reskins a renderer and each of its direct children, replacing every slot with mat. Each
        /// direct child must carry a MeshRenderer; grandchildren are not visited.
        /// </summary>
        void ReskinMeshRendererWithChildren(MeshRenderer meshRendererToBeReskinned, Material mat) {
            ReskinMeshRenderer(meshRendererToBeReskinned, mat);
            for (int i = 0; i < meshRendererToBeReskinned.transform.childCount; i++) {
                ReskinMeshRenderer(meshRendererToBeReskinned.transform.GetChild(i).GetComponent<MeshRenderer>(), mat);
            }
        }
        /// <summary>
        /// Replaces every slot with mat while keeping the slot count. A renderer with three
        /// materials ends with mat three times, and one with none stays empty.
        /// </summary>
        void ReskinMeshRenderer(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                materials[index] = mat;
            }
            // The renderer takes the change only when a whole array is assigned back; writing into
            // the array returned by materials would not alter it.
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Replaces slots 0 and 1 and copies the rest from the current array, so [A, B, C, D]
        /// becomes [mat, mat, C, D]. Indices past the end are never visited, so a one-slot renderer
        /// ends as [mat].
        /// </summary>
        void ReskinMeshRendererMaterials0and1(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 0 && index != 1) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }

            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Same pattern for slots 0 and 2: [A, B, C] becomes [mat, B, mat].
        /// </summary>
        void ReskinMeshRendererMaterials0and2(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 0 && index != 2) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Slots 1 and 2: [A, B, C, D] becomes [A, mat, mat, D]. Slot 0 keeps its original
        /// material, as the arena loop relies on.
        /// </summary>
        void ReskinMeshRendererMaterials1and2(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 1 && index != 2) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Slots 0, 1 and 2; any slot from 3 on, such as the slide's slot 3, is copied unchanged.
        /// </summary>
        void ReskinMeshRendererMaterials0and1and2(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 0 && index != 1 && index != 2) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Slots 0, 1 and 3, leaving slot 2 for a separate call: [A, B, C, D] becomes [mat, mat, C,
        /// mat].
        /// </summary>
        void ReskinMeshRendererMaterials0and1and3(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 0 && index != 1 && index != 3) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Slots 0 through 3; a fifth slot and beyond are copied, so [A, B, C, D, E] becomes [mat,
        /// mat, mat, mat, E].
        /// </summary>
        void ReskinMeshRendererMaterials0and1and2and3(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 0 && index != 1 && index != 2 && index != 3) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Only slot 0; the other slots keep their current materials, including any set by an
        /// earlier helper call.
        /// </summary>
        void ReskinMeshRendererMaterials0(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 0) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Only slot 1; on a one-slot renderer nothing changes, but the array is still reassigned.
        /// </summary>
        void ReskinMeshRendererMaterials1(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 1) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Only slot 2; the renderer needs at least three slots for this to have any effect.
        /// </summary>
        void ReskinMeshRendererMaterials2(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 2) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Only slot 3; [A, B, C, D] becomes [A, B, C, mat].
        /// </summary>
        void ReskinMeshRendererMaterials3(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 3) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
        /// <summary>
        /// Only slot 4; the renderer needs at least five slots, as on the hoops, for this to have
        /// any effect.
        /// </summary>
        void ReskinMeshRendererMaterials4(MeshRenderer meshRendererToBeReskinned, Material mat) {
            Material[] materials = new Material[meshRendererToBeReskinned.materials.Length];

            for (var index = 0; index < meshRendererToBeReskinned.materials.Length; index++) {
                if (index != 4) {
                    materials[index] = meshRendererToBeReskinned.materials[index];
                } else {
                    materials[index] = mat;
                }
            }
            meshRendererToBeReskinned.materials = materials;
        }
    }
}
