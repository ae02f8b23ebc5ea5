// Stand-in for the game's Park map: only the objects the mod reaches, built in code at the paths the modding API stand-in finds.
using System;
using UnityEngine;

namespace Game
{
    public static class ParkMap
    {
        private static readonly Shader metalShader = new Shader((IntPtr)1);
        private static readonly Shader woodShader = new Shader((IntPtr)2);
        private static readonly Shader standardShader = new Shader((IntPtr)3);

        public static void Load()
        {
            GameObject.sceneRootObjects.Clear();
            GameObject park = new GameObject("Park", new GameObject("Scene"));
            GameObject mainStaticGroup = new GameObject("MainStaticGroup", park);
            AddRenderer("RootBaseMesh005_2", new GameObject("Root", mainStaticGroup), 1).materials = new[] { new Material { name = "Metal", shader = metalShader } };
            GameObject wood = new GameObject("Wood", mainStaticGroup);
            AddRenderer("Plank000", wood, 1);
            AddRenderer("Plank001", wood, 1);
            AddRenderer("Plank002", wood, 1);
            GameObject arenas = new GameObject("Arenas", mainStaticGroup);
            int[] arenaChildCounts = { 2, 4, 3, 3, 3, 4 };
            for (int i = 0; i < arenaChildCounts.Length; i++) {
                GameObject arena = new GameObject("Arena" + i, arenas);
                AddRenderer("Arena" + i + "Base", arena, 3);
                for (int j = 1; j < arenaChildCounts[i]; j++) {
                    AddRenderer("Arena" + i + "Part" + j, arena, 2);
                }
            }
            GameObject subStaticGroup = new GameObject("SubStaticGroup", park);
            MeshRenderer slide = AddRenderer("Slide", new GameObject("Slide", subStaticGroup), 4);
            Material[] slideMaterials = slide.materials;
            slideMaterials[3] = new Material { name = "Wood", shader = woodShader };
            slide.materials = slideMaterials;
            AddRenderer("Platform", new GameObject("Platform", new GameObject("Station", subStaticGroup)), 3);

            GameObject logic = new GameObject("Logic");
            GameObject parkToys = new GameObject("ParkToys", logic);
            AddRenderer("BoulderBallHoop0", parkToys, 5);
            AddRenderer("BoulderBallHoop1", parkToys, 5);
            AddRenderer("Tetherball0", parkToys, 4);
            AddRenderer("Tetherball1", parkToys, 4);
            GameObject bags = new GameObject("Bags", parkToys);
            for (int i = 0; i < 4; i++) {
                AddRenderer("Plank" + i, bags, 1);
            }
            GameObject scoreboard = new GameObject("Scoreboard", new GameObject("MatchCounter", parkToys));
            for (int i = 0; i < 10; i++) {
                AddRenderer("Digit" + i, scoreboard, 1);
            }
            GameObject parkboard = new GameObject("Parkboard", new GameObject("HeinhouserProducts", logic));
            AddRenderer("Model", parkboard, 2);
            AddRenderer("RotatingScreen", parkboard, 1);
            GameObject primaryDisplay = new GameObject("PrimaryDisplay", parkboard);
            for (int i = 0; i < 3; i++) {
                new GameObject("Row" + i, primaryDisplay);
            }
        }

        public static void AddLateDisplayParts()
        {
            Transform primaryDisplay = GameObject.Find("Logic/HeinhouserProducts/Parkboard/PrimaryDisplay").transform;
            for (int i = 0; i < 4; i++) {
                AddRenderer("Row0Part" + i, primaryDisplay.GetChild(0).gameObject, 1);
            }
            AddRenderer("Row2Part0", primaryDisplay.GetChild(2).gameObject, 1);
        }

        private static MeshRenderer AddRenderer(string name, GameObject parent, int slotCount)
        {
            MeshRenderer renderer = new GameObject(name, parent).AddComponent<MeshRenderer>();
            Material[] materials = new Material[slotCount];
            for (int i = 0; i < slotCount; i++) {
                materials[i] = new Material { name = name + " " + i, shader = standardShader };
            }
            renderer.materials = materials;
            return renderer;
        }
    }
}
