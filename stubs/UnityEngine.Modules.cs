// Plain stand-in for Unity's events, UI, scene loading and navigation.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; public Color color = Color.white; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<string> buildScene;
        public static void LoadScene(string sceneName)
        {
            // Every object is marked destroyed and the new scene is built at once, whereas Unity
            // completes the load in the following frame.
            GameObject.all.ForEach(obj => obj.destroyed = true);
            buildScene?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        Vector3 destination;
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 velocity { get; private set; }
        public float remainingDistance => (destination - transform.position).magnitude;
        public void SetDestination(Vector3 target) => destination = target;

        internal void Move(float deltaTime)
        {
            float distance = remainingDistance;
            velocity = isStopped || distance == 0 ? Vector3.zero : (destination - transform.position) * (speed / distance);
            transform.position += velocity * MathF.Min(deltaTime, distance / speed);
        }
    }
}
