// Stand-in for UnityEngine's AnimationCurve and Keyframe (a curve through keys, cubic Hermite between them).
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }

        /// <summary>Slope of the curve as it arrives at this key.</summary>
        public float inTangent { get; set; }

        /// <summary>Slope of the curve as it leaves this key.</summary>
        public float outTangent { get; set; }
    }

    public class AnimationCurve
    {
        private readonly Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = (Keyframe[])keys.Clone();
            Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, slope, slope),
                new Keyframe(timeEnd, valueEnd, slope, slope));
        }

        /// <summary>The curve's value at time; before the first key or after the last it holds that key's value.</summary>
        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            int last = _keys.Length - 1;
            if (time >= _keys[last].time)
            {
                return _keys[last].value;
            }
            int i = 0;
            while (time > _keys[i + 1].time)
            {
                i++;
            }
            Keyframe k0 = _keys[i];
            Keyframe k1 = _keys[i + 1];
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
