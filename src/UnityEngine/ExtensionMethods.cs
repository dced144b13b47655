/*
 * Adds an Invoke overload that calls a public method by name with one argument after an optional
 * delay, run as a coroutine on the behaviour.
 */
using System.Collections;
using System.Reflection;

namespace UnityEngine {
    public static class ExtensionMethods {

        public static void Invoke(this MonoBehaviour behaviour, string method, object options, float delay) {
            behaviour.StartCoroutine(_invoke(behaviour, method, delay, options));
        }

        private static IEnumerator _invoke(this MonoBehaviour behaviour, string method, float delay, object options) {
            if (delay > 0f) {
                yield return new WaitForSeconds(delay);
            }
            System.Type type = behaviour.GetType();
            // GetMethod finds public methods only; a missing name leaves methodInfo null and the
            // call throws.
            MethodInfo methodInfo = type.GetMethod(method);
            methodInfo.Invoke(behaviour, new object[] { options });
            yield return null;
        }
    }
}
