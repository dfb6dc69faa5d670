// Stand-in for Unity's CharacterController shape and sweep: the capsule stays upright whatever the transform's rotation, and a long move stops at what is in its way.
namespace UnityEngine
{
	public partial class CharacterController
	{
		/// <summary>The box around the upright capsule: rotation leaves it as it is, scale sizes it.</summary>
		internal override Bounds Box(Vector3 center, Vector3 size)
		{
			return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale));
		}

		/// <summary>A move along one axis longer than the radius, cut to end just inside the nearest solid in its way, so Move meets it instead of passing through.</summary>
		internal float Swept(int axis, float d)
		{
			if (Mathf.Abs(d) <= radius) return d;
			Bounds me = bounds;
			foreach (var other in Physics.Solids(this))
			{
				Bounds b = other.bounds;
				float gap = d > 0 ? b.min[axis] - me.max[axis] : me.min[axis] - b.max[axis];
				bool inLine = true;
				for (int k = 0; k < 3; k++) if (k != axis) inLine &= me.min[k] < b.max[k] - 1e-4f && me.max[k] > b.min[k] + 1e-4f;
				if (inLine && gap >= 0 && gap + 0.001f < Mathf.Abs(d)) d = Mathf.Sign(d) * (gap + 0.001f);
			}
			return d;
		}
	}
}
