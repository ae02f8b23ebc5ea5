// Stand-in for the game's modding API: the map-ready event that the host invokes, and the Park objects the mod reaches, each found by its path in the loaded scene.
using System;
using UnityEngine;

namespace RumbleModdingAPI
{
    public static class Calls
    {
        public static Action onMapInitialized;

        public static class GameObjects
        {
            public static class Park
            {
                public static class Scene
                {
                    public static class Park
                    {
                        public static class MainStaticGroup
                        {
                            public static class Root
                            {
                                public static class RootBaseMesh005_2
                                {
                                    public static GameObject GetGameObject() => GameObject.Find("Scene/Park/MainStaticGroup/Root/RootBaseMesh005_2");
                                }
                            }
                            public static class Wood
                            {
                                public static class Plank000
                                {
                                    public static GameObject GetGameObject() => GameObject.Find("Scene/Park/MainStaticGroup/Wood/Plank000");
                                }
                                public static class Plank001
                                {
                                    public static GameObject GetGameObject() => GameObject.Find("Scene/Park/MainStaticGroup/Wood/Plank001");
                                }
                                public static class Plank002
                                {
                                    public static GameObject GetGameObject() => GameObject.Find("Scene/Park/MainStaticGroup/Wood/Plank002");
                                }
                            }
                            public static class Arenas
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Scene/Park/MainStaticGroup/Arenas");
                            }
                        }
                        public static class SubStaticGroup
                        {
                            public static class Slide
                            {
                                public static class Slide_
                                {
                                    public static GameObject GetGameObject() => GameObject.Find("Scene/Park/SubStaticGroup/Slide/Slide");
                                }
                            }
                            public static class Station
                            {
                                public static class Platform
                                {
                                    public static class Platform_
                                    {
                                        public static GameObject GetGameObject() => GameObject.Find("Scene/Park/SubStaticGroup/Station/Platform/Platform");
                                    }
                                }
                            }
                        }
                    }
                }
                public static class Logic
                {
                    public static class ParkToys
                    {
                        public static class BoulderBallHoop0
                        {
                            public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/BoulderBallHoop0");
                        }
                        public static class BoulderBallHoop1
                        {
                            public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/BoulderBallHoop1");
                        }
                        public static class Tetherball0
                        {
                            public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/Tetherball0");
                        }
                        public static class Tetherball1
                        {
                            public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/Tetherball1");
                        }
                        public static class Bags
                        {
                            public static class Plank0
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/Bags/Plank0");
                            }
                            public static class Plank1
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/Bags/Plank1");
                            }
                            public static class Plank2
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/Bags/Plank2");
                            }
                            public static class Plank3
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/Bags/Plank3");
                            }
                        }
                        public static class MatchCounter
                        {
                            public static class Scoreboard
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/ParkToys/MatchCounter/Scoreboard");
                            }
                        }
                    }
                    public static class HeinhouserProducts
                    {
                        public static class Parkboard
                        {
                            public static class Model
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/HeinhouserProducts/Parkboard/Model");
                            }
                            public static class RotatingScreen
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/HeinhouserProducts/Parkboard/RotatingScreen");
                            }
                            public static class PrimaryDisplay
                            {
                                public static GameObject GetGameObject() => GameObject.Find("Logic/HeinhouserProducts/Parkboard/PrimaryDisplay");
                            }
                        }
                    }
                }
            }
        }
    }
}
