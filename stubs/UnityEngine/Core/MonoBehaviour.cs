// Stand-in for Unity's UnityEngine.MonoBehaviour (outside code, not rebuilt): coroutines, run by the frame
// loop in Host.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it. An inactive object cannot
        /// start one, as in Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Host.Invoke(this, methodName, value) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            Host.StartCoroutine(c);
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutines(this, c => c.methodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
