// Stand-in of the Unity engine's built-in components (UnityEngine): animator, audio, sprites and 2D
// trigger physics. Nothing is drawn or heard; the host reads what they hold.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        internal AudioClip played;
        public void PlayOneShot(AudioClip clip) => played = clip;
    }

    /// <summary>Stands in for the animation clips too: a trigger may be mapped to a method, which
    /// SetTrigger then sends, as a clip's animation event would.</summary>
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetTrigger(string name)
        {
            if (enabled && events.TryGetValue(name, out string method)) gameObject.SendMessage(method);
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        // Two colliders that begin to overlap each get OnTriggerEnter2D with the other.
        internal static void Step()
        {
            List<CircleCollider2D> live = new List<CircleCollider2D>();
            foreach (Collider2D c in Engine.colliders)
                if (c is CircleCollider2D circle && Engine.Live(c)) live.Add(circle);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    CircleCollider2D a = live[i], b = live[j];
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    Vector3 d = a.transform.position - b.transform.position;
                    float reach = a.radius + b.radius;
                    if (d.x * d.x + d.y * d.y >= reach * reach) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            if (!Engine.Live(self)) return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.Dead) Engine.Call(mb, "OnTriggerEnter2D", other);
        }
    }
}
