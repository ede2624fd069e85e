// Stand-in for Unity's ParticleSystem: it holds the settings that src/ writes through its modules,
// and whether it plays; it draws nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool emissionOn = true, colorOverLifetimeOn, sizeOverLifetimeOn;
		private float rateTime = 10, rateDistance, duration = 5, gravity, lifetime = 5, size = 1, speed = 5, radius = 1;
		private Color color = new Color(1, 1, 1, 1);

		public bool isPlaying { get; private set; }

		// Like Unity's, each module writes through to its system, even when kept in a field.
		public EmissionModule emission => new EmissionModule { ps = this };
		public MainModule main => new MainModule { ps = this };
		public ShapeModule shape => new ShapeModule { ps = this };
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { ps = this };
		public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule { ps = this };

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		/// <summary>
		/// Clear does nothing in this stub, which keeps no particles; Unity's Clear removes all
		/// particles the system has alive.
		/// </summary>
		public void Clear()
		{
		}

		public struct EmissionModule
		{
			internal ParticleSystem ps;

			public bool enabled { get => ps.emissionOn; set => ps.emissionOn = value; }
			public float rateOverTime { get => ps.rateTime; set => ps.rateTime = value; }
			public float rateOverDistance { get => ps.rateDistance; set => ps.rateDistance = value; }
		}

		public struct MainModule
		{
			internal ParticleSystem ps;

			public Color startColor { get => ps.color; set => ps.color = value; }
			public float duration { get => ps.duration; set => ps.duration = value; }
			public float gravityModifier { get => ps.gravity; set => ps.gravity = value; }
			public float startLifetime { get => ps.lifetime; set => ps.lifetime = value; }
			public float startSize { get => ps.size; set => ps.size = value; }
			public float startSpeed { get => ps.speed; set => ps.speed = value; }
		}

		public struct ShapeModule
		{
			internal ParticleSystem ps;

			public float radius { get => ps.radius; set => ps.radius = value; }
		}

		public struct ColorOverLifetimeModule
		{
			internal ParticleSystem ps;

			public bool enabled { get => ps.colorOverLifetimeOn; set => ps.colorOverLifetimeOn = value; }
		}

		public struct SizeOverLifetimeModule
		{
			internal ParticleSystem ps;

			public bool enabled { get => ps.sizeOverLifetimeOn; set => ps.sizeOverLifetimeOn = value; }
		}
	}
}
