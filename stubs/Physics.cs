/*
 * A stand-in for the engine, not the engine itself: 2D bodies and box colliders, raycasts, the
 * animator's parameters and states, and audio sources that play by game time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        // Moves its object each frame; there is no gravity.
        public Vector2 velocity;

        // A body of mass 1 gets the force for one physics step.
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal float Edge(bool horizontal, int side)
        {
            return horizontal ? transform.position.x + offset.x + side * size.x / 2 : transform.position.y + offset.y + side * size.y / 2;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // The nearest active collider on a layer in the mask that the ray meets within distance.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var nearest = new RaycastHit2D();
            foreach (BoxCollider2D box in Engine.Components().OfType<BoxCollider2D>())
            {
                float near = 0, far = distance;
                if ((layerMask & (1 << box.gameObject.layer)) != 0
                    && Slab(origin.x, direction.x, box.Edge(true, -1), box.Edge(true, 1), ref near, ref far)
                    && Slab(origin.y, direction.y, box.Edge(false, -1), box.Edge(false, 1), ref near, ref far)
                    && (!nearest || near < nearest.distance))
                {
                    nearest = new RaycastHit2D { collider = box, distance = near };
                }
            }
            return nearest;
        }

        static bool Slab(float start, float step, float min, float max, ref float near, ref float far)
        {
            if (step == 0)
            {
                return start >= min && start <= max;
            }
            float t1 = (min - start) / step, t2 = (max - start) / step;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        // Moves the bodies, then tells both objects of each pair of colliders that begins to overlap.
        internal static void Step(List<Component> live)
        {
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>())
            {
                body.transform.Translate(body.velocity * Time.deltaTime);
            }
            List<BoxCollider2D> boxes = live.OfType<BoxCollider2D>().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    (BoxCollider2D a, BoxCollider2D b) = (boxes[i], boxes[j]);
                    if (a.gameObject != b.gameObject && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            return a.Edge(true, -1) < b.Edge(true, 1) && b.Edge(true, -1) < a.Edge(true, 1)
                && a.Edge(false, -1) < b.Edge(false, 1) && b.Edge(false, -1) < a.Edge(false, 1);
        }

        static void Enter(BoxCollider2D self, BoxCollider2D other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (Component component in self.gameObject.components.ToList().Where(Engine.Live))
            {
                component.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    // A played state lasts one frame, or until another is played, and then ends.
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        string state;
        int playedAt;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
        }

        public bool GetBool(string name)
        {
            parameters.TryGetValue(name, out float value);
            return value != 0;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void Play(string stateName)
        {
            End();
            state = stateName;
            playedAt = Engine.frame;
        }

        // Stand-in only: where the controller asset would attach a behaviour to a state.
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            if (!behaviours.ContainsKey(stateName))
            {
                behaviours[stateName] = new List<StateMachineBehaviour>();
            }
            behaviours[stateName].Add(behaviour);
        }

        internal void Step()
        {
            if (playedAt < Engine.frame)
            {
                End();
            }
        }

        void End()
        {
            string ended = state;
            state = null;
            if (ended != null && behaviours.ContainsKey(ended))
            {
                foreach (StateMachineBehaviour behaviour in behaviours[ended])
                {
                    behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
        }
    }

    // There is no sound device: a source plays by game time, and a paused one still counts as playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        bool playing;
        bool paused;
        float played;

        public bool isPlaying
        {
            get { return playing && (loop || played < clip.length); }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            played = 0;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        public void Stop()
        {
            playing = false;
        }

        void Update()
        {
            if (playing && !paused)
            {
                played += Time.deltaTime;
            }
        }
    }
}
