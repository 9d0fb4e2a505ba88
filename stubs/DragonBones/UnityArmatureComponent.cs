// Stand-in for the DragonBones Unity runtime beside the runtime files in src/DragonBones: armature
// components, their animation, clip states and events, and the factory. There is no armature data
// or art: every clip is a blank placeholder one second long, and every bone sits at the armature's
// origin.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DragonBones
{
    public class EventObject
    {
        public const string LOOP_COMPLETE = "loopComplete";
        public const string FRAME_EVENT = "frameEvent";

        public string name;
        public AnimationState animationState;
    }

    public class AnimationState
    {
        public string name;
        public float currentTime;
        public float totalTime = 1f;
        public bool resetToPose = true;
        internal int playTimes;
        internal int layer;
        internal string group;
        internal bool isPlaying = true;
        internal int loops;

        /// <summary>
        /// Holds the clip where it is.
        /// </summary>
        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Action<string, EventObject> dispatch;

        internal Animation(Action<string, EventObject> dispatch)
        {
            this.dispatch = dispatch;
        }

        /// <summary>
        /// Replaces every playing clip; playTimes 0 or -1 loops on.
        /// </summary>
        public AnimationState Play(string animationName, int playTimes = -1)
        {
            return FadeIn(animationName, 0f, playTimes, 0, null, AnimationFadeOutMode.All);
        }

        public AnimationState FadeIn(string animationName, float fadeInTime = -1f, int playTimes = -1, int layer = 0, string group = null, AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup)
        {
            AnimationState same = states.FirstOrDefault(state => state.name == animationName);
            if (fadeOutMode == AnimationFadeOutMode.Single && same != null)
            {
                return same;
            }
            states.RemoveAll(state => fadeOutMode == AnimationFadeOutMode.All
                || (fadeOutMode == AnimationFadeOutMode.SameLayer && state.layer == layer)
                || (fadeOutMode == AnimationFadeOutMode.SameGroup && state.group == group)
                || (fadeOutMode == AnimationFadeOutMode.SameLayerAndGroup && state.layer == layer && state.group == group));
            AnimationState started = new AnimationState { name = animationName, playTimes = playTimes, layer = layer, group = group };
            states.Add(started);
            return started;
        }

        /// <summary>
        /// Each playing clip raises LOOP_COMPLETE at the end of each loop, and stops after its
        /// playTimes loops.
        /// </summary>
        internal void AdvanceTime(float passedTime)
        {
            foreach (AnimationState state in states.ToList())
            {
                state.currentTime += state.isPlaying ? passedTime : 0f;
                while (state.isPlaying && state.currentTime >= state.totalTime && states.Contains(state))
                {
                    state.loops++;
                    state.isPlaying = state.playTimes <= 0 || state.loops < state.playTimes;
                    state.currentTime = state.isPlaying ? state.currentTime - state.totalTime : state.totalTime;
                    dispatch(EventObject.LOOP_COMPLETE, new EventObject { animationState = state });
                }
            }
        }
    }

    public class Transform
    {
        public float x;
        public float y;
    }

    public class Bone
    {
        public readonly Transform global = new Transform();
    }

    public class Armature : IAnimatable
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

        public string name;
        public Animation animation { get; }
        public WorldClock clock { get; set; }

        internal Armature(string name, Animation animation)
        {
            this.name = name;
            this.animation = animation;
        }

        public Bone GetBone(string boneName)
        {
            if (!bones.TryGetValue(boneName, out Bone bone))
            {
                bones[boneName] = bone = new Bone();
            }
            return bone;
        }

        public void AdvanceTime(float passedTime)
        {
            animation.AdvanceTime(passedTime);
        }
    }

    /// <summary>
    /// Named by IAnimatable; each armature component advances its own armature every frame.
    /// </summary>
    public class WorldClock
    {
    }

    /// <summary>
    /// Named by CombineMeshInfo; nothing here draws slots.
    /// </summary>
    public class UnitySlot
    {
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public string armatureName;

        readonly List<KeyValuePair<string, ListenerDelegate<EventObject>>> listeners = new List<KeyValuePair<string, ListenerDelegate<EventObject>>>();
        Armature armatureInstance;

        public Armature armature => armatureInstance ?? (armatureInstance = new Armature(armatureName, new Animation(Dispatch)));
        public Animation animation => armature.animation;
        public int sortingOrder { get; set; }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            listeners.Add(new KeyValuePair<string, ListenerDelegate<EventObject>>(type, listener));
        }

        void Dispatch(string type, EventObject eventObject)
        {
            foreach (var listener in listeners.Where(pair => pair.Key == type).ToList())
            {
                listener.Value(type, eventObject);
            }
        }

        /// <summary>
        /// A playing clip advances with the frame's scaled time while its object is active.
        /// </summary>
        void Update()
        {
            armature.AdvanceTime(Time.deltaTime);
        }
    }

    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        readonly List<string> loaded = new List<string>();

        public void LoadDragonBonesData(string dragonBonesJSONPath)
        {
            loaded.Add(dragonBonesJSONPath);
        }

        public void LoadTextureAtlasData(string textureAtlasJSONPath)
        {
            loaded.Add(textureAtlasJSONPath);
        }

        /// <summary>
        /// A new object with an armature of that name; nothing can be built before any data is
        /// loaded.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName)
        {
            if (loaded.Count == 0)
            {
                return null;
            }
            UnityArmatureComponent component = new GameObject(armatureName).AddComponent<UnityArmatureComponent>();
            component.armatureName = armatureName;
            return component;
        }
    }
}
