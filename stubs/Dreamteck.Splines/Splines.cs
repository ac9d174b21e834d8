// Stand-in for Dreamteck Splines. A SplineComputer is a straight track from start to end. A
// SplineFollower moves its percent (0 to 1) by followSpeed per second over the track's length,
// places its object on the track (facing along it, turned by motion.rotationOffset), and calls each
// trigger once when the percent passes it in the trigger's direction. A SplineProjector's percent
// is its object's position projected onto the track. Without a track, percents only change when set.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Dreamteck.Splines
{
    public class SplineComputer : MonoBehaviour
    {
        public Vector3 start, end = new Vector3(0, 0, 100);

        public float length => Vector3.Distance(start, end);
        public Vector3 EvaluatePosition(double percent) => Vector3.LerpUnclamped(start, end, (float)percent);

        public double Project(Vector3 point)
        {
            Vector3 d = end - start;
            return Mathf.Clamp01(Vector3.Dot(point - start, d) / d.sqrMagnitude);
        }
    }

    public class SplineSample
    {
        public double percent;
    }

    public class TransformModule
    {
        public Vector3 rotationOffset;
    }

    public class Trigger
    {
        public enum Type { Double, Forward, Backward }
    }

    public class SplineUser : MonoBehaviour
    {
        public SplineComputer spline;

        void LateUpdate()
        {
            LateRun();
        }

        protected virtual void LateRun() { }

        protected virtual void Build() { }

        protected virtual void PostBuild() { }
    }

    public class SplineFollower : SplineUser
    {
        public float followSpeed;
        public TransformModule motion = new TransformModule();
        public SplineSample result = new SplineSample();
        readonly List<(double position, Trigger.Type type, UnityAction call)> triggers =
            new List<(double, Trigger.Type, UnityAction)>();

        public void AddTrigger(UnityAction call, double position, Trigger.Type type) => triggers.Add((position, type, call));

        public void SetPercent(double percent, bool checkTriggers = false)
        {
            double before = result.percent;
            result.percent = percent;
            if (checkTriggers) RunTriggers(before, percent);
            Place();
        }

        void Update()
        {
            if (spline != null && followSpeed != 0)
            {
                double before = result.percent;
                result.percent = System.Math.Min(1.0, System.Math.Max(0.0, before + followSpeed * Time.deltaTime / spline.length));
                RunTriggers(before, result.percent);
            }
            Place();
        }

        void RunTriggers(double from, double to)
        {
            foreach (var trigger in triggers.ToArray())
            {
                bool forward = from < trigger.position && to >= trigger.position;
                bool backward = from > trigger.position && to <= trigger.position;
                if (trigger.type == Trigger.Type.Forward ? forward : trigger.type == Trigger.Type.Backward ? backward : forward || backward)
                {
                    triggers.Remove(trigger);
                    trigger.call();
                }
            }
        }

        void Place()
        {
            if (spline == null) return;
            transform.position = spline.EvaluatePosition(result.percent);
            transform.rotation = Quaternion.LookRotation(spline.end - spline.start, Vector3.up) * Quaternion.Euler(motion.rotationOffset);
        }
    }

    public class SplineProjector : SplineUser
    {
        readonly SplineSample projected = new SplineSample();

        public SplineSample result
        {
            get
            {
                if (spline != null) projected.percent = spline.Project(transform.position);
                return projected;
            }
        }
    }
}
