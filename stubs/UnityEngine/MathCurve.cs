// Stand-in for the Unity engine: AnimationCurve, Keyframe and WrapMode (hermite curves between keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public enum WeightedMode
	{
		None = 0,
		In = 1,
		Out = 2,
		Both = 3
	}

	[Serializable]
	public struct Keyframe
	{
		[SerializeField] private float m_Time;
		[SerializeField] private float m_Value;
		[SerializeField] private float m_InTangent;
		[SerializeField] private float m_OutTangent;
		[SerializeField] private float m_InWeight;
		[SerializeField] private float m_OutWeight;
		[SerializeField] private int m_WeightedMode;

		public Keyframe(float time, float value)
		{
			m_Time = time; m_Value = value; m_InTangent = 0f; m_OutTangent = 0f;
			m_InWeight = 1f / 3f; m_OutWeight = 1f / 3f; m_WeightedMode = 0;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
			m_InWeight = 1f / 3f; m_OutWeight = 1f / 3f; m_WeightedMode = 0;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent, float inWeight, float outWeight)
		{
			m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
			m_InWeight = inWeight; m_OutWeight = outWeight; m_WeightedMode = (int)WeightedMode.Both;
		}

		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
		public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
		public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
		// Weights are kept for callers that set them; evaluation uses plain hermite tangents.
		public float inWeight { get { return m_InWeight; } set { m_InWeight = value; } }
		public float outWeight { get { return m_OutWeight; } set { m_OutWeight = value; } }
		public WeightedMode weightedMode { get { return (WeightedMode)m_WeightedMode; } set { m_WeightedMode = (int)value; } }

		public override string ToString()
		{
			return string.Format("Keyframe(time {0}, value {1}, in {2}, out {3})", m_Time, m_Value, m_InTangent, m_OutTangent);
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] m_Curve;
		[SerializeField] private WrapMode m_PreInfinity = WrapMode.ClampForever;
		[SerializeField] private WrapMode m_PostInfinity = WrapMode.ClampForever;

		public AnimationCurve()
		{
			m_Curve = new Keyframe[0];
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		private Keyframe[] curve {
			get {
				if (m_Curve == null) m_Curve = new Keyframe[0];
				return m_Curve;
			}
		}

		public Keyframe[] keys {
			get { return (Keyframe[])curve.Clone(); }
			set {
				Keyframe[] copy = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				// Stable sort by time, as the curve needs its keys in time order.
				Keyframe[] sorted = new Keyframe[copy.Length];
				int[] order = new int[copy.Length];
				for (int i = 0; i < order.Length; i++) order[i] = i;
				Array.Sort(order, (p, q) => {
					int c = copy[p].time.CompareTo(copy[q].time);
					return c != 0 ? c : p.CompareTo(q);
				});
				for (int i = 0; i < order.Length; i++) sorted[i] = copy[order[i]];
				m_Curve = sorted;
			}
		}

		public Keyframe this[int index] { get { return curve[index]; } }

		public int length { get { return curve.Length; } }

		public WrapMode preWrapMode { get { return m_PreInfinity; } set { m_PreInfinity = value; } }
		public WrapMode postWrapMode { get { return m_PostInfinity; } set { m_PostInfinity = value; } }

		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return Linear(timeStart, value, timeEnd, value);
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		// Returns the index of the new key, or -1 when a key already sits at that time.
		public int AddKey(float time, float value)
		{
			Keyframe[] k = curve;
			for (int i = 0; i < k.Length; i++) if (k[i].time == time) return -1;
			int index = InsertIndex(time);
			Keyframe key = new Keyframe(time, value);
			List<Keyframe> list = new List<Keyframe>(k);
			list.Insert(index, key);
			m_Curve = list.ToArray();
			// Smooth tangent: the slope between the neighbours (flat at the ends).
			if (index > 0 && index < m_Curve.Length - 1) {
				Keyframe prev = m_Curve[index - 1], next = m_Curve[index + 1];
				float slope = (next.value - prev.value) / (next.time - prev.time);
				key.inTangent = slope;
				key.outTangent = slope;
				m_Curve[index] = key;
			}
			return index;
		}

		public int AddKey(Keyframe key)
		{
			Keyframe[] k = curve;
			for (int i = 0; i < k.Length; i++) if (k[i].time == key.time) return -1;
			int index = InsertIndex(key.time);
			List<Keyframe> list = new List<Keyframe>(k);
			list.Insert(index, key);
			m_Curve = list.ToArray();
			return index;
		}

		private int InsertIndex(float time)
		{
			Keyframe[] k = curve;
			int index = 0;
			while (index < k.Length && k[index].time < time) index++;
			return index;
		}

		public int MoveKey(int index, Keyframe key)
		{
			List<Keyframe> list = new List<Keyframe>(curve);
			list.RemoveAt(index);
			m_Curve = list.ToArray();
			int newIndex = InsertIndex(key.time);
			list.Insert(newIndex, key);
			m_Curve = list.ToArray();
			return newIndex;
		}

		public void RemoveKey(int index)
		{
			List<Keyframe> list = new List<Keyframe>(curve);
			list.RemoveAt(index);
			m_Curve = list.ToArray();
		}

		public void SmoothTangents(int index, float weight)
		{
			Keyframe[] k = curve;
			if (index < 0 || index >= k.Length) return;
			Keyframe key = k[index];
			float tangent;
			if (index > 0 && index < k.Length - 1) {
				tangent = (k[index + 1].value - k[index - 1].value) / (k[index + 1].time - k[index - 1].time);
			} else {
				tangent = (key.inTangent + key.outTangent) * 0.5f;
			}
			key.inTangent = tangent;
			key.outTangent = tangent;
			k[index] = key;
		}

		public void ClearKeys() { m_Curve = new Keyframe[0]; }

		public float Evaluate(float time)
		{
			Keyframe[] k = curve;
			if (k.Length == 0) return 0f;
			if (k.Length == 1) return k[0].value;

			float start = k[0].time, end = k[k.Length - 1].time;
			float span = end - start;
			if (time < start) time = Wrap(time, start, span, m_PreInfinity);
			else if (time > end) time = Wrap(time, start, span, m_PostInfinity);

			if (time <= start) return k[0].value;
			if (time >= end) return k[k.Length - 1].value;

			int i = 0;
			while (i < k.Length - 2 && time >= k[i + 1].time) i++;
			return Segment(k[i], k[i + 1], time);
		}

		private static float Wrap(float time, float start, float span, WrapMode mode)
		{
			if (span <= 0f) return start;
			switch (mode) {
				case WrapMode.Loop:
					return start + Mathf.Repeat(time - start, span);
				case WrapMode.PingPong:
					return start + Mathf.PingPong(time - start, span);
				default:
					return time < start ? start : start + span;
			}
		}

		private static float Segment(Keyframe k0, Keyframe k1, float time)
		{
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			// An infinite tangent makes a step: the value holds until the next key.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float s = (time - k0.time) / dt;
			float s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}

		// Reference identity is kept (no Equals override), so that object maps used for cloning stay exact.
		public bool Equals(AnimationCurve other)
		{
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(this, other)) return true;
			Keyframe[] a = curve, b = other.curve;
			if (a.Length != b.Length || m_PreInfinity != other.m_PreInfinity || m_PostInfinity != other.m_PostInfinity) return false;
			for (int i = 0; i < a.Length; i++) {
				if (a[i].time != b[i].time || a[i].value != b[i].value || a[i].inTangent != b[i].inTangent || a[i].outTangent != b[i].outTangent) return false;
			}
			return true;
		}
	}
}
