// Stand-in for the MelonLoader mod loader: the mod base class, coroutines resumed by the host's fixed update, and the logger.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelonLoader
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class MelonInfoAttribute : Attribute
    {
        public Type SystemType { get; }

        public MelonInfoAttribute(Type type, string name, string version, string author)
        {
            SystemType = type;
        }
    }

    public abstract class MelonMod
    {
        public virtual void OnLateInitializeMelon()
        {
        }
        public virtual void OnSceneWasLoaded(int buildIndex, string sceneName)
        {
        }
    }

    public static class MelonCoroutines
    {
        private static readonly List<IEnumerator> waiting = new List<IEnumerator>();

        public static void Start(IEnumerator routine)
        {
            if (routine.MoveNext()) {
                waiting.Add(routine);
            }
        }
        /// <summary>
        /// This stub resumes every waiting routine once per call, whatever the routine yielded;
        /// MelonLoader waits for the yielded value, such as the next frame or fixed update.
        /// </summary>
        public static void FixedUpdate()
        {
            foreach (IEnumerator routine in waiting.ToArray()) {
                waiting.Remove(routine);
                Start(routine);
            }
        }
        public static void StopAll()
        {
            waiting.Clear();
        }
    }

    public static class MelonLogger
    {
        public static void Msg(object message)
        {
            Console.WriteLine(message);
        }
    }
}
