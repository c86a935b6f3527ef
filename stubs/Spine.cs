// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton renderer, so animations only keep time and raise their events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public readonly string name;

        public Animation(string name) { this.name = name; }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop;
        internal float time;
    }

    // Every animation lasts one second of its skeleton's time: a looping one raises Complete each second,
    // any other raises Complete and End once and leaves its track. A replaced or emptied entry raises End.
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        const float Duration = 1f;
        readonly Spine.Unity.SkeletonGraphic owner;
        readonly SortedDictionary<int, TrackEntry> tracks = new SortedDictionary<int, TrackEntry>();
        bool hooked;

        internal AnimationState(Spine.Unity.SkeletonGraphic owner) { this.owner = owner; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            // Any name is accepted, even one the skeleton lacks. The Spine runtime throws for an
            // animation it can't find.
            var entry = new TrackEntry { animation = new Animation(animationName), loop = loop };
            tracks[trackIndex] = entry;
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnFrame += Update;
            }
            return entry;
        }

        public void SetEmptyAnimations(float mixDuration)
        {
            // mixDuration is ignored, so each track ends at once with End. Spine instead fades to
            // an empty animation over that time and reports End when the fade is done.
            foreach (int trackIndex in new List<int>(tracks.Keys)) ClearTrack(trackIndex);
        }

        void ClearTrack(int trackIndex)
        {
            TrackEntry entry;
            if (!tracks.TryGetValue(trackIndex, out entry)) return;
            tracks.Remove(trackIndex);
            Raise(End, entry);
        }

        void Raise(TrackEntryDelegate handler, TrackEntry entry)
        {
            if (handler != null) EngineLoop.Guard(() => handler(entry));
        }

        void Update()
        {
            if (owner == null || tracks.Count == 0)
            {
                hooked = false;
                EngineLoop.OnFrame -= Update;
                return;
            }
            if (!owner.isActiveAndEnabled) return;
            float dt = Time.deltaTime * owner.timeScale;
            foreach (KeyValuePair<int, TrackEntry> track in new List<KeyValuePair<int, TrackEntry>>(tracks))
            {
                TrackEntry entry = track.Value;
                TrackEntry current;
                if (!tracks.TryGetValue(track.Key, out current) || current != entry) continue;
                entry.time += dt;
                if (entry.time < Duration) continue;
                if (entry.loop)
                {
                    entry.time -= Duration;
                    Raise(Complete, entry);
                    continue;
                }
                tracks.Remove(track.Key);
                Raise(Complete, entry);
                Raise(End, entry);
            }
        }
    }

    public class ExposedList<T>
    {
        public T[] Items = new T[0];
    }

    public class Bone
    {
        public float worldX, worldY;
    }

    public class BoneData
    {
        public string Name { get; set; }
    }

    // A skeleton without data: it has no bones.
    public class Skeleton
    {
        public ExposedList<Bone> Bones { get; } = new ExposedList<Bone>();
    }

    public class SkeletonData
    {
        public ExposedList<BoneData> Bones { get; } = new ExposedList<BoneData>();
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public Color color = Color.white;
        public float timeScale = 1f;
        AnimationState state;

        public AnimationState AnimationState
        {
            get { return state ?? (state = new AnimationState(this)); }
        }

        public Skeleton Skeleton { get; } = new Skeleton();
        public SkeletonData SkeletonData { get; } = new SkeletonData();
    }
}
